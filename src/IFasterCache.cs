/*
 * Cache contract that derives from IContract, so every implementation also hands out lifetime
 * tokens. It declares the same nine members, with the same signatures, as the FasterCache view, so
 * adapters can pass calls between the two one for one.
 */
using System.AddIn.Contract;
using System.AddIn.Pipeline;

namespace FASTER.Cache
{
    /// <summary>
    /// The cache contract that crosses the isolation boundary between host and add-in.
    /// </summary>
    [AddInContract]
    public interface IFasterCache : IContract
    {
        void Add(string key, object value);

        void Add(string key, object value, bool isSliding);

        bool Exists(string key);

        object Get(string key);

        /// <summary>
        /// The meaning of value and method is left to the implementation behind the contract.
        /// </summary>
        T GetFromSlidingCache<T>(string key, int value, string method);

        T GetFromSlidingCache<T>(string key, string method);

        T GetFromSlidingCache<T>(string key, string method, bool logException,
            params object[] methodParameters);

        bool Remove(string key);

        bool RemoveContaining(string partialKey);
    }
}
