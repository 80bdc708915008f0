/*
 * Holds plain data classes: a feedback property with a name, data type, mark and get-only display
 * name, and action info with a code, name, action type and parameter list.
 */
using System.Collections.Generic;

namespace EvvoNor.Enity
{
    public class FeedBackProperty
    {
        public string Name { get; set; }
        public string DataType { get; set; }
        public string Mark { get; set; }
        public string ShowName { get; }
        public FeedBackProperty Clone()
        {
            return null;
        }
    }
}
namespace EvvoNor.Enity
{
    public class ActionInfo
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public ActionType ACType { get; set; }
        public System.Collections.Generic.List<ActionParameter> Parameters { get; set; }
    }
    public class ActionParameter
    {
    }
}
