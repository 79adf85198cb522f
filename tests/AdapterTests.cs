/*
 * Checks the cache adapters by wrapping a RecordingCache, whose answers contain every call it has
 * received. Calls go through one or two adapters, directly or across an AppDomain, and the
 * returned log shows which calls arrived, in what order, and with which arguments. One test checks
 * that wrapping and unwrapping give back the original object.
 */
using FASTER.AddIn.View;
using FASTER.Cache.AddInSideAdapters;
using System;
using Xunit;

namespace FASTER.Cache.Tests
{
    /// <summary>
    /// The add-in: logs each call as text. Get and GetFromSlidingCache answer with the log so far.
    /// </summary>
    public class RecordingCache : FasterCache
    {
        /// <summary>
        /// Starts as null; concatenating null with a string gives just that string.
        /// </summary>
        public string Log;

        private string Record(params object[] call)
        {
            // Returns the whole log so far, for example "Add a 1;" after Add("a", 1).
            return Log += string.Join(" ", call) + ";";
        }

        public override void Add(string key, object value) => Record("Add", key, value);
        public override void Add(string key, object value, bool isSliding) => Record("Add", key, value, isSliding);
        /// <summary>
        /// Record never returns null, so Exists, Remove and RemoveContaining always answer true.
        /// </summary>
        public override bool Exists(string key) => Record("Exists", key) != null;
        public override object Get(string key) => Record("Get", key);
        public override bool Remove(string key) => Record("Remove", key) != null;
        public override bool RemoveContaining(string partialKey) => Record("RemoveContaining", partialKey) != null;
        /// <summary>
        /// Casting through object only succeeds when T is string or object; the sliding calls log
        /// the key first, without a method name.
        /// </summary>
        public override T GetFromSlidingCache<T>(string key, int value, string method) => (T) (object) Record(key, value, method);
        public override T GetFromSlidingCache<T>(string key, string method) => (T) (object) Record(key, method);
        public override T GetFromSlidingCache<T>(string key, string method, bool logException,
            params object[] methodParameters) => (T) (object) Record(key, method, logException, string.Join(",", methodParameters));
    }

    public class AdapterTests
    {
        // The nine calls, on an IFasterCache or a FasterCache: they share member names.
        private static void AssertCallsReachView(dynamic cache)
        {
            // dynamic binds at run time, so the same calls work on either type.
            cache.Add("a", 1);
            cache.Add("b", 2, true);
            // Each call returns true, so && evaluates all three in order.
            Assert.True(cache.Exists("c") && cache.Remove("d") && cache.RemoveContaining("e"));
            // Get returns the whole log, which checks every earlier call and its arguments at
            // once.
            Assert.Equal("Add a 1;Add b 2 True;Exists c;Remove d;RemoveContaining e;Get f;", cache.Get("f"));
            Assert.EndsWith(";g 7 m;", cache.GetFromSlidingCache<string>("g", 7, "m"));
            Assert.EndsWith(";h m;", cache.GetFromSlidingCache<string>("h", "m"));
            Assert.EndsWith(";i m True 1,p;", cache.GetFromSlidingCache<string>("i", "m", true, new object[] { 1, "p" }));
        }

        [Fact]
        public void ContractCallsReachTheViewUnchanged()
        {
            var view = new RecordingCache();
            IFasterCache contract = new FasterCacheViewToContractAddInAdapter(view);
            // Here calls go through a single adapter, straight into the view.
            AssertCallsReachView(contract);
            // The view cannot cast its log to an int.
            Assert.Throws<InvalidCastException>(() => contract.GetFromSlidingCache<int>("k", "m"));
        }

        [Fact]
        public void ViewCallsReachTheContract()
        {
            var view = new RecordingCache();
            // The calls go view adapter, then contract adapter, then RecordingCache.
            FasterCache asView = new FasterCacheContractToViewAddInAdapter(
                new FasterCacheViewToContractAddInAdapter(view));
            AssertCallsReachView(asView);
            // With no parameters the array is empty, string.Join gives "", and the entry ends
            // "False ;".
            Assert.EndsWith(";k m False ;", asView.GetFromSlidingCache<string>("k", "m", false));
        }

        [Fact]
        public void LocalAdapterComingBackIsUnwrapped()
        {
            var view = new RecordingCache();
            var contract = FasterCacheAddInAdapter.ViewToContractAdapter(view);
            Assert.IsType<FasterCacheViewToContractAddInAdapter>(contract);
            // The test expects unwrapping the local adapter to return the original view, not a new
            // wrapper.
            Assert.Same(view, FasterCacheAddInAdapter.ContractToViewAdapter(contract));
        }

        private static void MakeAddIn()
        {
            AppDomain.CurrentDomain.SetData("contract",
                new FasterCacheViewToContractAddInAdapter(new RecordingCache()));
        }

        [Fact]
        public void ContractFromAnotherDomainIsWrappedAndReachesTheAddIn()
        {
            // Passing the current SetupInformation lets the new domain load this test assembly to
            // run MakeAddIn.
            var domain = AppDomain.CreateDomain("add-in", null, AppDomain.CurrentDomain.SetupInformation);
            domain.DoCallBack(MakeAddIn);
            var contract = (IFasterCache) domain.GetData("contract");
            var view = FasterCacheAddInAdapter.ContractToViewAdapter(contract);
            // Wrapping the view back into a contract is expected to return the same contract
            // object.
            Assert.Same(contract, FasterCacheAddInAdapter.ViewToContractAdapter(view));
            view.Add("k", 5);
            // The RecordingCache in the other domain is new, so its log starts with this Add.
            Assert.Equal("Add k 5;Get x;", view.Get("x"));
            AppDomain.Unload(domain);
        }
    }
}
