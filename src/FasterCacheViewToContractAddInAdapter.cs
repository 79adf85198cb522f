/*
 * Exposes a FasterCache view object as an IFasterCache contract so it can cross the add-in
 * pipeline, with every contract member forwarding straight to the view. ContractBase supplies the
 * IContract plumbing, including lifetime tokens. The AddInAdapter attribute marks this class for
 * pipeline discovery as the add-in-side adapter. ViewToContractAdapter creates instances, and
 * ContractToViewAdapter unwraps them through GetSourceView.
 */
using FASTER.AddIn.View;
using System.AddIn.Pipeline;

namespace FASTER.Cache.AddInSideAdapters
{
    [AddInAdapter]
    public class FasterCacheViewToContractAddInAdapter : ContractBase, IFasterCache
    {
        /// <summary>
        /// This is the view object that every contract call is delegated to; it is set once in the
        /// constructor.
        /// </summary>
        private FASTER.AddIn.View.FasterCache _view;

        public FasterCacheViewToContractAddInAdapter(FASTER.AddIn.View.FasterCache view)
        {
            _view = view;
        }

        public virtual void Add(string key, object value)
        {
            _view.Add(key, value);
        }

        public virtual void Add(string key, object value, bool isSliding)
        {
            _view.Add(key, value, isSliding);
        }

        public virtual bool Exists(string key)
        {
            return _view.Exists(key);
        }

        public virtual object Get(string key)
        {
            return _view.Get(key);
        }

        public virtual T GetFromSlidingCache<T>(string key, int value, string method)
        {
            return _view.GetFromSlidingCache<T>(key, value, method);
        }

        public virtual T GetFromSlidingCache<T>(string key, string method)
        {
            return _view.GetFromSlidingCache<T>(key, method);
        }

        public virtual T GetFromSlidingCache<T>(string key, string method, bool logException,
            params object[] methodParameters)
        {
            return _view.GetFromSlidingCache<T>(key, method, logException, methodParameters);
        }

        public virtual bool Remove(string key)
        {
            return _view.Remove(key);
        }

        public virtual bool RemoveContaining(string partialKey)
        {
            return _view.RemoveContaining(partialKey);
        }

        /// <summary>
        /// ContractToViewAdapter calls this for an in-domain instance so the original view is
        /// returned instead of a new wrapper around this adapter.
        /// </summary>
        internal FASTER.AddIn.View.FasterCache GetSourceView()
        {
            return _view;
        }
    }
}
