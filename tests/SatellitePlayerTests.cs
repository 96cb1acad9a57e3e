/*
 * Runs the guide engine "g" and the player module "ui" in one session and drives the player as a
 * panel would, through JSON-RPC. Start builds the engine, feeds frames, waits on a "ready" marker
 * frame and then calls StartPlayer. StartPlayer configures and starts ui, opens the panel
 * connection on Run.CipPort and reads the CRPC names of the player and menu objects by reflection.
 * Each test then calls "name.Member" through Rpc. Events come back as calls whose "method" is the
 * handle given to Subscribe, which WaitFor finds in the printed lines.
 */
using System.Linq;
using System.Reflection;
using Crestron.SatelliteRadioComInterface;
using Crestron.SimplSharp;
using Xunit;

namespace Tests
{
    public class SatellitePlayerTests
    {
        Run _run;
        string _player, _menu;

        void Start(int equipId, params string[] frames)
        {
            _run = new Run("new g 003", "g.EQUIP_ID = " + equipId, "start g", "g.POWERONFB = 1");
            // With no frames given, the shared guide from SatelliteGuideTests is used.
            _run.Do(frames.Length > 0 ? frames : SatelliteGuideTests.GuideFrames);
            _run.Do(@"g.GUIDEINFO$ = \x020A\rready\x03");
            _run.WaitFor("g.TUNEDCHANNELNAMEOUT$ = ready");
            StartPlayer(equipId);
        }

        void StartPlayer(int equipId)
        {
            // The equipment id links this player to the engine with the same id; every player uses
            // Run.CipPort.
            _run.Do("new ui 010", "ui.MODULEID = 5", "ui.EQUIPID = " + equipId, "ui.CIP_PORT = " + Run.CipPort, "ui.TUNERREADY = 1", "ui.TUNER_IS_XM = 1",
                "start ui", "ui.HWMODULEREGISTERED = 1", "panel " + Run.CipPort);
            _player = _run.ObjectName("ui", "MYSIRIUS");
            _menu = _run.ObjectName("ui", "MYSIRIUSMENU");
        }

        string Rpc(int id, string method, string parameters = "[]") { return _run.Rpc(id, method, parameters); }

        void Subscribe(int id, string target, string ev, string handle)
        {
            // Params go by name, so the service binds "ev" and "handle" by their keys.
            Rpc(id, target + ".RegisterEvent", "{\"ev\":\"" + ev + "\",\"handle\":\"" + handle + "\"}");
        }

        [Fact]
        public void ShowsTheMainMenu()
        {
            Start(70);
            Assert.Contains("ui.READY = 1", _run.Printed);
            // GetData takes a first row and a count; rows 1 to 3 of the main menu are Presets,
            // Categories and Channels.
            Assert.Contains("[{\"L1\":\"Presets\",\"L2\":\"\",\"URL\":\"\"},{\"L1\":\"Categories\",\"L2\":\"\",\"URL\":\"\"},{\"L1\":\"Channels\"", Rpc(1, _menu + ".GetData", "[1,3]"));
            Assert.Contains("\"result\":\"Main Menu\"", Rpc(2, _menu + ".Title"));
        }

        [Fact]
        public void BrowsesChannelsAndCategoriesAndTunesFromTheList()
        {
            Start(71);
            Subscribe(1, _menu, "StateChanged", "m");
            Rpc(2, _menu + ".Select", "[3]");
            Assert.Contains("\"Title\":\"Channels\"", _run.WaitFor("\"method\":\"m\""));
            // Channel rows read "number. name" with "artist - song" below.
            Assert.Contains("{\"L1\":\"20. Hits 1\",\"L2\":\"Artist D - Song C\"", Rpc(3, _menu + ".GetData", "[1,1]"));
            Rpc(4, _menu + ".Select", "[1]");
            // Selecting a channel row makes the engine tune to it.
            Assert.Contains("g.NEWCHANNEL = 20", _run.Printed);
            Rpc(5, _menu + ".Back");
            Assert.Contains("\"result\":\"Main Menu\"", Rpc(6, _menu + ".Title"));
            // Row 2 opens the categories, and selecting a category lists its channels.
            Rpc(7, _menu + ".Select", "[2]");
            Assert.Contains("{\"L1\":\"Pop\"", Rpc(8, _menu + ".GetData", "[1,1]"));
            Rpc(9, _menu + ".Select", "[1]");
            Assert.Contains("{\"L1\":\"20. Hits 1\"", Rpc(10, _menu + ".GetData", "[1,1]"));
        }

        [Fact]
        public void TunesAndDrivesTheTransport()
        {
            Start(72);
            Rpc(1, _player + ".DirectTune", "[\"xm\",\"20\"]");
            Rpc(2, _player + ".NextPreset");
            Rpc(3, _player + ".TuneUp");
            Rpc(4, _player + ".NextCategory");
            // A channel that is not a number still gets true as its result.
            Assert.Contains("\"result\":true", Rpc(5, _player + ".DirectTune", "[\"xm\",\"ab\"]"));
            var printed = _run.Printed;
            Assert.Contains("g.NEWCHANNEL = 20", printed);
            // Each command pulses its output exactly once, first 1 and then 0.
            foreach (var output in new[] { "ui.NEXT_PRESET", "ui.TUNE_UP", "ui.CATEGORY_UP" })
                Assert.Equal(new[] { output + " = 1", output + " = 0" }, printed.Where(l => l.StartsWith(output + " ")));
        }

        [Fact]
        public void EmptyButtonCaptionsAreLeftOut()
        {
            var player = new Satellite_Radio_v2.SiriusXM();
            player.AssignStatusMsgButtons("Save", "", "Clear", null, "Cancel");
            // Empty and null captions are dropped and the rest keep their order.
            Assert.Equal(new[] { "Save", "Clear", "Cancel" }, player.StatusMsgButton.AllElements);
        }

        [Fact]
        public void SendsNowPlaying()
        {
            Start(73);
            Subscribe(1, _player, "StateChanged", "p");
            // The change flag is pulsed after the fields are set, so the event carries all of
            // them.
            _run.Do("ui.CURRENTCHANNELNUMBER = 20", "ui.CURRENTCHANNELNAME = Hits 1", "ui.CURRENTSONG = S", "ui.CURRENTARTIST = A", "ui.CURRENTCHANNELCATEGORY = Pop",
                "ui.NOW_PLAYING_INFO_CHANGED = 1", "ui.NOW_PLAYING_INFO_CHANGED = 0");
            // TextLines order is song, "number - name", artist and category.
            Assert.Contains("\"TextLines\":[\"S\",\"20 - Hits 1\",\"A\",\"Pop\"", _run.WaitFor("\"method\":\"p\""));
        }

        [Fact]
        public void SavesAPresetThroughTheGuideEngine()
        {
            Start(74);
            Subscribe(1, _player, "StatusMsgChanged", "s");
            Subscribe(2, _menu, "ListChanged", "l");
            Rpc(3, _menu + ".Select", "[1]");
            // Holding preset row 3 opens a status message offering Save and Cancel.
            Rpc(4, _menu + ".PressAndHold", "[3]");
            Assert.Contains("\"textForItems\":[\"Save\",\"Cancel\"", _run.WaitFor("\"method\":\"s\""));
            Rpc(5, _player + ".StatusMsgResponse", "[1,\"\",0,false]");
            // Answering the message makes the engine enter preset mode.
            Assert.Contains("g.PRESETMODEOUT = 1", _run.Printed);
            _run.Do("g.PRESETMODEFB = 1");
            // The engine's feedback refreshes only row 3 of the list.
            Assert.Contains("\"params\":{\"item\":3,\"count\":1}", _run.WaitFor("\"method\":\"l\""));
        }

        [Fact]
        public void TunerNotReadyShowsThePlaceholder()
        {
            Start(75);
            Subscribe(1, _player, "StatusMsgChanged", "s");
            _run.Do("ui.TUNERREADY = 0");
            // Dropping tuner readiness shows a status message and replaces the menu with a
            // placeholder row.
            Assert.Contains("\"text\":\"Downloading Channel Guide...\"", _run.WaitFor("\"method\":\"s\""));
            Assert.Contains("[{\"L1\":\"Downloading Channel Guide\"", Rpc(2, _menu + ".GetData", "[1,1]"));
            _run.Do("ui.TUNERREADY = 1");
            // Readiness back on restores the main menu.
            Assert.Contains("{\"L1\":\"Channels\"", Rpc(3, _menu + ".GetData", "[1,3]"));
        }

        [Fact]
        public void ServesJoinStrings()
        {
            Start(76);
            // The request comes in on a join string and ends with a backslash and n, as the reply
            // line does.
            _run.Do("ui.FROM_MEDIA_PLAYER = {\"jsonrpc\":\"2.0\",\"id\":9,\"method\":\"" + _menu + ".Title\"}\\n");
            Assert.Contains("ui.TO_MEDIA_PLAYER = {\"jsonrpc\":\"2.0\",\"result\":\"Main Menu\",\"error\":null,\"id\":9}\\n", _run.Printed);
        }

        [Fact]
        public void PagesAListLongerThanOneRequest()
        {
            _run = new Run("new g 003", "g.EQUIP_ID = 77", "start g", "g.POWERONFB = 1", SatelliteGuideTests.GuideFrames[0]);
            // The guide buffer holds 5000 characters, so the 250 channels go in five parts.
            for (int part = 0; part < 5; part++)
            {
                // Channel numbers are written as two hex digits, and each part ends with a marker
                // frame that is waited on before the next part is sent.
                _run.Do(Enumerable.Range(part * 50 + 1, 50).Select(n => string.Format(@"g.GUIDEINFO$ = \x0201\r{0:X2}\r\rCh {0}\r2\r\rS\rA\r100\r0\x03", n)).ToArray());
                _run.Do(@"g.GUIDEINFO$ = \x020A\rpart " + part + @"\x03");
                _run.WaitFor("g.TUNEDCHANNELNAMEOUT$ = part " + part);
            }
            StartPlayer(77);
            Rpc(1, _menu + ".Select", "[3]");
            // The Channels list reports all 250 channels.
            Assert.Contains("\"result\":250", Rpc(2, _menu + ".ItemCnt"));
            // Row 85 is the first one returned for a request that starts at 85.
            Assert.Contains("[{\"L1\":\"85. Ch 85\"", Rpc(3, _menu + ".GetData", "[85,2]"));
            Rpc(4, _menu + ".GetData", "[161,1]");
            // The last request of 80 rows runs past the 256 rows of the list.
            Assert.Contains("{\"L1\":\"250. Ch 250\"", Rpc(5, _menu + ".GetData", "[241,10]"));
        }

        [Fact]
        public void GlobalUpdateRefreshesAShownRow()
        {
            Start(78);
            Subscribe(1, _menu, "ListChanged", "l");
            Rpc(2, _menu + ".Select", "[3]");
            // An update for the channel on screen arrives while the Channels list is open.
            _run.Do(@"g.GUIDEINFO$ = \x0202\r14\r\rNew Song\rNew Artist\r\x03");
            // Only the row showing that channel is refreshed.
            Assert.Contains("\"params\":{\"item\":1,\"count\":1}", _run.WaitFor("\"method\":\"l\""));
            Assert.Contains("\"L2\":\"New Artist - New Song\"", Rpc(3, _menu + ".GetData", "[1,1]"));
        }

        [Fact]
        public void WrongPinIsRejected()
        {
            _run = new Run("new g 003", "g.EQUIP_ID = 79", "start g", "g.POWERONFB = 1");
            _run.Do(SatelliteGuideTests.GuideFrames);
            _run.WaitFor("g.GUIDERESPONSE2$");
            object engine = _run.Session.Module("g");
            MethodInfo answer = engine.GetType().GetMethod("PROCESSGUIDEREQUEST");
            // The interface answers guide requests by calling the engine's PROCESSGUIDEREQUEST,
            // changing the third field of "5|24" replies from 0 to 4.
            var locked = new SiriusXMHWInterface
            {
                GuideRequestSplus = request => new SimplSharpString(answer.Invoke(engine, new object[] { request }).ToString().Replace("5|24|0|", "5|24|4|")),
            };
            // Registered under id 80, which the player below uses, so the player's requests pass
            // through this interface.
            Assert.Equal(1, locked.Register(80));
            StartPlayer(80);
            _run.Do("ui.PIN_IN_USE = 1234");
            Subscribe(1, _player, "StatusMsgChanged", "s");
            Rpc(2, _menu + ".Select", "[3]");
            Rpc(3, _menu + ".Select", "[1]");
            Assert.Contains("\"text\":\"Enter PIN.\"", _run.WaitFor("\"method\":\"s\""));
            // Answers the prompt with a PIN that differs from PIN_IN_USE.
            Rpc(4, _player + ".StatusMsgResponse", "[1,\"1111\",0,false]");
            Assert.Contains("\"method\":\"s\"", _run.WaitFor("PIN is incorrect."));
            // The rejected PIN leaves the channel untuned.
            Assert.DoesNotContain("g.NEWCHANNEL = 20", _run.Printed);
        }
    }
}
