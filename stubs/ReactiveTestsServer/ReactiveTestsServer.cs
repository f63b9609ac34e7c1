// Stand-in for the reactive tests server: receives the events that the facade posts and prints them.
using System;
using System.Net;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;
using System.Xml;
using Enterprise.Common.Logging.Reactive;

namespace Renvilia.ReactiveTests.Server
{
    public class ReactiveTestsServer
    {
        private const string ContractNamespace = "http://tempuri.org/";
        private readonly HttpListener _listener = new HttpListener();
        private readonly DataContractSerializer _serializer =
            new DataContractSerializer(typeof(ReactiveTestsEvent), "eventToRise", ContractNamespace);

        public ReactiveTestsServer()
        {
            _listener.Prefixes.Add("http://localhost:11006/");
            _listener.Start();
        }

        public ReactiveTestsEvent Receive()
        {
            HttpListenerContext context = _listener.GetContext();
            Message message = Message.CreateMessage(
                XmlReader.Create(context.Request.InputStream), int.MaxValue, MessageVersion.Soap11);
            XmlDictionaryReader body = message.GetReaderAtBodyContents();
            body.ReadStartElement("RiseEvent", ContractNamespace);
            var receivedEvent = (ReactiveTestsEvent)_serializer.ReadObject(body);
            context.Response.StatusCode = 202;
            context.Response.Close();
            return receivedEvent;
        }

        public static void Main()
        {
            var server = new ReactiveTestsServer();
            while (true)
            {
                ReactiveTestsEvent receivedEvent = server.Receive();
                Console.WriteLine("{0} {1}", receivedEvent.Name, receivedEvent.ExecutionContext);
            }
        }
    }
}
