/*
 * Plain data holder for one media entry with a name, integer index, URL and another string.
 */
using System;
using Newtonsoft.Json;

namespace EvvoNor.Enity.Operate
{
    public class MMediaDescribe
    {
        public string Name { get; set; }

        public int Index { get; set; }

        public string Url { get; set; }

        public string Stuff { get; set; }
    }
}
