/*
 * Runs an in-memory cache as an add-in inside a second AppDomain and drives it from the default
 * domain. ActivateAddIn runs in the new domain, wraps a MemoryCache in the view-to-contract
 * adapter and stores it in that domain's data under "addIn". Main reads that slot, uses the object
 * through the IFasterCache contract, then wraps it in the contract-to-view adapter so the same
 * cache answers through the FasterCache API.
 */
using FASTER.AddIn.View;
using FASTER.Cache.AddInSideAdapters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FASTER.Cache.Example
{
    /// <summary>
    /// Stands for the add-in that a host would find: an in-memory cache over a dictionary.
    /// </summary>
    public class MemoryCache : FasterCache
    {
        /// <summary>
        /// Uses the default string comparer, so keys match ordinally and case-sensitively.
        /// </summary>
        private readonly Dictionary<string, object> _items = new Dictionary<string, object>();

        /// <summary>
        /// The indexer overwrites the value of a duplicate key instead of throwing as
        /// Dictionary.Add would.
        /// </summary>
        public override void Add(string key, object value) => _items[key] = value;
        public override void Add(string key, object value, bool isSliding) => Add(key, value);
        public override bool Exists(string key) => _items.ContainsKey(key);
        /// <summary>
        /// A missing key and a key stored with null both come back as null.
        /// </summary>
        public override object Get(string key) => Exists(key) ? _items[key] : null;
        /// <summary>
        /// Only the key is used; a stored value of another type throws InvalidCastException, and a
        /// missing key with a value-type T throws NullReferenceException on unboxing null.
        /// </summary>
        public override T GetFromSlidingCache<T>(string key, int value, string method) => (T) Get(key);
        public override T GetFromSlidingCache<T>(string key, string method) => (T) Get(key);
        public override T GetFromSlidingCache<T>(string key, string method, bool logException,
            params object[] methodParameters) => (T) Get(key);
        public override bool Remove(string key) => _items.Remove(key);

        public override bool RemoveContaining(string partialKey)
        {
            // ToList takes the matches first, because removing while enumerating Keys would throw;
            // an empty partialKey matches every key.
            var keys = _items.Keys.Where(key => key.Contains(partialKey)).ToList();
            keys.ForEach(key => _items.Remove(key));
            return keys.Count > 0;
        }
    }

    /// <summary>
    /// The host's part of System.AddIn: activates the add-in in its own AppDomain, wrapped in the
    /// [AddInAdapter] class, and uses the contract from the host's domain.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// DoCallBack runs this in the new domain, so CurrentDomain here is the add-in domain.
        /// </summary>
        private static void ActivateAddIn()
        {
            // The slot name must match the GetData call in Main.
            AppDomain.CurrentDomain.SetData("addIn", new FasterCacheViewToContractAddInAdapter(new MemoryCache()));
        }

        public static void Main()
        {
            var domain = AppDomain.CreateDomain("add-in");
            domain.DoCallBack(ActivateAddIn);
            var cache = (IFasterCache) domain.GetData("addIn");
            cache.Add("user:1", "Ada");
            // MemoryCache ignores isSliding, so this is a plain add of the boxed 42.
            cache.Add("session:7", 42, true);
            Console.WriteLine($"Exists: {cache.Exists("user:1")}, {cache.Exists("session:7")}");
            Console.WriteLine($"Get: {cache.Get("user:1")}, {cache.Get("session:7")}");
            // The 30 and "Load" are ignored; the second call unboxes 42.
            Console.WriteLine("GetFromSlidingCache: {0}, {1}", cache.GetFromSlidingCache<string>("user:1", "Load"),
                cache.GetFromSlidingCache<int>("session:7", 30, "Load"));
            // Both print True: RemoveContaining("session") matches "session:7".
            Console.WriteLine($"Remove: {cache.Remove("user:1")}, RemoveContaining: {cache.RemoveContaining("session")}");
            Console.WriteLine($"Exists: {cache.Exists("user:1")}, {cache.Exists("session:7")}");
            Console.WriteLine($"Get never:added: {cache.Get("never:added") ?? "nothing found"}");
            // Host code can now use the FasterCache API while each call still goes through the
            // contract.
            FasterCache view = new FasterCacheContractToViewAddInAdapter(cache);
            view.Add("greeting", "hello");
            Console.WriteLine($"Through the view: {view.Get("greeting")}");
        }
    }
}
