/*
 * Checks the AM/FM player module through JSON-RPC calls. Start creates instance am with a CIP port
 * and three presets, the second holding the text Preset 2 instead of a frequency. It then selects
 * the FM band and opens a panel on that port. Most tests send calls through Run.Rpc and look for
 * expected replies, printed output lines or sent events. One test speaks raw CIP over TCP, and the
 * last drives AmFmTransport directly without a module.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Crestron.CRPC.CIPDirectTransport;
using Xunit;

namespace Tests
{
    public class AmFmPlayerTests
    {
        /// <summary>
        /// Set by Start; every test except the last calls Start before anything else.
        /// </summary>
        Run _run;
        string _transport;

        void Start()
        {
            _run = new Run("new am 005", "am.CIP_PORT = " + Run.CipPort, "am.PRESETS_SUPPORTED = 3", "am.BAND_PRESETS[1] = 101.1", "am.BAND_PRESETS[2] = Preset 2",
                "am.BAND_PRESETS[3] = 99.5", "am.SUPPORTSPRESETCLEAR = 1", "start am", "am.BAND_IS_FM = 1", "panel " + Run.CipPort);
            // RPC method names are built as this instance name, a dot and the method.
            _transport = _run.ObjectName("am", "TRANSPORT");
        }

        string Rpc(int id, string method, string parameters = "[]") { return _run.Rpc(id, method, parameters); }

        [Fact]
        public void ControlsTheTuner()
        {
            Start();
            Assert.Contains("\"result\":true", Rpc(1, _transport + ".TuneUp"));
            Rpc(2, _transport + ".DirectTune", "[\"fm\",\"1015\"]");
            Rpc(3, _transport + ".NextPreset");
            Rpc(4, _transport + ".NextPreset");
            Rpc(5, _transport + ".BandSelect", "[\"AM\"]");
            var printed = _run.Printed;
            // TuneUp is expected as a pulse: the output is printed as 1 and then as 0.
            Assert.Equal(new[] { "am.TUNE_UP = 1", "am.TUNE_UP = 0" }, printed.Where(l => l.StartsWith("am.TUNE_UP")));
            // The frequency sent as the text 1015 is expected on the output as ten times that
            // value.
            Assert.Contains("am.TUNE_FM = 10150", printed);
            // Two NextPreset calls are expected to recall preset 1 and then preset 3, not 2.
            Assert.Equal(new[] { "am.RECALL_PRESET = 1", "am.RECALL_PRESET = 3" }, printed.Where(l => l.StartsWith("am.RECALL_PRESET")));
            Assert.Contains("am.BAND = 1", printed);
        }

        [Fact]
        public void AnswersStateAndSendsEvents()
        {
            Start();
            // The provider reads FM because Start set BAND_IS_FM to 1.
            Assert.Contains("\"result\":\"FM\"", Rpc(1, _transport + ".ProviderName"));
            // RegisterEvent takes an object with the event name and a handle rather than an array;
            // later events arrive as calls whose method is that handle.
            Rpc(2, _transport + ".RegisterEvent", "{\"ev\":\"StateChanged\",\"handle\":\"t\"}");
            _run.Do("am.CURRENT_FREQUENCY$ = 101.1");
            Assert.Contains("\"method\":\"t\"", _run.WaitFor("\"TextLines\":[\"101.1\""));
        }

        [Fact]
        public void BrowsesAndEditsPresets()
        {
            Start();
            string list = _run.ObjectName("am", "LIST");
            Assert.Contains("{\"instanceName\":\"" + list + "\"}", Rpc(1, _transport + ".GetMenu", "[\"\"]"));
            // GetData [1,3] starts its reply at item 1. The Preset 2 entry is then looked for in a
            // later message that ends with id 2.
            Assert.Contains("\"L1\":\"101.1\"", Rpc(2, list + ".GetData", "[1,3]"));
            Assert.Contains("\"L1\":\"Preset 2\"", _run.WaitFor("\"id\":2}"));
            Rpc(3, _transport + ".RegisterEvent", "{\"ev\":\"StatusMsgChanged\",\"handle\":\"s\"}");
            Rpc(4, list + ".PressAndHold", "[3]");
            Assert.Contains("\"textForItems\":[\"Save\",\"Clear\",\"Cancel\"]", _run.WaitFor("\"method\":\"s\""));
            // Response 2 picks the second button, Clear, of the three offered, so the held item 3
            // is cleared.
            Rpc(5, _transport + ".StatusMsgResponse", "[2,\"\",1,false]");
            Assert.Contains("am.CLEAR_PRESET = 3", _run.Printed);
        }

        [Fact]
        public void ListPageStartsAtTheRequestedItem()
        {
            Start();
            string list = _run.ObjectName("am", "LIST");
            Rpc(1, list + ".GetData", "[1,3]");
            // GetData [2,2] must start its page at item 2, Preset 2, not at item 1 again.
            Assert.Contains("[{\"L1\":\"Preset 2\",\"L2\":\"\",\"URL\":\"\"},{\"L1\":\"99.5\",", Rpc(2, list + ".GetData", "[2,2]"));
        }

        [Fact]
        public void AnswersErrors()
        {
            Start();
            // An unsupported transport call gives error -32000 with a message, while an unknown
            // method gives the JSON-RPC method-not-found code -32601.
            Assert.Contains("\"error\":{\"code\":-32000,\"message\":\"Play not supported by AMFM tuner\"}", Rpc(1, _transport + ".Play"));
            Assert.Contains("\"code\":-32601", Rpc(2, _transport + ".Nothing"));
        }

        [Fact]
        public void ServesJoinStringsInPieces()
        {
            Start();
            // The serial join takes raw JSON ending in the text backslash-n, and the reply ends
            // the same way.
            _run.Do("am.FROM_CLIENT = {\"jsonrpc\":\"2.0\",\"id\":9,\"method\":\"" + _transport + ".TuneDown\"}\\n");
            Assert.Contains("am.TUNE_DOWN = 1", _run.Printed);
            Assert.Contains("am.TO_CLIENT = {\"jsonrpc\":\"2.0\",\"result\":true,\"error\":null,\"id\":9}\\n", _run.Printed);

            // The request is cut in the middle of the method name across two commands. Skip(1)
            // passes over the TuneDown reply, and the answer is expected in two pieces, the first
            // exactly 200 characters long.
            _run.Do("am.FROM_CLIENT = {\"jsonrpc\":\"2.0\",\"id\":10,\"method\":\"" + _transport + ".Propert", "am.FROM_CLIENT = iesSupported\"}\\n");
            var pieces = _run.Printed.Where(l => l.StartsWith("am.TO_CLIENT = ")).Skip(1).Select(l => l.Substring(15)).ToList();
            Assert.Equal(2, pieces.Count);
            Assert.Equal(200, pieces[0].Length);
            Assert.EndsWith("\"id\":10}\\n", pieces[1]);
            Assert.Contains("\"TextLines\",\"Busy\"]", pieces[0] + pieces[1]);
        }

        [Fact]
        public void CipPayloadOverOnePacketIsSplitAndRejoined()
        {
            Start();
            // The 70000-character value must survive a set and a read-back whole, which the test
            // name ties to splitting and rejoining over CIP.
            string text = new string('x', 70000);
            Rpc(1, _transport + ".Language", "[\"" + text + "\"]");
            Assert.Contains("\"result\":\"" + text + "\"", Rpc(2, _transport + ".Language"));
        }

        [Fact]
        public void CipLinkAnswersAndAClosedPanelLosesItsSubscriptions()
        {
            Start();
            var tcp = new TcpClient();
            tcp.Connect(IPAddress.Loopback, Run.CipPort);
            var stream = tcp.GetStream();
            // The connect response must carry a nonzero handler with flag bit 0 set, and a
            // heartbeat must echo that same handler.
            new CIPConnectRequest { PortNumber = Run.CipPort, Name = "test" }.Serialize(stream);
            var connected = (CIPConnectResponse)CIPSerializer.Deserialize(stream);
            Assert.True(connected.Handler > 0 && (connected.Flags & 1) == 1);
            new CIPHeartbeatRequest { Handler = connected.Handler }.Serialize(stream);
            Assert.Equal(connected.Handler, ((CIPHeartbeatResponse)CIPSerializer.Deserialize(stream)).Handler);

            string register = "{\"jsonrpc\":\"2.0\",\"id\":1,\"method\":\"" + _transport + ".RegisterEvent\",\"params\":{\"ev\":\"BusyChanged\",\"handle\":\"b\"}}";
            new CIPData { DataBytes = Encoding.UTF8.GetBytes(register), Flags = 1 }.Serialize(stream);
            Assert.Contains("\"result\":true", Encoding.UTF8.GetString(((CIPData)CIPSerializer.Deserialize(stream)).DataBytes));
            // Reflection reads the module's private TRANSPORT field and then the BusyChanged event
            // field on it; a non-null value shows that the registration over CIP attached a
            // handler.
            object player = _run.Session.Module("am").GetType().GetField("TRANSPORT", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_run.Session.Module("am"));
            FieldInfo busyChanged = player.GetType().GetField("BusyChanged", BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.NotNull(busyChanged.GetValue(player));

            tcp.Close();
            // Polls up to 200 times at 50 ms each, about ten seconds, for closing the socket to
            // remove the handler.
            for (int i = 0; i < 200 && busyChanged.GetValue(player) != null; i++) Thread.Sleep(50);
            Assert.Null(busyChanged.GetValue(player));
        }

        [Fact]
        public void AChangeMadeWhileStateIsSentGoesWithTheNextEvent()
        {
            var transport = new AMFM_Tuner.AmFmTransport();
            transport.Initialize(1, 1, 1, 1, 2);
            var sent = new System.Collections.Generic.List<string>();
            // During the first event the handler changes the provider from another thread and
            // joins it before returning. The test can therefore only finish if SetProviders does
            // not wait for the event in progress.
            transport.StateChanged += (sender, args) =>
            {
                sent.Add(string.Join(",", args.EventParameters.Keys));
                if (sent.Count == 1)
                {
                    var other = new Thread(() => transport.SetProviders(1, "FM"));
                    other.Start();
                    other.Join();
                }
            };
            transport.SetProviders(0, "AM");
            transport.TriggerStateChangedEvent();
            transport.TriggerStateChangedEvent();
            // Each of the two events carries only the Band key: the first from the AM setting, the
            // second from the FM change made while the first was being sent.
            Assert.Equal(new[] { "Band", "Band" }, sent);
        }
    }
}
