using System.Collections.Generic;
using Host;

namespace Tests
{
    /// <summary>Drives a host session with commands and collects the lines it prints.</summary>
    static class Run
    {
        public static List<string> Lines(params string[] commands)
        {
            var lines = new List<string>();
            var session = new Session(line => { lock (lines) lines.Add(line); });
            foreach (var c in commands) session.Execute(c);
            return lines;
        }
    }
}
