/*
 * Drives the satellite guide engine module "g" with GUIDEINFO$ frames and GUIDEREQUEST$ strings
 * and checks what it prints. Engine builds a powered-on module under one equipment id and feeds it
 * frames; Guide also waits for GUIDERESPONSE2$, which the tests take as the sign that the guide is
 * built. Frames are handled after the command that carries them, so tests wait on a marker frame
 * such as a "done" channel name before reading results. Each test uses its own equipment id,
 * because interfaces look an engine up by that id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Crestron.SatelliteRadioComInterface;
using Crestron.SimplSharp;
using Xunit;

namespace Tests
{
    public class SatelliteGuideTests
    {
        /// <summary>Category 2 "Pop" and channel 20 "Hits 1" playing "Song C" by "Artist D".</summary>
        public static readonly string[] GuideFrames =
        {
            @"g.GUIDEINFO$ = \x0200\r2\rPop\x03",
            @"g.GUIDEINFO$ = \x0201\r14\r\rHits 1\r2\r\rSong A\rArtist B\r100\r0\x03",
            @"g.GUIDEINFO$ = \x0202\r14\r\rSong C\rArtist D\r\x03",
        };

        static Run Engine(int equipId, params string[] frames)
        {
            // The equipment id is set before start and power feedback after it, so frames arrive
            // to a started, powered module.
            var run = new Run("new g 003", "g.EQUIP_ID = " + equipId, "start g", "g.POWERONFB = 1");
            run.Do(frames);
            // Returns without waiting; callers use WaitFor for outputs that come later.
            return run;
        }

        static Run Guide(int equipId)
        {
            var run = Engine(equipId, GuideFrames);
            run.WaitFor("g.GUIDERESPONSE2$ = ");
            return run;
        }

        [Fact]
        public void RegistersItsEquipmentId()
        {
            Assert.Contains("g.ISREGISTEREDWITHDEVICEREGISTRY = 1", Engine(40).Printed);
            // Id 0 never registers the engine.
            Assert.DoesNotContain("g.ISREGISTEREDWITHDEVICEREGISTRY = 1", Engine(0).Printed);
        }

        [Fact]
        public void DecodesNowPlayingFrames()
        {
            // The second command ends mid-frame and the third finishes it, so the signal value
            // appears only once both parts are joined.
            var run = Engine(41, @"g.GUIDEINFO$ = \x020A\rHits 1\x03\x0210\rHits 1\x03", @"g.GUIDEINFO$ = \x0232\r1", @"g.GUIDEINFO$ = F\x03");
            run.WaitFor("g.SATSIGNALSTRENGTHOUT = 31");
            Assert.Contains("g.TUNEDCHANNELNAMEOUT$ = Hits 1", run.Printed);
            Assert.Contains("g.PRESETNAMEOUT$[1] = Hits 1", run.Printed);
        }

        [Fact]
        public void FrameLayoutFollowsConcatenateStrings()
        {
            // The sleep lets the first frame be handled under the old layout before
            // CONCATENATESTRINGS changes it.
            var run = Engine(42, @"g.GUIDEINFO$ = \x010A\rWrong\x03", "sleep 100", "g.CONCATENATESTRINGS = 1", @"g.GUIDEINFO$ = \x01xyz0A\rRight\x03");
            // The first name printed must be "Right", so the frame carrying "Wrong" produced no
            // name.
            Assert.Equal("g.TUNEDCHANNELNAMEOUT$ = Right", run.WaitFor("g.TUNEDCHANNELNAMEOUT$"));
        }

        [Fact]
        public void BuildsTheGuideAndServesRequests()
        {
            var run = Guide(43);
            // Artist and song come from the update frame, replacing "Song A" and "Artist B" from
            // the channel frame.
            Assert.Equal(@"g.GUIDERESPONSE2$ = 0|1|20|Artist D|Song C||0\r", run.WaitFor("g.GUIDERESPONSE2$"));
            // The request for channel 34 follows CURRENTCHANNEL = 20 so its answer reflects that
            // channel; the 41 request makes the engine tune to 20.
            run.Do(@"g.GUIDEREQUEST$ = 5|21|3|1|\r", @"g.GUIDEREQUEST$ = 5|24|2|1|\r", "g.CURRENTCHANNEL = 20", @"g.GUIDEREQUEST$ = 5|34|||\r", @"g.GUIDEREQUEST$ = 5|41|20||\r");
            // Rows past the data come back as 256 with empty text, and each list ends with a
            // closing line.
            Assert.Equal(new[]
            {
                @"g.GUIDERESPONSE$ = 5|21||1|2|Pop||||\r", @"g.GUIDERESPONSE$ = 5|21||2|256|||||\r", @"g.GUIDERESPONSE$ = 5|21||3|256|||||\r", @"g.GUIDERESPONSE$ = 5|52\r",
                @"g.GUIDERESPONSE$ = 5|24|0|1|20|Pop|Hits 1|Artist D|Song C|\r", @"g.GUIDERESPONSE$ = 5|24|0|2|256|||||\r", @"g.GUIDERESPONSE$ = 5|50\r",
                @"g.GUIDERESPONSE$ = 5|34|1|1\r", "g.NEWCHANNEL = 20",
            }, run.Printed.Where(l => l.StartsWith("g.GUIDERESPONSE$") || l.StartsWith("g.NEWCHANNEL")));

            run.Do("g.POWERONFB = 0", @"g.GUIDEREQUEST$ = 5|21|3|1|\r");
            // With power feedback off the last request adds no output, so the count stays at 9.
            Assert.Equal(9, run.Printed.Count(l => l.StartsWith("g.GUIDERESPONSE$") || l.StartsWith("g.NEWCHANNEL")));
        }

        [Fact]
        public void BlockedChannelLeavesTheUserList()
        {
            // The final field of the channel frame is 1 here instead of 0.
            var run = Engine(44, GuideFrames[0], @"g.GUIDEINFO$ = \x0201\r14\r\rHits 1\r2\r\rSong A\rArtist B\r100\r1\x03", @"g.GUIDEINFO$ = \x020A\rdone\x03");
            run.WaitFor("g.TUNEDCHANNELNAMEOUT$ = done");
            run.Do(@"g.GUIDEREQUEST$ = 5|24|1|1|\r");
            // The list request returns only a padding row, so channel 20 is missing from it.
            Assert.Equal(@"g.GUIDERESPONSE$ = 5|24|0|1|256|||||\r", run.WaitFor("g.GUIDERESPONSE$"));
        }

        [Fact]
        public void RemovedOrMovedChannelLeavesItsCategory()
        {
            // One channel later arrives with empty fields and another first joins Jazz and then
            // moves to Rock.
            var run = Engine(48, @"g.GUIDEINFO$ = \x0200\r1\rRock\x03\x0200\rA\rJazz\x03", @"g.GUIDEINFO$ = \x0201\r42\r\rReal Jazz\rA\r\rSo What\rMiles Davis\r100\r0\x03",
                @"g.GUIDEINFO$ = \x0201\r2C\r\rWatercolors\rA\r\rBreezin\rGeorge Benson\r100\r0\x03", @"g.GUIDEINFO$ = \x0201\r42\r\r\r\r\r\r\r1\r0\x03",
                @"g.GUIDEINFO$ = \x0201\r43\r\rJazz Too\rA\r\r\r\r100\r0\x03", @"g.GUIDEINFO$ = \x0201\r43\r\rRock Now\r1\r\r\r\r100\r0\x03", @"g.GUIDEINFO$ = \x020A\rdone\x03");
            run.WaitFor("g.TUNEDCHANNELNAMEOUT$ = done");
            run.Do(@"g.GUIDEREQUEST$ = 5|25|3|1|10\r");
            // Only Watercolors is left in the Jazz list; the removed and the moved channel are
            // gone.
            Assert.Equal(new[]
            {
                @"g.GUIDERESPONSE$ = 5|25|0|1|44|Jazz|Watercolors|George Benson|Breezin|\r", @"g.GUIDERESPONSE$ = 5|25|0|2|256|||||\r",
                @"g.GUIDERESPONSE$ = 5|25|0|3|256|||||\r", @"g.GUIDERESPONSE$ = 5|53\r",
            }, run.Printed.Where(l => l.StartsWith("g.GUIDERESPONSE$")));
        }

        [Fact]
        public void RequestsOutsideTheTablesLeaveTheEngineFree()
        {
            var run = Engine(49);
            // Requests with indexes outside the tables, on an empty guide.
            run.Do(@"g.GUIDEREQUEST$ = 5|44|0||\r", @"g.GUIDEREQUEST$ = 5|44|21||\r", @"g.GUIDEREQUEST$ = 5|25|1|1|40\r", @"g.GUIDEREQUEST$ = 5|35|40||\r", @"g.GUIDEREQUEST$ = 5|32|||\r");
            // Two requests print nothing, the others give padded or empty answers, and the final
            // request still gets an answer, so the engine keeps serving.
            Assert.Equal(new[] { @"g.GUIDERESPONSE$ = 5|25|0|1|256|||||\r", @"g.GUIDERESPONSE$ = 5|53\r", @"g.GUIDERESPONSE$ = 5|35|0|\r", @"g.GUIDERESPONSE$ = 5|32|20\r" },
                run.Printed.Where(l => l.StartsWith("g.GUIDERESPONSE$") || l.StartsWith("g.PRESETFB")));
        }

        [Fact]
        public void SavesAPresetAndMakesTheFocusList()
        {
            var run = Engine(45);
            // Presets 1 and 3 are set before the focus list is made from them.
            run.Do(@"g.GUIDEREQUEST$ = 5|42|3||\r", "g.PRESETMODEFB = 1", "g.PRESETIN[1] = 20", "g.PRESETIN[3] = 32", "g.GENERATEFOCUSLIST = 1");
            // The save sets preset mode; the engine's feedback then pulses PRESETFB[3] and clears
            // the mode.
            Assert.Equal(new[] { "g.PRESETMODEOUT = 1", "g.PRESETFB[3] = 1", "g.PRESETFB[3] = 0", "g.PRESETMODEOUT = 0", @"g.GUIDERESPONSE3$ = 5|10\r" },
                run.Printed.Where(l => l.StartsWith("g.PRESET") || l.StartsWith("g.GUIDERESPONSE3$")));
            Assert.Equal(@"g.FOCUSLIST$ = \x02\xA0\x14 \x03", run.WaitFor("g.FOCUSLIST$"));
        }

        [Fact]
        public void ComInterfaceJoinsPanelModulesToTheEngine()
        {
            var run = Engine(46);
            var answers = new List<string>();
            var listener = new List<string>();
            var ui = new SiriusXMUIInterface { GuideResponseSplus = s => answers.Add(s.ToString()) };
            var presetUi = new SiriusXMUIInterface { GuideResponseSplus = s => listener.Add(s.ToString()) };
            // No engine holds id 47, so Connect returns 0.
            Assert.Equal(0, ui.Connect(47));
            Assert.Equal(1, ui.Connect(46));
            Assert.Equal(1, presetUi.Connect(46));
            // Only presetUi asks for preset updates, which is why answers never sees the one
            // checked at the end.
            presetUi.AddPresetUpdateListener();

            ui.SendGuideRequest("5|32|||\r");
            // The reply is read straight after the call, so the request is answered synchronously.
            Assert.Equal(new[] { "5|32|20\r" }, answers);
            run.Do(GuideFrames);
            run.WaitFor("g.GUIDERESPONSE2$");
            Assert.Contains("0|1|20|Artist D|Song C||0\r", answers);
            // Both interfaces receive the GUIDERESPONSE2$ broadcast.
            Assert.Contains("0|1|20|Artist D|Song C||0\r", listener);
            run.Do(@"g.GUIDEREQUEST$ = 5|42|3||\r", "g.PRESETMODEFB = 1");
            Assert.Equal("60|10|3\r", listener.Last());
            Assert.DoesNotContain("60|10|3\r", answers);
        }
    }
}
