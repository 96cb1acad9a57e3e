/*
 * Tests the CRPC service, its join transport and the connection helper's socket startup. Each test
 * gets a fresh JoinTransportServerBase whose Sendback appends every outgoing line to _sent.
 * Objects are registered with the CrpcService under their Name and then called as "Name.Member".
 * Request wraps a call as JSON-RPC 2.0, feeds it in as join data and reads back the newest reply.
 * The last two tests open real sockets on fixed local ports.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AMFM_Tuner;
using Crestron.CRPC;
using Crestron.SimplSharp;
using CRPCConnectionHelper;
using Xunit;

namespace Tests
{
    public class CrpcTests
    {
        /// <summary>
        /// Outgoing replies in the order they were sent; the Probe test also logs into this list so
        /// replies and callbacks share one timeline.
        /// </summary>
        readonly List<string> _sent = new List<string>();
        readonly JoinTransportServerBase _join;
        readonly CrpcService _service = new CrpcService();

        public CrpcTests()
        {
            _join = new JoinTransportServerBase { Sendback = s => _sent.Add(s) };
            _join.Initialize(200, null);
            // Adding the transport to the service is what lets requests arriving on it reach
            // registered objects.
            _service.Add(_join);
        }

        /// <summary>
        /// The params text is inserted verbatim, so callers pass JSON array or object text, or
        /// malformed text on purpose.
        /// </summary>
        string Request(string method, string parameters)
        {
            _join.OnJoinData("{\"jsonrpc\":\"2.0\",\"id\":1,\"method\":\"" + method + "\",\"params\":" + parameters + "}\n");
            // Reading the list right away relies on the reply being sent inside OnJoinData; an
            // empty list would throw here.
            return _sent[_sent.Count - 1];
        }

        [Fact]
        public void TransportFilterRefusesOtherObjects()
        {
            var shown = new AmFmTransport();
            var hidden = new AmFmTransport();
            _service.RegisterObject(shown.Name, shown);
            _service.RegisterObject(hidden.Name, hidden);
            // After the filter names one object, a call to the other registered object must fail
            // with the JSON-RPC "method not found" code (-32601), while the named one still
            // answers.
            _join.AddFilter(shown.Name);
            Assert.Contains("\"code\":-32601", Request(hidden.Name + ".MediaReady", "[]"));
            Assert.Contains("\"result\":true", Request(shown.Name + ".MediaReady", "[]"));
        }

        [Fact]
        public void ParamsByPositionOrNameAndPropertySet()
        {
            var tuned = new List<string>();
            var player = new AmFmTransport { d_DirectTune = (band, frequency) => tuned.Add(band + " " + frequency) };
            _service.RegisterObject(player.Name, player);
            Request(player.Name + ".DirectTune", "[\"fm\",\"1015\"]");
            // Named params bind by name, not order: "frequency" comes first yet the call still
            // records "am 880".
            Request(player.Name + ".DirectTune", "{\"frequency\":\"880\",\"band\":\"am\"}");
            Assert.Equal(new[] { "fm 1015", "am 880" }, tuned);
            // A missing argument gives the JSON-RPC "invalid params" code (-32602).
            Assert.Contains("\"code\":-32602", Request(player.Name + ".DirectTune", "[\"fm\"]"));
            // Calling a property name with one argument sets that property.
            Request(player.Name + ".Language", "[\"German\"]");
            Assert.Equal("German", player.Language);
            // The text "{" as the method breaks the JSON, so the reply carries the "parse error"
            // code (-32700).
            Assert.Contains("\"code\":-32700", Request("{", "x"));
        }

        public class Probe
        {
            public List<string> Log;

            [CrpcMember("Work")]
            public bool Work()
            {
                // The callback logs its first argument, so "post 7" shows which registered value
                // reached it.
                CrpcService.AddPostProcessing((a, b) => Log.Add("post " + a), 7, 0);
                return true;
            }
        }

        [Fact]
        public void PostProcessingRunsAfterTheReply()
        {
            _service.RegisterObject("Probe-1", new Probe { Log = _sent });
            Request("Probe-1.Work", "[]");
            // The reply line must come before "post 7", which shows the callback runs only after
            // the reply is sent.
            Assert.Equal(new[] { "{\"jsonrpc\":\"2.0\",\"result\":true,\"error\":null,\"id\":1}\n", "post 7" }, _sent);
        }

        [Fact]
        public void HelperQueuesATransportUntilItsAdapterHasAnAddress()
        {
            Assert.NotNull(CRPCConnectionHandler.Instance);
            // The interface count is 1 only while the handler is constructed and goes back to 0
            // right after.
            InitialParametersClass.NumberOfExternalEthernetInterfaces = 1;
            var handler = new CRPCConnectionHandler();
            InitialParametersClass.NumberOfExternalEthernetInterfaces = 0;
            handler.RegisterEvents();
            handler.InitializeCIPTransport(41811, 1, false);
            // Adapter 1 has no address yet, so the transport stays queued instead of opening.
            Assert.False(handler.CIPTransportParams[1].CIPTransportInitialized);

            CrestronEthernetHelper.Addresses[1] = IPAddress.Loopback.ToString();
            // Polls up to 160 times at 50 ms, about 8 seconds, for the transport to start once the
            // address appears.
            for (int i = 0; i < 160 && !handler.CIPTransportParams[1].CIPTransportInitialized; i++) Thread.Sleep(50);
            Assert.True(handler.CIPTransportParams[1].CIPTransportInitialized);
            // The connection proves the port is really listening.
            new TcpClient().Connect(IPAddress.Loopback, 41811);
        }

        /// <summary>
        /// Has no asserts: it passes if opening a port already held by another listener throws
        /// nothing for 300 ms and both sockets stop cleanly.
        /// </summary>
        [Fact]
        public void PortInUseLeavesTheProgramRunning()
        {
            var other = new TcpListener(IPAddress.Any, 41812);
            other.Start();
            var transport = new Crestron.CRPC.CIPDirectTransport.CIPServerTransport();
            transport.InitializeAny("127.0.0.1", 41812, null);
            Thread.Sleep(300);
            transport.Stop(0);
            other.Stop();
        }
    }
}
