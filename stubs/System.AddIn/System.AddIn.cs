// Stand-in for the .NET Framework's System.AddIn, which Mono lacks: only what the adapters use.
using System.Threading;

namespace System.AddIn.Contract
{
    /// <summary>
    /// The base of each contract that crosses the isolation boundary.
    /// </summary>
    public interface IContract
    {
        int AcquireLifetimeToken();
    }
}

namespace System.AddIn.Pipeline
{
    using System.AddIn.Contract;

    /// <summary>
    /// Remoting support for a contract; hands out a new lifetime token on each call.
    /// </summary>
    public class ContractBase : MarshalByRefObject, IContract
    {
        private int _lastToken;

        public int AcquireLifetimeToken()
        {
            return Interlocked.Increment(ref _lastToken);
        }
    }

    /// <summary>
    /// Takes a lifetime token from a contract and holds it.
    /// </summary>
    public class ContractHandle
    {
        private IContract _contract;
        private int _lifetimeToken;

        public ContractHandle(IContract contract)
        {
            _contract = contract;
            _lifetimeToken = contract.AcquireLifetimeToken();
        }
    }

    /// <summary>
    /// Marks the add-in-side adapter.
    /// </summary>
    public sealed class AddInAdapterAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks the add-in view.
    /// </summary>
    public sealed class AddInBaseAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks the contract.
    /// </summary>
    public sealed class AddInContractAttribute : Attribute
    {
    }
}
