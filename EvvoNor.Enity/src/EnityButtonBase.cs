/*
 * Declares an empty class with no fields, properties or methods.
 */
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace EvvoNor.Enity
{
    public class EnityButtonBase
    {

    }

}
