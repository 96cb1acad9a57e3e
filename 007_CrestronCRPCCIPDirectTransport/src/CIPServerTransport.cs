/*
 * Accepts TCP clients on a background listener thread. Each client is wrapped in a
 * CIPConnectionTransport with a new handle and started, and its connected, received and closed
 * events are re-raised as this server's own events. Initialize listens on the given address, while
 * InitializeAny records the given address but listens on all interfaces. Stop sets a flag under
 * the same lock the listener thread holds before starting the listener, stops the listener to
 * break the blocking accept, and then waits for the registered connections to empty. A
 * case-insensitive name filter is also kept; when it is empty, IsInFilter matches every name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using Crestron.CRPC.Common;

namespace Crestron.CRPC.CIPDirectTransport
{
    public class CIPServerTransport :  IServerTransportLayer, IConnectionInfo
    {
        private const int SOCKET_EXCEPTION_THROTTLE_MS = 30000;
        IPAddress _ipaddress;
        int       _port;

        ILogger _logger = null;
        readonly Dictionary<string, string> _connectionParameters = new Dictionary<string, string>();

        /// <summary>
        /// Used as a set of live connections whose values are always null. It is guarded by
        /// _syncTcpConnections, and its emptiness drives _connectionsClosed.
        /// </summary>
        Dictionary<CIPConnectionTransport, object> _tcpConnections = new Dictionary<CIPConnectionTransport, object>();
        object _syncTcpConnections                               = new object();
        /// <summary>
        /// Starts signalled so that Stop returns at once when no client ever connected. It is reset
        /// on each registration and set again when the last connection unregisters.
        /// </summary>
        ManualResetEvent _connectionsClosed                      = new ManualResetEvent(true);

        TcpListener _listener;
        Thread      _listenerThread;

        /// <summary>
        /// Only the listener thread increments it, so it takes no lock; the first accepted client
        /// gets handle 1, the next 2, and so on.
        /// </summary>
        short  _nextHandle          = 0;
        bool   _stopRequested       = false;
        object _syncStopRequested   = new object();

        readonly Encoding _encoding;

        public CIPServerTransport()
        {
            // Nothing else assigns the encoding, so it is always UTF-8.
            _encoding = Encoding.UTF8; // default value
        }

        /// <summary>
        /// ToString reads the ip and port entries set here, so this must run before anything logs.
        /// </summary>
        void SetProperties(IPAddress addr, int port, ILogger logger)
        {
            _ipaddress = addr;
            _port = port;

            _connectionParameters["ip"] = addr.ToString();
            _connectionParameters["port"] = port.ToString();

            _logger = logger;
        }

        public void Initialize(IPAddress addr, int port, ILogger logger)
        {
            SetProperties(addr, port, logger);
            StartServer(_ipaddress);

            WriteToLog(LogLevel.Info, "Server transport {0} started", ToString());
        }

        public void InitializeAny(string addr, int port, ILogger logger)
        {
            var ipAddr = IPAddress.Parse(addr);    // this throws if badly formatted
            SetProperties(ipAddr, port, logger);
            // The parsed address only shows up in the connection parameters and ToString; the
            // listener itself binds to every interface.
            StartServer(IPAddress.Any);

            WriteToLog(LogLevel.Info, "Server transport {0} started", ToString());
        }

        public string Type
        {
            get { return "cip-direct/json-rpc"; }
        }

        public Dictionary<string, string> ConnectionParameters
        {
            get { return _connectionParameters; }
        }

        // IServerTransportLayer properties

        public event Action<IClientTransportLayer> AcceptedEvent;
        public event Action<IClientTransportLayer> ClosedEvent;
        public event ReceivedEvent ReceivedEvent;

        public Encoding Encoding { get { return _encoding; } }

        public IEnumerable<IClientTransportLayer> Clients
        {
            get
            {
                // The lock is taken on the first MoveNext and held until enumeration finishes or
                // the enumerator is disposed. Registering and removing connections must wait while
                // a caller is iterating.
                lock (_syncTcpConnections)
                {
                    foreach (var client in _tcpConnections.Keys)
                        yield return client;
                }
            }
        }

        readonly List<string> _filter   = new List<string>();
        readonly XLockObject  _syncFilter = new XLockObject();

        public IEnumerable<string> Filter
        {
            get
            {
                using (new XLock(_syncFilter))
                {
                    foreach (var f in _filter)
                        yield return f;
                }
            }
        }

        public bool IsInFilter(string name)
        {
            using (new XLock(_syncFilter))
            {
                // An empty filter matches every name; otherwise the name must equal an entry,
                // ignoring case.
                return _filter.Count == 0 || FilterContains(name);
            }
        }

        public bool FilterContains(string name)
        {
            using (new XLock(_syncFilter))
            {
                return _filter.Any(x => name.Equals(x, StringComparison.OrdinalIgnoreCase));
            }
        }

        public void AddFilter(string name)
        {
            // Entries are stored lower-cased, so adding "Foo" and then "FOO" leaves the single
            // entry "foo".
            var lowerName = name.ToLower();
            using (new XLock(_syncFilter))
            {
                if (!_filter.Contains(lowerName))
                    _filter.Add(lowerName);
            }
        }

        public void RemoveFilter(string name)
        {
            // Lower-casing matches how AddFilter stored the entry, so RemoveFilter("FOO") removes
            // "foo".
            var lowerName = name.ToLower();
            using (new XLock(_syncFilter))
            {
                _filter.Remove(lowerName);
            }
        }

        public ILogger Logger
        {
            get { return _logger; }
        }

        // IServerTransportLayer methods

        short GetNextHandle { get { return ++_nextHandle; } }

        bool StopRequested
        {
            get
            {
                lock (_syncStopRequested)
                {
                    return _stopRequested;
                }
            }
            set
            {
                lock (_syncStopRequested)
                {
                    _stopRequested = value;
                }
            }
        }

        public void Stop(int msToWait)
        {
            lock (_syncStopRequested)
            {
                // The flag is set and the listener stopped under the lock ListenerProc holds while
                // it checks the flag and starts the listener, so the listener cannot be restarted
                // after this point. Stopping it makes a blocked AcceptTcpClient throw, and the
                // listener loop turns that into an exit.
                StopRequested = true;

                //kick the listener thread out of line accept waiting
                _listener.Stop();
            }

            // Waits for every connection to unregister. The result is false when msToWait runs out
            // first, and it is only logged.
            bool res = _connectionsClosed.WaitOne(msToWait, false);

            WriteToLog(LogLevel.Info, "Server transport {0} processed stop, result: {1}", ToString(), res.ToString());
        }

        void StartServer(IPAddress ipAddr)
        {
            // Cleared before the thread starts, so an earlier Stop does not make the new listener
            // thread exit at once.
            StopRequested        = false;

            _listener = new TcpListener(ipAddr, _port);

            // The TcpListener is created here but is only started inside ListenerProc.
            _listenerThread = new Thread(ListenerProc);
              _listenerThread.Start();
        }

        void ListenerProc()
        {
            WriteToLog(LogLevel.Debug, "Server transport {0} listener thread started", ToString());

            while (true)
            {
                try
                {
                    // Started on the listener thread, so a bind failure is caught below and
                    // retried rather than thrown from Initialize; no start after a stop.
                    lock (_syncStopRequested)
                    {
                        if (StopRequested)
                            break;
                        _listener.Start();
                    }
                    // Blocks until a client connects or the listener is stopped.
                    TcpClient tcpConnection  = _listener.AcceptTcpClient();

                    short connectionHandle = GetNextHandle;
                    var s = new CIPConnectionTransport(tcpConnection, connectionHandle, _logger);

                    RegisterConnection(s);
                }
                catch (Exception e)
                {
                    WriteToLog(LogLevel.Error, "Server Transport {0} caught exception {1}", ToString(), e.ToString());
                    // A stop during accept is detected through the accept failure; any other
                    // failure waits 30 seconds and retries.
                    if (StopRequested)
                    {
                        WriteToLog(LogLevel.Info, "Server Transport {0} stop requested, exiting", ToString());
                        break;
                    }
                    // If Stop is called during this pause, the flag check at the top of the loop
                    // ends the thread without starting the listener again.
                    Thread.Sleep(SOCKET_EXCEPTION_THROTTLE_MS);
                    WriteToLog(LogLevel.Info, "Server Transport {0}, listening again after wait", ToString());
                }
            }

            // Runs once the loop has exited because of a stop. Each connection that then reports
            // closing is unregistered through OnClientClosed, which is what eventually signals
            // _connectionsClosed for Stop.
            CloseConnectedClients();

            WriteToLog(LogLevel.Debug, "Server transport {0} listener thread exited", ToString());
        }

        void CloseConnectedClients()
        {
            lock (_syncTcpConnections)
            {
                foreach (var connection in _tcpConnections.Keys)
                {
                    // Stop only closes the socket. The removal in UnregisterConnection needs this
                    // same lock, so it waits until this loop ends, and the key collection is not
                    // modified during enumeration.
                    connection.Stop();
                    WriteToLog(LogLevel.Debug, "Server transport {0} closed connection {1}", ToString(), connection.ToString());
                }
            }
        }

        void RegisterConnection(CIPConnectionTransport connection)
        {
            lock (_syncTcpConnections)
            {
                _tcpConnections.Add(connection, null);
                // Resetting under the lock, paired with the Set in UnregisterConnection, keeps the
                // event unsignalled whenever at least one connection is registered.
                _connectionsClosed.Reset();

                WriteToLog(LogLevel.Debug, "Server transport {0} registered connection {1}", ToString(), connection.ToString());
            }

            // The handlers are attached before the connection is started, so events it raises once
            // it is running are not missed.
            connection.ConnectedEvent += OnClientAccepted;
            connection.ReceivedEvent += OnClientReceive;
            connection.ClosedEvent += OnClientClosed;

            connection.Start();
        }

        void UnregisterConnection(IClientTransportLayer connection)
        {
            connection.ConnectedEvent -= OnClientAccepted;
            connection.ReceivedEvent -= OnClientReceive;

            // The cast holds because these handlers are attached only in RegisterConnection, which
            // takes a CIPConnectionTransport.
            CIPConnectionTransport conn = (CIPConnectionTransport)connection;

            lock (_syncTcpConnections)
            {
                _tcpConnections.Remove(conn);

                if (_tcpConnections.Count == 0)     // set an event to indicate we're waiting for no connections
                    _connectionsClosed.Set();
            }

            WriteToLog(LogLevel.Debug, "Server transport {0} unregistered connection {1}", ToString(), connection.ToString());
        }

        void OnClientAccepted(IClientTransportLayer conn)
        {
            WriteToLog(LogLevel.Debug, "Server transport {0} client accepted: {1}", ToString(), conn.ToString());

            // Copying the delegate to a local means an unsubscribe on another thread between the
            // null check and the call cannot cause a null invocation. Subscriber exceptions are
            // swallowed so they never reach the connection that raised the event.
            var ls = AcceptedEvent;
            if (ls != null)
            {
                try
                {
                    ls(conn);
                }
                catch
                {
                    // drop error
                }
            }
        }

        void OnClientClosed(IClientTransportLayer conn)
        {
            WriteToLog(LogLevel.Debug, "Server transport {0} client closed: {1}", ToString(), conn.ToString());

            var ls = ClosedEvent;
            if (ls != null)
            {
                try
                {
                    ls(conn);
                }
                catch
                {
                    // drop error
                }
            }
            // Subscribers are notified before the connection is removed, so it still appears in
            // Clients while they run.
            UnregisterConnection(conn);
        }

        void OnClientReceive(IClientTransportLayer trans, byte[] bytes)
        {
            WriteToLog(LogLevel.Debug, "Server transport {0} client received {1} bytes", ToString(), bytes.Length.ToString());

            var ls = ReceivedEvent;
            if (ls != null)
            {
                try
                {
                    ls(trans, bytes);
                }
                catch(Exception e)
                {
                    // Receive-handler failures go to the console rather than the logger.
                    Console.WriteLine(e.ToString()); 
                    // drop error
                }
            }
        }

        public override string ToString()
        {
            // The result has the form "Type - ip:port". It reads the entries set by SetProperties,
            // so calling it before Initialize throws KeyNotFoundException.
            return string.Format("{0} - {1}:{2}", Type,  _connectionParameters["ip"], _connectionParameters["port"]);
        }

        /// <summary>
        /// With TRACE undefined, calls to this method, including the evaluation of their arguments,
        /// are dropped from the build. Logger failures are swallowed so they cannot stop the
        /// listener or connection threads.
        /// </summary>
        [Conditional("TRACE")]
        void WriteToLog(LogLevel level, string msg, params object[] args)
        {
            try
            {
                if (_logger != null)
                    _logger.WriteLine(level, string.Format(msg, args));
            }
            catch (Exception)
            {
            }
        }
    }
}
