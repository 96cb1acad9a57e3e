// Stand-in for the control-system runtime that hosts the modules (not the real runtime): just the
// members that the modules call, with inputs, outputs, strings and waits held in memory.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Crestron.Logos.SplusObjects
{
    /// <summary>
    /// Imitates the module host in memory. The host calls Set on an input, which stores the value
    /// and runs that input's HandlerList. An output's setter or UpdateValue reports the output
    /// object through its owner's OutputChanged. DigitalInput.Set and the digital and analog output
    /// setters act only on a changed value, and digital values are forced to 0 or 1; StringOutput
    /// reports every update. An async handler runs on a background thread and is skipped while its
    /// previous run is still busy. BufferInput appends incoming text up to its capacity. Take, used
    /// by Gather, blocks on the input's lock until Set brings the delimiter. Waits are one-shot
    /// timers kept by name: creating one with a name already in use replaces that entry, and
    /// RetimeWait changes the timer of whatever entry holds the name.
    /// </summary>
    public enum CrestronStringEncoding { eEncodingASCII, eEncodingANSI }

    public class SplusExecutionContext
    {
        public int SourceCodeLine { get; set; }
    }

    public class SignalEventArgs : EventArgs
    {
    }

    public class Wait
    {
        internal readonly string Name;
        internal readonly SplusObject Owner;
        internal Timer Timer;

        internal Wait(string name, SplusObject owner) { Name = name; Owner = owner; }

        public void RemoveFromList()
        {
            lock (Owner.Waits)
                if (Owner.Waits.TryGetValue(Name, out Wait w) && w == this)
                    Owner.Waits.Remove(Name);
        }
    }

    /// <summary>Runs a module's change handler; an async one runs on its own thread, once at a time.</summary>
    public class InputChangeHandlerWrapper
    {
        readonly Func<object, object> _handler;
        readonly bool _async;
        int _running;

        public InputChangeHandlerWrapper(Func<object, object> handler, bool async)
        {
            _handler = handler;
            _async = async;
        }

        internal void Invoke(SignalEventArgs args)
        {
            if (!_async)
            {
                _handler(args);
                return;
            }
            if (Interlocked.CompareExchange(ref _running, 1, 0) != 0)
                return;
            new Thread(() => { try { _handler(args); } finally { _running = 0; } }) { IsBackground = true }.Start();
        }
    }

    public class HandlerList
    {
        readonly List<InputChangeHandlerWrapper> _list = new List<InputChangeHandlerWrapper>();
        public void Add(InputChangeHandlerWrapper wrapper) { _list.Add(wrapper); }
        internal void Run()
        {
            foreach (var h in _list.ToArray())
                h.Invoke(new SignalEventArgs());
        }
    }

    public abstract class SplusObject
    {
        public delegate void WaitFunction(object stateInfo);

        protected Dictionary<uint, DigitalInput> m_DigitalInputList = new Dictionary<uint, DigitalInput>();
        protected Dictionary<uint, DigitalOutput> m_DigitalOutputList = new Dictionary<uint, DigitalOutput>();
        protected Dictionary<uint, AnalogInput> m_AnalogInputList = new Dictionary<uint, AnalogInput>();
        protected Dictionary<uint, AnalogOutput> m_AnalogOutputList = new Dictionary<uint, AnalogOutput>();
        protected Dictionary<uint, StringInput> m_StringInputList = new Dictionary<uint, StringInput>();
        protected Dictionary<uint, StringOutput> m_StringOutputList = new Dictionary<uint, StringOutput>();
        internal readonly Dictionary<string, Wait> Waits = new Dictionary<string, Wait>();

        /// <summary>Told of every output change (the output object); the host prints it.</summary>
        public Action<object> OutputChanged;

        public string InstanceName { get; }
        public SplusStructureBase NVRAM { get; set; }

        protected SplusObject(string instanceName, string referenceId, CrestronStringEncoding encoding)
        {
            InstanceName = instanceName;
        }

        public virtual object FunctionMain(object obj) { return obj; }
        public virtual void LogosSplusInitialize() { }
        public virtual void LogosSimplSharpInitialize() { }

        internal void Notify(object output) { OutputChanged?.Invoke(output); }

        protected SplusExecutionContext SplusThreadStartCode(SignalEventArgs args) { return new SplusExecutionContext(); }
        protected SplusExecutionContext SplusThreadStartCode(Wait wait) { return new SplusExecutionContext(); }
        protected SplusExecutionContext SplusSimplSharpDelegateThreadStartCode() { return new SplusExecutionContext(); }
        protected SplusExecutionContext SplusFunctionMainStartCode() { return new SplusExecutionContext(); }

        protected void ObjectCatchHandler(Exception e) { Console.Error.WriteLine("{0}: {1}", InstanceName, e); }
        protected void ObjectFinallyHandler() { }
        protected void ObjectFinallyHandler(object args) { }

        protected void MakeString(StringOutput output, string format, params object[] args) { output.UpdateValue(string.Format(format, args)); }
        protected void MakeString(CrestronString target, string format, params object[] args) { target.UpdateValue(string.Format(format, args)); }

        protected void CreateWait(string name, int ms, WaitFunction fn)
        {
            var wait = new Wait(name, this);
            lock (Waits)
                Waits[name] = wait;
            wait.Timer = new Timer(_ => fn(wait), null, ms, Timeout.Infinite);
        }

        protected void RetimeWait(int ms, string name)
        {
            lock (Waits)
                if (Waits.TryGetValue(name, out Wait wait))
                    wait.Timer.Change(ms, Timeout.Infinite);
        }

        protected void GenerateUserNotice(string format, params object[] args) { Console.Error.WriteLine("Notice: " + string.Format(format, args)); }
        protected void GenerateUserError(string format, params object[] args) { Console.Error.WriteLine("Error: " + string.Format(format, args)); }

        protected int Byte(CrestronString text, int position)
        {
            string s = text.ToString();
            return position >= 1 && position <= s.Length ? s[position - 1] : 0;
        }

        protected int WaitForInitializationComplete() { return 0; }
    }

    public class CrestronString
    {
        string _text = "";
        readonly int _capacity;

        public CrestronString(CrestronStringEncoding encoding, int capacity, SplusObject owner) { _capacity = capacity; }
        internal CrestronString(string text) { _text = text ?? ""; _capacity = int.MaxValue; }

        internal string Text
        {
            get { return _text; }
            set { _text = value.Length > _capacity ? value.Substring(0, _capacity) : value; }
        }

        public void UpdateValue(CrestronString value) { Text = value.Text; }
        public Crestron.SimplSharp.SimplSharpString ToSimplSharpString() { return new Crestron.SimplSharp.SimplSharpString(_text); }
        public override string ToString() { return _text; }

        public static implicit operator CrestronString(string s) { return new CrestronString(s); }
        public static CrestronString operator +(CrestronString a, CrestronString b) { return new CrestronString(a.Text + b.Text); }
        public static bool operator ==(CrestronString a, string b) { return (a?.Text) == b; }
        public static bool operator !=(CrestronString a, string b) { return !(a == b); }
    }

    public class DigitalInput
    {
        ushort _value;
        public readonly HandlerList OnDigitalChange = new HandlerList();
        public readonly HandlerList OnDigitalPush = new HandlerList();
        public readonly HandlerList OnDigitalRelease = new HandlerList();

        public DigitalInput(uint number, SplusObject owner) { }
        public ushort Value { get { return _value; } }

        /// <summary>Set by the host: runs the change handlers, then push or release.</summary>
        public void Set(ushort value)
        {
            value = (ushort)(value != 0 ? 1 : 0);
            if (value == _value) return;
            _value = value;
            OnDigitalChange.Run();
            (value == 1 ? OnDigitalPush : OnDigitalRelease).Run();
        }
    }

    public class DigitalOutput
    {
        readonly SplusObject _owner;
        ushort _value;
        public DigitalOutput(uint number, SplusObject owner) { _owner = owner; }

        public ushort Value
        {
            get { return _value; }
            set
            {
                value = (ushort)(value != 0 ? 1 : 0);
                if (value == _value) return;
                _value = value;
                _owner.Notify(this);
            }
        }

        public override string ToString() { return _value.ToString(); }
    }

    public class AnalogInput
    {
        ushort _value;
        public readonly HandlerList OnAnalogChange = new HandlerList();

        public AnalogInput(uint number, SplusObject owner) { }
        public AnalogInput(uint number, uint arrayBase, SplusObject owner) { }
        public ushort UshortValue { get { return _value; } }
        public int IntValue { get { return (short)_value; } }

        public void Set(ushort value)
        {
            _value = value;
            OnAnalogChange.Run();
        }
    }

    public class AnalogOutput
    {
        readonly SplusObject _owner;
        ushort _value;
        public AnalogOutput(uint number, SplusObject owner) { _owner = owner; }

        public ushort Value
        {
            get { return _value; }
            set
            {
                if (value == _value) return;
                _value = value;
                _owner.Notify(this);
            }
        }

        public override string ToString() { return _value.ToString(); }
    }

    public class StringInput
    {
        protected readonly object Sync = new object();
        protected string _text = "";
        protected readonly int Capacity;
        public readonly HandlerList OnSerialChange = new HandlerList();

        public StringInput(uint number, int capacity, SplusObject owner) { Capacity = capacity; }
        public StringInput(uint number, uint arrayBase, int capacity, SplusObject owner) : this(number, capacity, owner) { }

        /// <summary>Set by the host: keeps the text (cut at capacity) and runs the change handlers.</summary>
        public void Set(string text)
        {
            lock (Sync)
            {
                Store(text);
                Monitor.PulseAll(Sync);
            }
            OnSerialChange.Run();
        }

        protected virtual void Store(string text) { _text = text.Length > Capacity ? text.Substring(0, Capacity) : text; }

        public override string ToString() { lock (Sync) return _text; }

        public static implicit operator CrestronString(StringInput input) { return new CrestronString(input.ToString()); }
        public static bool operator ==(StringInput a, string b) { return a.ToString() == b; }
        public static bool operator !=(StringInput a, string b) { return !(a == b); }
    }

    /// <summary>Appends what comes in (up to its capacity); Functions.Remove and Gather take text out.</summary>
    public class BufferInput : StringInput
    {
        public BufferInput(uint number, int capacity, SplusObject owner) : base(number, capacity, owner) { }

        protected override void Store(string text)
        {
            _text += text.Length > Capacity - _text.Length ? text.Substring(0, Math.Max(0, Capacity - _text.Length)) : text;
        }

        /// <summary>Removes and returns the text through the delimiter, "" when absent; waits for it if asked.</summary>
        internal string Take(string delimiter, bool wait)
        {
            lock (Sync)
            {
                int at;
                while ((at = _text.IndexOf(delimiter, StringComparison.Ordinal)) < 0)
                {
                    if (!wait) return "";
                    Monitor.Wait(Sync);
                }
                string head = _text.Substring(0, at + delimiter.Length);
                _text = _text.Substring(head.Length);
                return head;
            }
        }
    }

    public class StringOutput
    {
        readonly SplusObject _owner;
        string _text = "";
        public StringOutput(uint number, SplusObject owner) { _owner = owner; }

        public void UpdateValue(CrestronString value)
        {
            _text = value.ToString();
            _owner.Notify(this);
        }

        public override string ToString() { return _text; }
    }

    /// <summary>An array of signals used 1-based: index 0 stays empty.</summary>
    public class InOutArray<T>
    {
        readonly T[] _items;
        public InOutArray(int size, SplusObject owner) { _items = new T[size + 1]; }
        public T this[uint i] { get { return _items[i]; } set { _items[i] = value; } }
        public T this[int i] { get { return _items[i]; } }
        public int Count { get { return _items.Length - 1; } }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field)]
    public class SplusStructAttribute : Attribute
    {
        public SplusStructAttribute(int index, bool a, bool b) { }
    }

    public class SplusStructureBase
    {
        public SplusObject Owner { get; }
        public SplusStructureBase(SplusObject owner) { Owner = owner; }
        public SplusStructureBase(SplusObject owner, bool isLocal) { Owner = owner; }
        public void PopulateCustomAttributeList(bool b) { }
    }

    public class SocketInfo
    {
        public SocketInfo(int index, SplusObject owner) { }

        public string ResolveHostName(string name)
        {
            foreach (var a in System.Net.Dns.GetHostAddresses(name))
                return a.ToString();
            return "";
        }
    }
}
