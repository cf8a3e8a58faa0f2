// Replacement for Keysight's API core library: a repeated capability, one item per entry of the bridge collection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Keysight.ApiCoreLibraries.Exceptions;

namespace Keysight.ApiCoreLibraries
{
    public class KapiCollectionRepeatedCapability<T> : KapiTreeNode, IEnumerable<T>
    {
        private readonly Dictionary<string, T> mItems = new Dictionary<string, T>();

        protected KapiCollectionRepeatedCapability(string name, KapiTreeNode parent, object cppApiObject)
            : base(name, parent, cppApiObject)
        {
            foreach (DictionaryEntry entry in (IDictionary)cppApiObject)
            {
                object[] arguments = { entry.Key, this, entry.Value };
                mItems.Add((string)entry.Key, (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.NonPublic, null, arguments, null));
            }
        }

        public T this[string name]
        {
            get
            {
                T item;
                if (!mItems.TryGetValue(name, out item))
                {
                    throw new KapiException("Unknown repeated capability name: " + name);
                }
                return item;
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return mItems.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
