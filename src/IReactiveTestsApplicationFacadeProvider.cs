/*
 * Exposes one reactive-tests application facade for callers to raise events through.
 */
using Enterprise.Common.Logging.Reactive;

namespace Renvilia.ReactiveTests
{
    public interface IReactiveTestsApplicationFacadeProvider
    {
        IReactiveTestsApplicationFacade ReactiveTestsApplicationFacade { get; }
    }
}
