/*
 * Checks the now-playing module "np" through a host session, where each command sets an input and
 * the printed lines show the outputs. Last starts a fresh module, runs the given commands and
 * returns the final printed value of one output. This lets each test read the state left after all
 * of its inputs. The combined NOWPLAYING$ string joins three fields, each after its own escape
 * marker.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class NowPlayingTests
    {
        static string Last(string[] commands, string signal)
        {
            var lines = Run.Lines(new[] { "new np 001", "start np" }.Concat(commands).ToArray());
            // Throws if the signal was never printed, because Last with a predicate needs a match.
            return lines.Last(l => l.StartsWith("np." + signal + " = "));
        }

        [Fact]
        public void LiveTextIsCombinedWithMarkers()
        {
            var lines = Run.Lines("new np 001", "start np", "np.POWERON = 1", "np.LINE1$ = Jazz", "np.LINE2$ = Miles", "np.TRANSPORT$ = P");
            // The first printed line is the combined string before any text arrives: three fields,
            // each a single space.
            Assert.Equal(@"np.NOWPLAYING$ = \x1B! \x1B"" \x1B# ", lines[0]);
            Assert.Equal(new[] { "np.NOWPLAYINGLINE1$ = Jazz", "np.NOWPLAYINGLINE2$ = Miles", "np.NOWPLAYINGTRANSPORT$ = P", @"np.NOWPLAYING$ = \x1B!Jazz\x1B""Miles\x1B#P" },
                lines.Skip(lines.Count - 4));
        }

        [Fact]
        public void OfflineOverPoweringOnOverPowerOn()
        {
            // Offline outranks powering on, which outranks power on; a guide download shows even
            // when power on comes after it.
            Assert.Equal(@"np.NOWPLAYING$ = \x1B!Device not found\x1B""on network\x1B# ", Last(new[] { "np.POWERON = 1", "np.POWERINGON = 1", "np.OFFLINE = 1" }, "NOWPLAYING$"));
            Assert.Equal(@"np.NOWPLAYING$ = \x1B!Powering Up...\x1B"" \x1B# ", Last(new[] { "np.POWERON = 1", "np.POWERINGON = 1" }, "NOWPLAYING$"));
            Assert.Equal(@"np.NOWPLAYING$ = \x1B!Downloading\x1B""Channel Lineup...\x1B# ", Last(new[] { "np.DOWNLOADINGGUIDE = 1", "np.POWERON = 1" }, "NOWPLAYING$"));
            Assert.Equal(@"np.NOWPLAYING$ = \x1B!Powered Off\x1B"" \x1B# ", Last(new[] { "np.POWERON = 1", "np.POWERON = 0" }, "NOWPLAYING$"));
        }

        [Fact]
        public void EmptyLineShowsAsSpaceAndTransportKeepsOneCharacter()
        {
            // An empty line prints as one space, which is why the expected line ends in two
            // spaces.
            Assert.Equal("np.NOWPLAYINGLINE1$ =  ", Last(new[] { "np.POWERON = 1", "np.LINE1$ = A", "np.LINE1$ =" }, "NOWPLAYINGLINE1$"));
            // "PLAY" reaches the combined string only as its first character.
            Assert.Equal(@"np.NOWPLAYING$ = \x1B! \x1B"" \x1B#P", Last(new[] { "np.POWERON = 1", "np.TRANSPORT$ = PLAY" }, "NOWPLAYING$"));
        }
    }
}
