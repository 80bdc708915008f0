/*
 * Declares a generic equality comparer over T that is constructed from a property name and holds a
 * readonly delegate mapping an item to an object value.
 */
using System;
using System.Collections.Generic;

namespace EvvoNor.Enity
{
    public class FastPropertyComparer<T> : IEqualityComparer<T>
    {

        private readonly System.Func<T, object> getPropertyValueFunc;

        public FastPropertyComparer(string propertyName)
        {
           
        }

        public bool Equals(T x, T y)
        {
            return true;
        }

        public int GetHashCode(T obj)
        {
            return 0;
        }
    }
}
