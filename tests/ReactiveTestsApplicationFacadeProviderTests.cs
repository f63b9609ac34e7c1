/*
 * Tests ReactiveTestsApplicationFacadeProvider against one ReactiveTestsServer that all the tests
 * share, pairing each raise with a Receive so events must leave the listener in the order they
 * were sent.
 */
using System;
using System.Threading.Tasks;
using Enterprise.Common.Logging.ExecutionContext;
using Enterprise.Common.Logging.Reactive;
using Renvilia.ReactiveTests.Server;
using Xunit;

namespace Renvilia.ReactiveTests.Tests
{
    public class ReactiveTestsApplicationFacadeProviderTests
    {
        /// <summary>
        /// Static so the fixed port is bound once; xUnit runs one class's tests one after another,
        /// so Receive calls don't overlap.
        /// </summary>
        private static readonly ReactiveTestsServer Server = new ReactiveTestsServer();

        private static ReactiveTestsEvent RiseAndReceive(IReactiveTestsApplicationFacade facade, string name)
        {
            // Receive blocks until a request arrives, so it runs on its own task while this thread
            // raises; Result then waits for the parsed event.
            Task<ReactiveTestsEvent> received = Task.Run(Server.Receive);
            facade.RiseEvent(new ReactiveTestsEvent {Name = name});
            return received.Result;
        }

        [Fact]
        public void RisenEventsReachServerInOrderWithExecutionContext()
        {
            using (var provider = new ReactiveTestsApplicationFacadeProvider("localhost"))
            {
                // Taken on the test thread; the equality below holds only if each event's context
                // is computed on this same thread.
                string executionContext = new ExecutionContextManager().GetCurrentExecutionContext();
                foreach (string name in new[] {"first", "second"})
                {
                    ReactiveTestsEvent received = RiseAndReceive(provider.ReactiveTestsApplicationFacade, name);

                    Assert.Equal(name, received.Name);
                    Assert.Equal(executionContext, received.ExecutionContext);
                }
            }
        }

        [Fact]
        public void DisabledProviderDropsEventsUntilEnabledAgain()
        {
            using (var provider = new ReactiveTestsApplicationFacadeProvider("localhost"))
            {
                provider.Enabled = false;
                provider.ReactiveTestsApplicationFacade.RiseEvent(new ReactiveTestsEvent {Name = "dropped"});
                provider.Enabled = true;

                // If the disabled raise had been sent, this Receive would return "dropped" first
                // and the name check would fail.
                Assert.Equal("arrives", RiseAndReceive(provider.ReactiveTestsApplicationFacade, "arrives").Name);
            }
        }

        [Fact]
        public void RiseEventAfterDisposeIsDroppedQuietly()
        {
            var provider = new ReactiveTestsApplicationFacadeProvider("localhost");
            provider.Dispose();

            // Passes only if raising on a disposed provider throws nothing.
            provider.ReactiveTestsApplicationFacade.RiseEvent(new ReactiveTestsEvent {Name = "late"});
        }

        [Fact]
        public void SwitchableDecoratorRefusesNullRiser()
        {
            var exception = Assert.Throws<ArgumentNullException>(
                () => new SwitchableReactiveTestsApplicationFacadeDecorator(null));

            Assert.Equal("wrapped", exception.ParamName);
        }
    }
}
