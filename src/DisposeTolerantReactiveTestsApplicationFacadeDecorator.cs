/*
 * Wraps a facade so that calls made after Dispose no longer reach the disposed instance. RiseEvent
 * forwards to whichever facade is currently held, and Dispose swaps in a stub before disposing the
 * old one.
 */
using Enterprise.Common;
using Enterprise.Common.Logging.Reactive;

namespace Renvilia.ReactiveTests
{
    internal class DisposeTolerantReactiveTestsApplicationFacadeDecorator :
        IReactiveTestsApplicationFacade
    {
        private IReactiveTestsApplicationFacade _wrappedFacade;

        public DisposeTolerantReactiveTestsApplicationFacadeDecorator(IReactiveTestsApplicationFacade wrappedFacade)
        {
            AdvancedGuard.CheckValuesNotNull(new {wrappedFacade});

            _wrappedFacade = wrappedFacade;
        }

        public void RiseEvent(ReactiveTestsEvent eventToRise)
        {
            _wrappedFacade.RiseEvent(eventToRise);
        }

        public void Dispose()
        {
            IReactiveTestsApplicationFacade wrappedFacade = _wrappedFacade;
            // The swap happens before disposal, so a RiseEvent arriving at or after this point
            // goes to the new ReactiveTestsApplicationFacadeStub rather than the facade being
            // disposed.
            _wrappedFacade = new ReactiveTestsApplicationFacadeStub();
            wrappedFacade.DisposeIfDisposable();
        }
    }
}
