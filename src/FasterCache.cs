/*
 * Abstract add-in view, marked with AddInBase, that a cache implementation derives from. Its nine
 * members match IFasterCache member for member, which lets adapters turn each view call into the
 * same contract call and back.
 */
using System.AddIn.Pipeline;

namespace FASTER.AddIn.View
{
    /// <summary>
    /// The add-in's view of the cache.
    /// </summary>
    [AddInBase]
    public abstract class FasterCache
    {
        public abstract void Add(string key, object value);

        /// <summary>
        /// What isSliding does is up to the implementation; MemoryCache ignores it.
        /// </summary>
        public abstract void Add(string key, object value, bool isSliding);

        public abstract bool Exists(string key);

        public abstract object Get(string key);

        public abstract T GetFromSlidingCache<T>(string key, int value, string method);

        public abstract T GetFromSlidingCache<T>(string key, string method);

        /// <summary>
        /// Because of params, callers may leave out methodParameters and get an empty array.
        /// </summary>
        public abstract T GetFromSlidingCache<T>(string key, string method, bool logException,
            params object[] methodParameters);

        public abstract bool Remove(string key);

        public abstract bool RemoveContaining(string partialKey);
    }
}
