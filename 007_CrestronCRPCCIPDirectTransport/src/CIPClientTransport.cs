/*
 * Connects to a CIP server over TCP on its own thread, sends one connect request, then reads
 * packets until the stream fails and hands each packet to a handler chosen by its type. Initialize
 * must run before Start, because ClientHandler uses the address and port it stores. A connect
 * response with a non-negative handle marks the transport connected. When bit 0 of that response's
 * flags is set, it also starts a timer that sends a heartbeat request carrying the handle every 10
 * seconds. Heartbeat responses only refresh LastHeartbeatTimestamp, and data packets go to the
 * base class for reassembly.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Crestron.CRPC.Common;

namespace Crestron.CRPC.CIPDirectTransport
{
  public class CIPClientTransport : CIPTransportBase
  {
    // private members 
    private const int HEARTBEAT_TIMER_MS = 10000;
    private IPAddress _ipaddress;
    private int _port;

    private bool _isHeartbeatSupported;
    private object _syncIsHeartbeatSupported = new object();

    private DateTime _lastHeartbeat;
    private object _syncLastHeartbeat = new object();

    private Timer _heartbeatTimer;

    public CIPClientTransport()
      : base()
    {
    }

    public void Initialize(IPAddress addr, int port)
    {
      _ipaddress = addr;
      _port = port;

      // ToString reads the address and port back from these entries, so addr must not be null
      // here.
      _serverConnInfo.ConnectionParameters["ip"] = addr.ToString();
      _serverConnInfo.ConnectionParameters["port"] = port.ToString();
    }

    public override String Type
    {
      get { return "cip-direct/json-rpc"; }
    }

    public bool IsHeartbeatSupported
    {
      get
      {
        lock (_syncIsHeartbeatSupported)
          return _isHeartbeatSupported;
      }
      private set
      {
        lock(_syncIsHeartbeatSupported)
          _isHeartbeatSupported = value;
      }
    }

    public DateTime LastHeartbeatTimestamp
    {
      get
      {
        lock(_syncLastHeartbeat)
        {
          return _lastHeartbeat;
        }
      }
      private set
      {
        lock(_syncLastHeartbeat)
        {
          _lastHeartbeat = value;
        }
      }
    }

    public override string ToString()
    {
      return string.Format("{0} - {1}:{2}", Type, _serverConnInfo.ConnectionParameters["ip"], _serverConnInfo.ConnectionParameters["port"]);
    }

    protected override void ClientHandler()
    {
      try
      {
        _tcpConnection = new TcpClient(_ipaddress.ToString(), _port);
        _clientStream = _tcpConnection.GetStream();
      }
      catch (Exception)
      {
        // A failed connect ends the thread at once: no connect request is sent and only the
        // disconnect event is raised.
        OnClientDisconnected();
        return;
      }

      SendConnectRequest();
      
      // Only an exception ends this loop: a closed or broken stream, or the exception OnCipConnect
      // throws for a negative handle, leads to the cleanup below.
      while (true)
      {
        CIPCommon pkt;
        try
        {
          pkt = CIPSerializer.Deserialize(_clientStream);
          if (pkt != null)
            HandleCipPacket(pkt);
        }
        catch (Exception)
        {
          break;
        }
      }

      StopHeartbeatTimer();
      _tcpConnection.Close();
      OnClientDisconnected();
    }

    private void SendConnectRequest()
    {
      var pkt = new CIPConnectRequest();
      pkt.DestinationCID = 0;
      pkt.PortNumber = (ushort)_port;
      pkt.Mode = 0x44;
      pkt.ConnectionFlags = 0x2;
      pkt.Timeout = 0xFFFF;
      pkt.Type = 0x01;
      pkt.Name = "dummy";
      SerializePacket(pkt);
    }

    private void HandleCipPacket(CIPCommon pkt)
    {
      switch (pkt.PacketType)
      {
        case CIPPacketType.HeartbeatResponse:
          OnCipHeartbeatResponse((CIPHeartbeatResponse)pkt);
          break;
        case CIPPacketType.ConnectResponse:
          OnCipConnect((CIPConnectResponse)pkt);
          break;
        case CIPPacketType.CrpcData:
          OnCipData((CIPData)pkt);
          break;
      }
    }

    private void OnCipHeartbeatResponse(CIPHeartbeatResponse pkt)
    {
      this.LastHeartbeatTimestamp = DateTime.Now; 
    }

    private void OnCipConnect(CIPConnectResponse pkt)
    {
      // The exception escapes to the read loop in ClientHandler, which ends the connection without
      // raising the connected event.
      if (pkt.Handler < 0)
      {
        throw new Exception("Connection failed");
      }

      _connectionHandle = pkt.Handler;
      IsHeartbeatSupported = ((pkt.Flags & 0x01) == 0x01);

      OnClientConnected();

      if (IsHeartbeatSupported)
        StartHeartbeatTimer();
    }

    private void StartHeartbeatTimer()
    {
      // The first heartbeat fires 10 seconds after connecting and then every 10 seconds on a
      // thread-pool thread; SerializePacket's lock keeps it from interleaving with Send.
      _heartbeatTimer = new Timer(new TimerCallback(OnHeartbeatTimer), null, HEARTBEAT_TIMER_MS, HEARTBEAT_TIMER_MS);
    }

    private void StopHeartbeatTimer()
    {
      if (_heartbeatTimer != null)
        _heartbeatTimer.Change(-1, -1);
    }

    private void OnHeartbeatTimer(Object state)
    {
      var pkt = new CIPHeartbeatRequest();
      pkt.Handler = _connectionHandle;
      SerializePacket(pkt);
    }
  }
}
