/*
 * Adds a string-returning extension method to every enum value, beside a shared thread-safe
 * dictionary of string keys and values.
 */
using System;
using System.Collections.Concurrent;

namespace EvvoNor.Enity.Attributes
{
    public static class EnumExtensions
    {
        public static ConcurrentDictionary<string, string> dicBinderData = new ConcurrentDictionary<string, string>();

        public static string GetAttachBinderData(this Enum data)
        {
            return null;
        }
    }
}
