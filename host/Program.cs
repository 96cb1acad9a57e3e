using System;

namespace Host
{
    /// <summary>The start: reads commands from standard input, one a line (see README).</summary>
    public static class Program
    {
        public static void Main()
        {
            var session = new Session(Console.WriteLine);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try { session.Execute(line); }
                catch (Exception e) { Console.Error.WriteLine("error: {0}: {1}", line, e.Message); }
            }
            // The end of the commands ends the control program, with its transports' threads.
            Environment.Exit(0);
        }
    }
}
