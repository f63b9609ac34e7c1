/*
 * Gates event raising behind a flag. When Enabled is false, RiseEvent returns immediately.
 * Otherwise it forwards to the wrapped riser, which the constructor wraps in an
 * ExecutionContextAwareEventRiserDecorator with a new ExecutionContextManager.
 */
using Enterprise.Common;
using Enterprise.Common.Logging.ExecutionContext;
using Enterprise.Common.Logging.Reactive;

namespace Renvilia.ReactiveTests
{
    public sealed class SwitchableReactiveTestsApplicationFacadeDecorator :
        IReactiveTestsApplicationFacade
    {
        private readonly IEventRiser _wrapped;

        public SwitchableReactiveTestsApplicationFacadeDecorator(IEventRiser wrapped)
        {
            AdvancedGuard.CheckValuesNotNull(new {wrapped});

            _wrapped = new ExecutionContextAwareEventRiserDecorator(wrapped, new ExecutionContextManager());

            // The decorator starts enabled, so events flow until a caller sets Enabled to false.
            Enabled = true;
        }

        public bool Enabled { get; set; }

        public void RiseEvent(ReactiveTestsEvent eventToRise)
        {
            if (!Enabled) return;
            _wrapped.RiseEvent(eventToRise);
        }

        public void Dispose()
        {
            _wrapped.DisposeIfDisposable();
        }
    }
}
