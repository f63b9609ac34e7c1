/*
 * Builds a facade for a given server address from a local service provider and layers decorators
 * over it. The switchable decorator is outermost, the dispose-tolerant decorator sits inside it,
 * and the service's facade is innermost. Enabled toggles whether events are forwarded. The stub
 * provider hands out a ReactiveTestsApplicationFacadeStub and needs no server.
 */
using System;
using Enterprise.Common.Logging.Reactive;
using Enterprise.Common.Services;
using Enterprise.Common.Services.Wcf;

namespace Renvilia.ReactiveTests
{
    public sealed class ReactiveTestsApplicationFacadeProvider :
        IReactiveTestsApplicationFacadeProvider,
        IDisposable
    {
        private readonly SwitchableReactiveTestsApplicationFacadeDecorator _reactiveTestsApplicationFacade;
        private readonly LocalServiceProvider _serviceProvider;

        public ReactiveTestsApplicationFacadeProvider(string reactiveTestsServerAddress)
        {
            _serviceProvider = new LocalServiceProvider(
                new ReactiveTestsEndpointDescriber(reactiveTestsServerAddress, "", 11006, true));

            IReactiveTestsApplicationFacade wrapped = _serviceProvider.GetService<IReactiveTestsApplicationFacade>();

            // The switchable decorator is the outer layer, so the Enabled check runs before any
            // call reaches the service's facade.
            _reactiveTestsApplicationFacade =
                new SwitchableReactiveTestsApplicationFacadeDecorator(
                    new DisposeTolerantReactiveTestsApplicationFacadeDecorator(wrapped));
        }

        public bool Enabled
        {
            get { return _reactiveTestsApplicationFacade.Enabled; }
            // Setting this to false makes RiseEvent return without forwarding, while the decorator
            // chain and the service provider stay alive.
            set { _reactiveTestsApplicationFacade.Enabled = value; }
        }

        public IReactiveTestsApplicationFacade ReactiveTestsApplicationFacade
        {
            get { return _reactiveTestsApplicationFacade; }
        }

        /// <summary>
        /// The facade chain is disposed before the service provider that produced the wrapped
        /// facade.
        /// </summary>
        public void Dispose()
        {
            _reactiveTestsApplicationFacade.Dispose();
            _serviceProvider.Dispose();
        }
    }

    public class ReactiveTestsApplicationFacadeProviderStub : IReactiveTestsApplicationFacadeProvider
    {
        public ReactiveTestsApplicationFacadeProviderStub()
        {
            ReactiveTestsApplicationFacade = new ReactiveTestsApplicationFacadeStub();
        }

        public IReactiveTestsApplicationFacade ReactiveTestsApplicationFacade { get; }
    }
}
