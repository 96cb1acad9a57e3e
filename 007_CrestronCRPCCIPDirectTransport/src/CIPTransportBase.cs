/*
 * Holds the TCP stream, connection state and events shared by CIP client transports; a subclass
 * supplies ClientHandler, which Start runs on a dedicated thread. Send splits outgoing byte arrays
 * into CIPData packets under a serialization lock that SerializePacket also takes, so writes from
 * different threads do not interleave. Incoming CIPData fragments are buffered until one with bit
 * 0 of its flags set arrives; they are then joined and raised through ReceivedEvent. It also keeps
 * a list of names that matches case-insensitively, and an empty list matches every name.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Diagnostics;
using Crestron.CRPC.Common;

namespace Crestron.CRPC.CIPDirectTransport
{
  public abstract class CIPTransportBase : IClientTransportLayer, IConnectionInfo
  {
    // private members
    private bool _isConnected = false;
    private object _syncIsConnected = new object();
    private readonly object _syncSerialization = new object();

    // Default TCP client
    protected TcpClient _tcpConnection;
    protected readonly Dictionary<string, string> _connectionParameters = new Dictionary<string, string>();

    // Default thread
    protected readonly Thread _clientThread;

    // TCP data transmission stream
    protected NetworkStream _clientStream;

    /// <summary>
    /// Stays -1 until a connect response supplies the handle; heartbeat requests send whatever
    /// value it holds.
    /// </summary>
    protected short _connectionHandle = -1;

    protected ConnectionInfo _serverConnInfo = new ConnectionInfo();

    public event Action<IClientTransportLayer> ConnectedEvent;
    public event Action<IClientTransportLayer> ClosedEvent;
    public event ReceivedEvent ReceivedEvent;

    private ILogger _logger = null;
    private readonly Encoding _encoding;
    
    /// <summary>
    /// Holds the payloads of the fragments received so far for one message; only OnCipData uses it.
    /// </summary>
    private List<byte[]> _partialPackets = new List<byte[]>();

    public CIPTransportBase()
    {
      _encoding = System.Text.Encoding.UTF8;
      // A Thread can be started only once, so Start works once per transport instance.
      _clientThread = new Thread(ClientHandler);
    }

    public CIPTransportBase(ILogger logger)
      : this()
    {
      _logger = logger;
    }

    protected abstract void ClientHandler();

    public virtual String Type
    {
      get { return "cip-direct/json-rpc"; }
    }

    public Dictionary<string, string> ConnectionParameters
    {
      get
      {
        return _connectionParameters;
      }
    }

    public Encoding Encoding
    {
      get { return _encoding; }
    }

    public IConnectionInfo Server
    {
      get
      {
        return _serverConnInfo;
      }
    }

    public bool IsConnected
    {
      get
      {
        lock(_syncIsConnected)
          return _isConnected;
      }

      protected set
      {
        lock(_syncIsConnected)
          _isConnected = value;
      }

    }

    public ILogger Logger
    {
      get { return _logger; }
    }

    public void Send(byte[] data)
    {
      // Send throws until the connect response has been handled, because only OnClientConnected
      // sets IsConnected to true.
      if(IsConnected)
      {
        // Holding the lock for the whole message keeps heartbeat packets, which take the same lock
        // in SerializePacket, from landing between its fragments.
        lock(_syncSerialization)
        {
          SerializeCrpcData(data);
          WriteToLog(LogLevel.Trace, "CIP transport {0}, serialized {1} bytes of data", ToString(), data.Length.ToString());
        }
      }
      else
      {
        throw new Exception("Not connected");
      }
    }
    

    private readonly List<string> _filter = new List<string>();
    private readonly XLockObject _syncFilter = new XLockObject();

    public IEnumerable<string> Filter
    {
      get
      {
        // The XLock is created on the first MoveNext and disposed when enumeration finishes or is
        // disposed, so it stays in scope while the caller loops.
        using(new XLock(_syncFilter))
          foreach(string name in _filter)
            yield return name;
      }
    }

    public bool IsInFilter(string name)
    {
      using(new XLock(_syncFilter))
        return _filter.Count == 0 || FilterContains(name);
    }

    public bool FilterContains(string name)
    {
      using(new XLock(_syncFilter))
      {
        foreach(String item in _filter)
        {
          if(name.Equals(item, StringComparison.InvariantCultureIgnoreCase))
            return true;
        }

        return false;
      }
    }

    public void AddFilter(string name)
    {
      // Names are stored in lower case, so adding "Foo" and then "foo" keeps one entry;
      // RemoveFilter lower-cases its argument the same way to find it.
      var lowerName = name.ToLower();
      using(new XLock(_syncFilter))
      {
        if(!_filter.Contains(lowerName))
          _filter.Add(lowerName);
      }
    }

    public void RemoveFilter(string name)
    {
      var lowerName = name.ToLower();
      using(new XLock(_syncFilter))
        _filter.Remove(lowerName);
    }

    public void Start()
    {
      _clientThread.Start();
    }

    public override String ToString()
    {
      return string.Format("{0} - {1}:{2}", Type, _connectionParameters["ip"], _connectionParameters["port"]);
    }

    protected void SerializePacket(CIPCommon pkt)
    {
      lock (_syncSerialization)
      {
        CIPSerializer.Serialize(pkt, _clientStream);
      }
    }

    void SerializeCrpcData(byte[] data)
    {
      int index = 0;
      // Example: 140000 bytes go out as packets of 65534, 65534 and 8932 bytes with flags 0, 0 and
      // 1; data of 65534 bytes or fewer goes out as one packet with flag 1.
      if (data.Length > CIPData.MAX_PACKET)
      {
        while (index < data.Length)
        {
          var pkt = new CIPData();
          int len = ((data.Length - index) > CIPData.MAX_PACKET) ? CIPData.MAX_PACKET : data.Length - index;
          byte[] pktData = new byte[len];
          Array.Copy(data, index, pktData, 0, len);
          pkt.DataBytes = pktData;
          pkt.Flags = 0x0;
          index += len;
          if (index >= data.Length)
            pkt.Flags = 0x1;
          pkt.Serialize(_clientStream);
        }
      }
      else
      {
        var pkt = new CIPData();
        pkt.DataBytes = data;
        pkt.Flags = 0x1;
        pkt.Serialize(_clientStream);
      }
    }

    protected void OnCipData(CIPData pkt)
    {
      // Bit 0 marks the last fragment. For example, fragments of 65534 and 8932 bytes are joined
      // into one 74466-byte array, while a lone final packet is passed on without copying.
      if ((pkt.Flags & 0x01) == 0x01)
      {
        if (_partialPackets.Count > 0)
        {
          _partialPackets.Add(pkt.DataBytes);
          int fullLength = 0;
          foreach (var data in _partialPackets)
            fullLength += data.Length;
          byte[] buf = new byte[fullLength];
          int bufIndex = 0;
          foreach (var data in _partialPackets)
          {
            data.CopyTo(buf, bufIndex);
            bufIndex += data.Length;
          }
          OnClientReceive(buf);
          _partialPackets.Clear();
        }
        else
        {
          OnClientReceive(pkt.DataBytes);
        }
      }
      else
      {
        _partialPackets.Add(pkt.DataBytes);
      }
    }


    protected void OnClientConnected()
    {
      WriteToLog(LogLevel.Notice, "Transport {0} OnClientConnected", ToString());
      IsConnected = true;
      // The handler is copied before the null check so an unsubscribe on another thread cannot
      // null it between the check and the call; handler exceptions are swallowed so they cannot
      // end the read thread.
      var evt = ConnectedEvent;
      if(evt != null)
      {
        try
        {
          evt(this);
        }
        catch { }
      }
    }

    protected void OnClientDisconnected()
    {
      WriteToLog(LogLevel.Notice, "Transport {0} OnClientDisconnected", ToString());
      IsConnected = false;
      var evt = ClosedEvent;
      if(evt != null)
      {
        try
        {
          evt(this);
        }
        catch { }
      }
    }

    protected void OnClientReceive(byte[] bytes)
    {
      WriteToLog(LogLevel.Notice, "Transport {0} received {1} bytes of data", ToString(), bytes.Length.ToString());
      var evt = ReceivedEvent;
      if(evt != null)
      {
        try
        {
          evt(this, bytes);
        }
        catch { }
      }
    }

    /// <summary>
    /// Calls are compiled out unless TRACE is defined where they are made, and logger failures are
    /// ignored.
    /// </summary>
    [Conditional("TRACE")]
    protected void WriteToLog(LogLevel level, string msg, params object[] args)
    {
      try
      {
        if(_logger != null)
          _logger.WriteLine(level, string.Format(msg, args));
      }
      catch(System.Exception) { }
    }
  }
}
