using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Host;

namespace Tests
{
    /// <summary>Drives a host session with commands and collects the lines it prints.</summary>
    class Run
    {
        /// <summary>The one CIP port of adapter 0 in this process (the first module to start opens it).</summary>
        public const int CipPort = 41810;

        public readonly Session Session;
        readonly List<string> _lines = new List<string>();

        public Run(params string[] commands)
        {
            Session = new Session(line => { lock (_lines) _lines.Add(line); });
            Do(commands);
        }

        public static List<string> Lines(params string[] commands) { return new Run(commands).Printed; }

        public List<string> Printed { get { lock (_lines) return _lines.ToList(); } }

        public void Do(params string[] commands)
        {
            foreach (var c in commands) Session.Execute(c);
        }

        /// <summary>The first printed line that contains text, waiting for it up to five seconds.</summary>
        public string WaitFor(string text)
        {
            for (int i = 0; i < 100; i++)
            {
                string line = Printed.FirstOrDefault(l => l.Contains(text));
                if (line != null) return line;
                Thread.Sleep(50);
            }
            throw new TimeoutException("no line with " + text + " in:\n" + string.Join("\n", Printed));
        }

        /// <summary>Sends one request from the panel and waits for its reply.</summary>
        public string Rpc(int id, string method, string parameters = "[]")
        {
            Do("rpc {\"jsonrpc\":\"2.0\",\"id\":" + id + ",\"method\":\"" + method + "\",\"params\":" + parameters + "}");
            return WaitFor("\"id\":" + id + "}");
        }

        /// <summary>The CRPC name of the object a module keeps in one of its fields.</summary>
        public string ObjectName(string module, string field)
        {
            object o = Session.Module(module).GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Session.Module(module));
            return (string)o.GetType().GetField("Name").GetValue(o);
        }
    }
}
