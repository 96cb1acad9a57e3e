/*
 * Runs a command script against compiled S+ module classes: "new NAME PART" creates a module,
 * "start", "sleep", "panel PORT" and "rpc JSON" act on it or on the panel connection, and
 * "NAME.SIGNAL = VALUE" sets an input. Create uses reflection over each module's fields to name
 * every output, so an output change can be printed by name. Input and output text goes through
 * Unescape and Escape. Print takes a lock because output changes and panel data can be printed
 * from other threads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using Crestron.CRPC.CIPDirectTransport;
using Crestron.Logos.SplusObjects;

namespace Host
{
    /// <summary>
    /// Stands in for the control program and a touch panel: creates modules, sets their inputs,
    /// prints every output change as NAME.SIGNAL = VALUE.
    /// </summary>
    public class Session
    {
        /// <summary>
        /// Maps the part codes used by "new" to module classes; an unknown code throws
        /// KeyNotFoundException.
        /// </summary>
        static readonly Dictionary<string, Type> Parts = new Dictionary<string, Type>
        {
            { "001", typeof(CrestronModule_ADAGIO_XM_SIRIUS_NOW_PLAYING_COMBINER_V2_0.CrestronModuleClass_ADAGIO_XM_SIRIUS_NOW_PLAYING_COMBINER_V2_0) },
            { "002", typeof(CrestronModule_AMFM_GUIDE_ENGINE_V1_0_0.CrestronModuleClass_AMFM_GUIDE_ENGINE_V1_0_0) },
            { "003", typeof(CrestronModule_C2N_TXM_GUIDE_ENGINE_V4_0.CrestronModuleClass_C2N_TXM_GUIDE_ENGINE_V4_0) },
            { "005", typeof(CrestronModule_AMFM_CORE3_MEDIA_PLAYER_ENGINE_V2_2_0.CrestronModuleClass_AMFM_CORE3_MEDIA_PLAYER_ENGINE_V2_2_0) },
            { "010", typeof(CrestronModule_SIRIUS_XM_CORE_3_INTERFACE_V2_0.CrestronModuleClass_SIRIUS_XM_CORE_3_INTERFACE_V2_0) },
        };

        readonly Action<string> _print;
        readonly object _printSync = new object();
        readonly Dictionary<string, SplusObject> _modules = new Dictionary<string, SplusObject>();
        CIPClientTransport _panel;

        public Session(Action<string> print) { _print = print; }

        public void Print(string line)
        {
            lock (_printSync) _print(line);
        }

        public void Execute(string line)
        {
            // Blank lines and lines starting with "#" are skipped.
            line = line.TrimStart().TrimEnd('\r', '\n');
            if (line.Trim().Length == 0 || line.StartsWith("#")) return;
            // At most three words, so "new r1 010" gives name and part, and anything after the
            // second space stays in words[2].
            string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            switch (words[0])
            {
                case "new": Create(words[1], words[2]); return;
                case "start": _modules[words[1]].FunctionMain(null); return;
                case "sleep": Thread.Sleep(int.Parse(words[1])); return;
                case "panel": Connect(int.Parse(words[1])); return;
                // "rpc " is four characters; the rest of the line goes to the panel as typed,
                // spaces included.
                case "rpc": Send(line.Substring(4)); return;
            }
            // Example: "r1.Volume = 20" gives dot 2 and eq 9, so module "r1", signal "Volume" and
            // value "20". A first dot after " =" means the dot is only in the value, and the line
            // is rejected.
            int eq = line.IndexOf(" =", StringComparison.Ordinal);
            int dot = line.IndexOf('.');
            if (eq < 0 || dot < 0 || dot > eq) throw new ArgumentException("unknown command: " + line);
            string value = line.Substring(eq + 2);
            // Only one space after "=" is dropped, so "x.Text =  a" sets " a".
            SetInput(_modules[line.Substring(0, dot)], line.Substring(dot + 1, eq - dot - 1), Unescape(value.StartsWith(" ") ? value.Substring(1) : value));
        }

        public SplusObject Module(string name) { return _modules[name]; }

        /// <summary>
        /// Connects a panel to this machine's port with the project's own CIP client, trying again
        /// while the port is not listening yet.
        /// </summary>
        void Connect(int port)
        {
            // Up to 50 attempts, each waiting at most 5 seconds for a connect or close, then
            // pausing 100 ms before the next.
            for (int attempt = 0; attempt < 50; attempt++)
            {
                var panel = new CIPClientTransport();
                var answered = new ManualResetEventSlim();
                panel.Initialize(IPAddress.Loopback, port);
                panel.ConnectedEvent += client => answered.Set();
                panel.ClosedEvent += client => answered.Set();
                panel.Start();
                // The wait's own result is ignored; IsConnected alone decides whether the attempt
                // worked.
                answered.Wait(5000);
                if (panel.IsConnected)
                {
                    _panel = panel;
                    // These handlers are added only to the panel that connected, so failed
                    // attempts print nothing.
                    panel.ReceivedEvent += (client, data) => Print("panel: " + Encoding.UTF8.GetString(data));
                    panel.ClosedEvent += client => Print("panel: closed");
                    return;
                }
                Thread.Sleep(100);
            }
            throw new InvalidOperationException("no panel connection to port " + port);
        }

        void Send(string json)
        {
            _panel.Send(Encoding.UTF8.GetBytes(json));
        }

        void Create(string name, string part)
        {
            // The module is built through its (name, name, encoding) constructor, and its fields
            // are read only after LogosSplusInitialize.
            var module = (SplusObject)Activator.CreateInstance(Parts[part], name, name, CrestronStringEncoding.eEncodingASCII);
            module.LogosSplusInitialize();
            // Reference equality keys each signal object by identity, so two distinct outputs
            // can't be mistaken for one.
            var names = new Dictionary<object, string>(ReferenceEqualityComparer.Instance);
            foreach (var f in Fields(module))
            {
                object value = f.GetValue(module);
                // InOutArray items are indexed from 1 to Count and printed as "Field[i]".
                if (value is DigitalOutput || value is AnalogOutput || value is StringOutput)
                    names[value] = SignalName(f.Name);
                else if (value != null && IsArrayOf(value, typeof(DigitalOutput), typeof(AnalogOutput), typeof(StringOutput)))
                    for (int i = 1; i <= ArrayCount(value); i++)
                        names[ArrayItem(value, i)] = SignalName(f.Name) + "[" + i + "]";
            }
            // The handler and the module table are set before LogosSimplSharpInitialize, so
            // changes raised during that call print, and "start" finds the module.
            module.OutputChanged = output => Print(name + "." + names[output] + " = " + Escape(output.ToString()));
            _modules[name] = module;
            module.LogosSimplSharpInitialize();
        }

        static void SetInput(SplusObject module, string signal, string value)
        {
            int index = 0;
            int bracket = signal.IndexOf('[');
            if (bracket >= 0)
            {
                // Example: "Level[3]" gives index 3 and signal "Level"; the length drops the
                // closing bracket.
                index = int.Parse(signal.Substring(bracket + 1, signal.Length - bracket - 2));
                signal = signal.Substring(0, bracket);
            }
            // A "$" in a signal name is "__DOLLAR__" in the field name; SignalName maps it back
            // for printing.
            string fieldName = signal.Replace("$", "__DOLLAR__");
            FieldInfo field = null;
            // Walks from the most derived type upward, so if two levels share a field name, the
            // base-most one is kept.
            foreach (var f in Fields(module))
                if (f.Name == fieldName) field = f;
            if (field == null) throw new ArgumentException("no signal " + signal);
            object input = field.GetValue(module);
            if (bracket >= 0) input = ArrayItem(input, index);
            switch (input)
            {
                case DigitalInput d: d.Set(ushort.Parse(value)); break;
                // Parsed as int and then cast, so "65536" sets 0 and "-1" sets 65535.
                case AnalogInput a: a.Set((ushort)int.Parse(value, CultureInfo.InvariantCulture)); break;
                case StringInput s: s.Set(value); break;
                default: throw new ArgumentException(signal + " is not an input");
            }
        }

        static IEnumerable<FieldInfo> Fields(SplusObject module)
        {
            // Stops before SplusObject; DeclaredOnly keeps each level's fields from being listed
            // again by the level below.
            for (Type t = module.GetType(); t != typeof(SplusObject); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        static bool IsArrayOf(object value, params Type[] types)
        {
            Type t = value.GetType();
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(InOutArray<>) && Array.IndexOf(types, t.GetGenericArguments()[0]) >= 0;
        }

        static int ArrayCount(object array) { return (int)array.GetType().GetProperty("Count").GetValue(array); }

        static object ArrayItem(object array, int i)
        {
            // The indexer takes the 1-based index used in signal names.
            return array.GetType().GetProperty("Item", new[] { typeof(int) }).GetValue(array, new object[] { i });
        }

        static string SignalName(string field) { return field.Replace("__DOLLAR__", "$"); }

        /// <summary>Reads \r, \n, \xHH and \\ in typed text.</summary>
        public static string Unescape(string text)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                // A backslash at the end of the text is kept as it is.
                if (text[i] != '\\' || i + 1 >= text.Length) { sb.Append(text[i]); continue; }
                char c = text[++i];
                if (c == 'r') sb.Append('\r');
                else if (c == 'n') sb.Append('\n');
                else if (c == 'x') { sb.Append((char)Convert.ToInt32(text.Substring(i + 1, 2), 16)); i += 2; }
                else sb.Append(c);
            }
            return sb.ToString();
        }

        public static string Escape(string text)
        {
            var sb = new StringBuilder();
            foreach (char c in text)
            {
                if (c == '\\') sb.Append("\\\\");
                else if (c == '\r') sb.Append("\\r");
                else if (c == '\n') sb.Append("\\n");
                else if (c < 0x20 || c >= 0x7F) sb.AppendFormat("\\x{0:X2}", (int)c);
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
