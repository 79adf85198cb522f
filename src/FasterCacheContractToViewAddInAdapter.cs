/*
 * Presents an IFasterCache contract to add-in code as the FasterCache view. Each view member
 * forwards its arguments unchanged to the contract and returns the contract's result. Instances
 * come from ContractToViewAdapter, which later reads GetSourceContract when the same view is
 * passed back across the pipeline. This keeps a single wrapper per contract on a round trip.
 */
using FASTER.AddIn.View;
using System.AddIn.Pipeline;

namespace FASTER.Cache.AddInSideAdapters
{
    public class FasterCacheContractToViewAddInAdapter : FASTER.AddIn.View.FasterCache
    {
        private IFasterCache _contract;
        /// <summary>
        /// This handle is kept in a field only to hold it: a ContractHandle acquires a lifetime
        /// token on the contract. Keeping it alive with this adapter stops the contract from being
        /// released while the view is still in use.
        /// </summary>
        private ContractHandle _handle;

        public FasterCacheContractToViewAddInAdapter(IFasterCache contract)
        {
            _contract = contract;
            _handle = new ContractHandle(contract);
        }

        public override void Add(string key, object value)
        {
            _contract.Add(key, value);
        }

        public override void Add(string key, object value, bool isSliding)
        {
            _contract.Add(key, value, isSliding);
        }

        public override bool Exists(string key)
        {
            return _contract.Exists(key);
        }

        public override object Get(string key)
        {
            return _contract.Get(key);
        }

        public override bool Remove(string key)
        {
            return _contract.Remove(key);
        }

        public override bool RemoveContaining(string partialKey)
        {
            return _contract.RemoveContaining(partialKey);
        }

        public override T GetFromSlidingCache<T>(string key, int value, string method)
        {
            return _contract.GetFromSlidingCache<T>(key, value, method);
        }

        public override T GetFromSlidingCache<T>(string key, string method)
        {
            return _contract.GetFromSlidingCache<T>(key, method);
        }

        /// <summary>
        /// The parameter array is handed on as given, so the contract sees the same logException
        /// flag and method arguments the caller passed.
        /// </summary>
        public override T GetFromSlidingCache<T>(string key, string method, bool logException,
            params object[] methodParameters)
        {
            return _contract.GetFromSlidingCache<T>(key, method, logException, methodParameters);
        }

        /// <summary>
        /// ViewToContractAdapter uses this to return the wrapped contract rather than wrapping this
        /// adapter in another layer.
        /// </summary>
        internal IFasterCache GetSourceContract()
        {
            return _contract;
        }
    }
}
