/*
 * Converts between the FasterCache view that add-in code uses and the IFasterCache contract that
 * crosses the pipeline. Each direction first checks whether the object is already an adapter of
 * the opposite kind and unwraps it. This way a cache that goes out and comes back returns as its
 * original object, not as wrappers stacked on wrappers.
 */
using FASTER.AddIn.View;
using System;
using System.AddIn.Pipeline;
using System.Runtime.Remoting;

namespace FASTER.Cache.AddInSideAdapters
{
    public class FasterCacheAddInAdapter
    {
        internal static FASTER.AddIn.View.FasterCache ContractToViewAdapter(IFasterCache contract)
        {
            // A contract that is this domain's own view-to-contract adapter is unwrapped to its
            // view. A remoting proxy from another app domain fails the first test and gets a new
            // contract-to-view wrapper.
            if (!RemotingServices.IsObjectOutOfAppDomain(contract) && 
                contract.GetType().Equals(typeof (FasterCacheViewToContractAddInAdapter)))
            {
                return ((FasterCacheViewToContractAddInAdapter) contract).GetSourceView();
            }
            return new FasterCacheContractToViewAddInAdapter(contract);
        }

        internal static IFasterCache ViewToContractAdapter(FASTER.AddIn.View.FasterCache view)
        {
            // This is the mirror of the check above: a view that already wraps a contract hands
            // back that contract instead of being wrapped again.
            if (view.GetType().Equals(typeof (FasterCacheContractToViewAddInAdapter)))
            {
                return ((FasterCacheContractToViewAddInAdapter) view).GetSourceContract();
            }
            return new FasterCacheViewToContractAddInAdapter(view);
        }
    }
}
