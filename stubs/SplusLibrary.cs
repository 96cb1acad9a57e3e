// Stand-in for the control-system runtime's string and logic functions (not the real runtime):
// 1-based like the module comments say; times are milliseconds.
using System;
using System.Threading;
using Crestron.Logos.SplusObjects;

namespace Crestron.Logos.SplusLibrary
{
    public static class Functions
    {
        public static bool TestForTrue(int x) { return x != 0; }
        public static int BoolToInt(bool b) { return b ? 1 : 0; }

        public static CrestronString Mid(CrestronString s, int start, int length)
        {
            string t = s.ToString();
            if (start < 1) start = 1;
            if (start > t.Length || length <= 0) return "";
            return t.Substring(start - 1, Math.Min(length, t.Length - start + 1));
        }

        /// <summary>The first run of digits, 0 when there is none.</summary>
        public static int Atoi(CrestronString s)
        {
            string t = s.ToString();
            int i = 0, value = 0;
            while (i < t.Length && !char.IsDigit(t[i])) i++;
            while (i < t.Length && char.IsDigit(t[i])) value = value * 10 + (t[i++] - '0');
            return value;
        }

        public static int Find(string what, CrestronString s) { return Find(what, s, 1); }

        /// <summary>1-based position of what in s from start, 0 when absent.</summary>
        public static int Find(string what, CrestronString s, int start)
        {
            string t = s.ToString();
            if (start < 1) start = 1;
            if (start > t.Length) return 0;
            return t.IndexOf(what, start - 1, StringComparison.Ordinal) + 1;
        }

        public static int Length(CrestronString s) { return s.ToString().Length; }
        public static ushort LowWord(uint x) { return (ushort)(x & 0xFFFF); }
        public static int ToInt32(int x) { return x; }
        public static int ToInteger(int x) { return x; }

        public static void Pulse(int ms, DigitalOutput output)
        {
            output.Value = 1;
            Thread.Sleep(ms);
            output.Value = 0;
        }

        public static CrestronString Lower(CrestronString s) { return s.ToString().ToLowerInvariant(); }
        public static string Chr(int code) { return ((char)(code & 0xFF)).ToString(); }

        public static CrestronString Remove(string delimiter, BufferInput buffer) { return buffer.Take(delimiter, false); }

        /// <summary>Returns the text through the delimiter and removes it from s; "" when absent.</summary>
        public static CrestronString Remove(string delimiter, CrestronString s)
        {
            string t = s.ToString();
            int at = t.IndexOf(delimiter, StringComparison.Ordinal);
            if (at < 0) return "";
            string head = t.Substring(0, at + delimiter.Length);
            s.UpdateValue(t.Substring(head.Length));
            return head;
        }

        /// <summary>Waits until the delimiter is in the buffer, then does what Remove does.</summary>
        public static CrestronString Gather(string delimiter, BufferInput buffer) { return buffer.Take(delimiter, true); }

        public static void Delay(int ms) { Thread.Sleep(ms); }
        public static void ProcessLogic() { Thread.Yield(); }
    }
}
