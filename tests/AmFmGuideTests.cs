/*
 * Feeds text commands to a guide module instance named g through Run.Lines and compares the lines
 * it prints. Every test starts with two AM presets stored, 1070 in slot 3 and 880 in slot 5, and
 * then sends pipe-separated GUIDEREQUEST strings.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class AmFmGuideTests
    {
        static readonly string[] Start = { "new g 002", "start g", "g.AMPRESETIN[3] = 1070", "g.AMPRESETIN[5] = 880" };

        static string[] With(params string[] commands) { return Start.Concat(commands).ToArray(); }

        [Fact]
        public void PagesAmPresetsWithEmptyOnesLabelled()
        {
            // Request 7|11|3|3 asks for three presets starting at slot 3. Slots 3, 4 and 5 come
            // back numbered 1 to 3 within the page, and the unset slot 4 gets frequency 0 and the
            // label Preset 4.
            Assert.Equal(new[] { @"g.GUIDERESPONSE$ = 7|11|1|1070|||||\r", @"g.GUIDERESPONSE$ = 7|11|2|0||Preset 4|||\r", @"g.GUIDERESPONSE$ = 7|11|3|880|||||\r" },
                Run.Lines(With(@"g.GUIDEREQUEST$ = 7|11|3|3\r")));
        }

        [Fact]
        public void PagePastTheBandIsPaddedWith256()
        {
            // With FM active only ten presets exist. A page of five starting at slot 8 therefore
            // gives slots 8 to 10 and then two entries of 256; a start of 0 also gives 256.
            var lines = Run.Lines(With("g.AFCAMFMACTIVE = 1", @"g.GUIDEREQUEST$ = 7|11|5|8\r"));
            Assert.Equal(new[] { @"g.GUIDERESPONSE$ = 7|11|3|0||Preset 10|||\r", @"g.GUIDERESPONSE$ = 7|11|4|256|||||\r", @"g.GUIDERESPONSE$ = 7|11|5|256|||||\r" }, lines.Skip(2));
            Assert.Equal(new[] { @"g.GUIDERESPONSE$ = 7|11|1|256|||||\r", @"g.GUIDERESPONSE$ = 7|21|20||\r" }, Run.Lines(With(@"g.GUIDEREQUEST$ = 7|11|1|0\r", @"g.GUIDEREQUEST$ = 7|21|0|0\r")));
        }

        [Fact]
        public void PresetCountFollowsTheMode()
        {
            Assert.Equal(new[] { @"g.GUIDERESPONSE$ = 7|21|20||\r" }, Run.Lines(With(@"g.GUIDEREQUEST$ = 7|21|0|0\r")));
            Assert.Equal(new[] { @"g.GUIDERESPONSE$ = 7|21|10||\r" }, Run.Lines(With("g.AFCAMFMACTIVE = 1", @"g.GUIDEREQUEST$ = 7|21|0|0\r")));
        }

        [Fact]
        public void TunesFm()
        {
            Assert.Equal(new[] { "g.NEWFMCHANNEL = 1015" }, Run.Lines(With(@"g.GUIDEREQUEST$ = 7|32|1015|\r")));
        }

        [Fact]
        public void SaveHandshakeConfirmsOnModeFeedback()
        {
            // Expected order: the mode output is raised, the feedback for saved slot 5 is pulsed,
            // the mode output is dropped, and then the 9|1 confirmation is sent.
            Assert.Equal(new[] { "g.AMPRESETMODEOUT = 1", "g.AMPRESETFB[5] = 1", "g.AMPRESETFB[5] = 0", "g.AMPRESETMODEOUT = 0", @"g.GUIDERESPONSE$ = 9|1|||\r" },
                Run.Lines(With(@"g.GUIDEREQUEST$ = 9|33|5|\r", "g.AMPRESETMODEFB = 2", "g.AMPRESETMODEFB = 1")));
        }

        [Fact]
        public void RequestInTwoPiecesIsAnsweredOnItsReturn()
        {
            // The first piece lacks the closing \r text, so nothing answers until the second piece
            // completes the request.
            Assert.Equal(new[] { @"g.GUIDERESPONSE$ = 7|22|20||\r" }, Run.Lines(With("g.GUIDEREQUEST$ = 7|2", @"g.GUIDEREQUEST$ = 2|0|0\r")));
        }
    }
}
