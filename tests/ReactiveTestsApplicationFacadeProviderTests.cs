using System;
using Enterprise.Common.Logging.Reactive;
using Xunit;

namespace Renvilia.ReactiveTests.Tests
{
    public class ReactiveTestsApplicationFacadeProviderTests
    {
        [Fact]
        public void RiseEventAfterDisposeIsDroppedQuietly()
        {
            var provider = new ReactiveTestsApplicationFacadeProvider("localhost");
            provider.Dispose();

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
