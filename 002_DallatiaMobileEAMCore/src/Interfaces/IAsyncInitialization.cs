/*
 * Exposes one Initialization task for awaiting an object's asynchronous setup.
 */
using System.Threading.Tasks;

namespace Dallatia.Mobile.EAM.Core.Interfaces
{
    public interface IAsyncInitialization
    {
        Task Initialization { get; }
    }
}
