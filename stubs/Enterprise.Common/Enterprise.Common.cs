// Stand-in for the Enterprise.Common library: only the members that Renvilia.ReactiveTests calls.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Enterprise.Common.Logging.Reactive;
using Enterprise.Common.Services.Wcf;

namespace Enterprise.Common
{
    public static class AdvancedGuard
    {
        public static void CheckValuesNotNull(object values)
        {
            foreach (var property in values.GetType().GetProperties())
            {
                if (property.GetValue(values) == null) throw new ArgumentNullException(property.Name);
            }
        }
    }

    public static class ObjectExtensions
    {
        public static void DisposeIfDisposable(this object value)
        {
            (value as IDisposable)?.Dispose();
        }
    }
}

namespace Enterprise.Common.Logging.Reactive
{
    [DataContract]
    public class ReactiveTestsEvent
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string ExecutionContext { get; set; }
    }

    [ServiceContract]
    public interface IEventRiser
    {
        [OperationContract(IsOneWay = true)]
        void RiseEvent(ReactiveTestsEvent eventToRise);
    }

    [ServiceContract]
    public interface IReactiveTestsApplicationFacade : IEventRiser, IDisposable
    {
    }

    public class ReactiveTestsApplicationFacadeStub : IReactiveTestsApplicationFacade
    {
        public void RiseEvent(ReactiveTestsEvent eventToRise)
        {
        }

        public void Dispose()
        {
        }
    }
}

namespace Enterprise.Common.Logging.ExecutionContext
{
    public class ExecutionContextManager
    {
        public string GetCurrentExecutionContext()
        {
            return $"{Environment.MachineName}/{Environment.ProcessId}/{Environment.CurrentManagedThreadId}";
        }
    }

    public class ExecutionContextAwareEventRiserDecorator : IEventRiser, IDisposable
    {
        private readonly IEventRiser _wrapped;
        private readonly ExecutionContextManager _executionContextManager;

        public ExecutionContextAwareEventRiserDecorator(IEventRiser wrapped, ExecutionContextManager executionContextManager)
        {
            _wrapped = wrapped;
            _executionContextManager = executionContextManager;
        }

        public void RiseEvent(ReactiveTestsEvent eventToRise)
        {
            eventToRise.ExecutionContext = _executionContextManager.GetCurrentExecutionContext();
            _wrapped.RiseEvent(eventToRise);
        }

        public void Dispose()
        {
            _wrapped.DisposeIfDisposable();
        }
    }
}

namespace Enterprise.Common.Services
{
    public class LocalServiceProvider : IDisposable
    {
        private readonly ReactiveTestsEndpointDescriber _describer;
        private readonly List<ICommunicationObject> _factories = new List<ICommunicationObject>();

        public LocalServiceProvider(ReactiveTestsEndpointDescriber describer)
        {
            _describer = describer;
        }

        public T GetService<T>()
        {
            var factory = new ChannelFactory<T>(_describer.Binding, _describer.Address);
            _factories.Add(factory);
            return factory.CreateChannel();
        }

        public void Dispose()
        {
            _factories.ForEach(factory => factory.Close());
        }
    }
}

namespace Enterprise.Common.Services.Wcf
{
    public class ReactiveTestsEndpointDescriber
    {
        public ReactiveTestsEndpointDescriber(string serverAddress, string path, int port, bool allowCookies)
        {
            Address = new EndpointAddress($"http://{serverAddress}:{port}/{path}");
            Binding = new BasicHttpBinding {AllowCookies = allowCookies};
        }

        public EndpointAddress Address { get; }

        public Binding Binding { get; }
    }
}
