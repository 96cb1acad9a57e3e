// Stand-in for the control-system runtime's library (not the real runtime): locks, events, timers,
// logging to standard error, and the in-memory network settings of this machine.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Crestron.SimplSharp
{
    /// <summary>
    /// Imitates the runtime's helpers on plain .NET: CCriticalSection, CEvent and CMutex wrap
    /// Monitor, an auto-reset event and a Mutex, and CTimer is a one-shot Timer that Reset re-arms
    /// and Stop disarms. Adapter addresses come from a fixed array indexed by adapter number. Port
    /// forwards sit in one locked list: ListPortForward appends them to the caller's list, and
    /// RemovePortForwarding drops every entry that matches all four values.
    /// StringCollection.AllElements returns a new array of ArraySize entries.
    /// </summary>
    public delegate void simplsharpstringcallback(string data);

    public class SimplSharpString
    {
        readonly string _text;
        public SimplSharpString(string text) { _text = text ?? ""; }
        public static implicit operator SimplSharpString(string s) { return new SimplSharpString(s); }
        public override string ToString() { return _text; }
    }

    public class CCriticalSection
    {
        readonly object _sync = new object();
        public void Enter() { Monitor.Enter(_sync); }
        public void Leave() { Monitor.Exit(_sync); }
    }

    public class CEvent
    {
        readonly AutoResetEvent _event = new AutoResetEvent(false);
        public void Close() { _event.Close(); }
        public bool Reset() { return _event.Reset(); }
        public bool Set() { return _event.Set(); }
        public bool Wait(int timeOutInMs) { return _event.WaitOne(timeOutInMs); }
    }

    public class CMutex
    {
        readonly Mutex _mutex = new Mutex();
        public void Close() { _mutex.Close(); }
        public void ReleaseMutex() { _mutex.ReleaseMutex(); }
        public bool WaitForMutex() { return _mutex.WaitOne(); }
    }

    public class CTimer
    {
        readonly Timer _timer;
        public CTimer(Action<object> callback, object state, long dueTimeMs)
        {
            _timer = new Timer(s => callback(s), state, dueTimeMs, Timeout.Infinite);
        }
        public void Reset(long dueTimeMs) { _timer.Change(dueTimeMs, Timeout.Infinite); }
        public void Stop() { _timer.Change(Timeout.Infinite, Timeout.Infinite); }
    }

    public static class ErrorLog
    {
        public static void Notice(string format, params object[] args) { Console.Error.WriteLine("Notice: " + string.Format(format, args)); }
        public static void Error(string format, params object[] args) { Console.Error.WriteLine("Error: " + string.Format(format, args)); }
    }

    public static class CrestronConsole
    {
        public static void PrintLine(string format, params object[] args) { Console.Error.WriteLine(format, args); }
    }

    public static class InitialParametersClass
    {
        public static int NumberOfExternalEthernetInterfaces = 0;
        public static Func<string, string> ResolveHostName;
    }

    /// <summary>This machine's network settings: adapter 0 is 127.0.0.1; port forwards kept in a list.</summary>
    public static class CrestronEthernetHelper
    {
        public enum ETHERNET_PARAMETER_TO_GET { GET_CURRENT_IP_ADDRESS }

        public class PortForward
        {
            public ushort ExternalPort, InternalPort;
            public string IPAddress, IPProtocol;
        }

        /// <summary>Current address of each adapter ("" for none).</summary>
        public static readonly string[] Addresses = { "127.0.0.1", "" };
        static readonly List<PortForward> _forwards = new List<PortForward>();

        public static string GetEthernetParameter(ETHERNET_PARAMETER_TO_GET param, short adapter) { return Addresses[adapter]; }

        public static void ListPortForward(ref List<PortForward> list)
        {
            lock (_forwards) list.AddRange(_forwards);
        }

        public static void AddPortForwarding(ushort external, ushort internalPort, string address, string protocol)
        {
            lock (_forwards) _forwards.Add(new PortForward { ExternalPort = external, InternalPort = internalPort, IPAddress = address, IPProtocol = protocol });
        }

        public static void RemovePortForwarding(ushort external, ushort internalPort, string address, string protocol)
        {
            lock (_forwards) _forwards.RemoveAll(f => f.ExternalPort == external && f.InternalPort == internalPort && f.IPAddress == address && f.IPProtocol == protocol);
        }
    }
}

// The namespaces below are only imported; a type keeps each one in the assembly.
namespace Crestron.SimplSharp.CrestronSockets { class Namespace { } }
namespace Crestron.SimplSharp.CrestronIO { class Namespace { } }
namespace Crestron.SimplSharpPro { class Namespace { } }
namespace Crestron.SimplSharpPro.CrestronThread { class Namespace { } }
namespace Crestron.SimplSharpPro.Diagnostics { class Namespace { } }
namespace Crestron.SimplSharpPro.DeviceSupport { class Namespace { } }
namespace Crestron.SimplSharpPro.GeneralIO { class Namespace { } }
namespace Crestron.SimplSharpPro.Ethernet { class Namespace { } }
namespace Crestron.SimplSharpPro.Net { class Namespace { } }

namespace Crestron.AppHelperClassesv2_0
{
    public class StringCollection
    {
        string[] _items;
        public StringCollection(int size) { _items = new string[size]; ArraySize = size; }
        public int ArraySize { get; set; }
        public string this[int i] { get { return _items[i]; } set { _items[i] = value; } }
        public string[] AllElements
        {
            get
            {
                var all = new string[ArraySize];
                Array.Copy(_items, all, Math.Min(ArraySize, _items.Length));
                return all;
            }
        }
    }
}
