using System;
using Crestron.CRPC;
using Crestron.CRPC.CIPDirectTransport;
using System.Collections.Generic;
using Crestron.SimplSharp;
using Crestron.CRPC.Common;

namespace CRPCConnectionHelper
{
    internal class CIPTransportParameters
    {
        internal CIPTransportParameters()
        {
            port = 0; adapterID = 0; enableCIPLogging = false; CIPTransportInitialized = false;
        }
        private ushort _port;
        private ushort _adapterID;
        private bool _enableCIPLogging;
        private bool _CIPTransportInitialized;

        internal ushort port { get { return _port; } set { _port = value; } }
        internal ushort adapterID { get { return _adapterID; } set { _adapterID = value; } }
        internal bool enableCIPLogging { get { return _enableCIPLogging; } set { _enableCIPLogging = value; } }
        internal bool CIPTransportInitialized { get { return _CIPTransportInitialized; } set { _CIPTransportInitialized = value; } }
    }

    internal class CRPCConnectionHandler
    {
        private static readonly XLockObject _portsync = new XLockObject();
        private static readonly XLockObject _initialize = new XLockObject();
        private static readonly XLockObject _postprocesssync = new XLockObject();
        private static readonly XLockObject _registereventsync = new XLockObject();

        private bool _eventsRegisteredBackingVariable;

        private bool _eventsRegistered
        {
            get
            {
                return _eventsRegisteredBackingVariable;
            }

            set
            {
                _eventsRegisteredBackingVariable = value;
            }
        }

        EthernetManager EthernetHelper = new EthernetManager();
        static List<ushort> _usedPorts = new List<ushort>();
        private static readonly CRPCConnectionHandler _instance = new CRPCConnectionHandler();
        Queue<CIPTransportParameters>[] UninitializedTransports = new Queue<CIPTransportParameters>[2];

        internal CrpcService[] CRPCService = new CrpcService[2];
        internal CIPServerTransport[] CIPTransport = new CIPServerTransport[2];
        internal CIPTransportParameters[] CIPTransportParams = new CIPTransportParameters[2];

        ModuleLogger[] Logger = new ModuleLogger[2];

        internal CRPCConnectionHandler()
        {
            CRPCService[0] = CrpcService.Instance;
            CIPTransport[0] = new CIPServerTransport();
            CRPCService[0].Initialize("CRPC Service1");
            CIPTransportParams[0] = new CIPTransportParameters();
            Logger[0] = new ModuleLogger("Primary Adapter Log");
            UninitializedTransports[0] = new Queue<CIPTransportParameters>();

            CRPCService[1] = new CrpcService();
            CIPTransport[1] = new CIPServerTransport();
            CRPCService[1].Initialize("CRPC Service2");
            CIPTransportParams[1] = new CIPTransportParameters();
            Logger[1] = new ModuleLogger("Secondary Adapter Log");
            UninitializedTransports[1] = new Queue<CIPTransportParameters>();
        }

        internal void RegisterEvents()
        {
            if (!_eventsRegistered)
            {
                using (new XLock(_registereventsync))
                {
                    if (!_eventsRegistered)
                    {
                        _eventsRegistered = true;

                        // we can move the initializing code here but the overhead of checking for it everytime
                        // negates the speed at which this would happen
                        EthernetHelper.IPAddressChanged -= new EthernetManager.IPAddressChangedParams(EthernetHelper_IPAddressChanged);
                        EthernetHelper.IPAddressChanged += new EthernetManager.IPAddressChangedParams(EthernetHelper_IPAddressChanged);
                    }
                }
            }
        }

        void EthernetHelper_IPAddressChanged(string ipAddress, short adapterID, bool validAddress)
        {
            ErrorLog.Notice("CRPCConnectionHelper - Received new IP Address: ip:{0}, adapter:{1}", ipAddress, adapterID.ToString());

            if (validAddress)
            {
                // Captured before the reset below, because ResetCIPConnection clears
                // CIPTransportInitialized and the later refresh branch still needs to know a
                // transport had been running.
                bool CIPTransportInitialized = CIPTransportParams[adapterID].CIPTransportInitialized; // this has to be called here since removing the existing CIPTransport will set the value to false

                // A new address on adapter 1 changes the internal address that adapter 0's forward
                // points at, so adapter 0's forward is removed and rebuilt against the current
                // adapter 1 address.
                if (adapterID == 1 && CIPTransportParams[0].CIPTransportInitialized)
                {
                    using (new XLock(_portsync))
                    {
                        EthernetHelper.RemovePortForwarding(CIPTransportParams[0].port);
                        EthernetHelper.AddPortForwarding(CIPTransportParams[0].port, CIPTransportParams[0].adapterID);
                    }
                }

                // Stops and detaches the running transport so InitializeCIPTransport, which skips
                // adapters already marked initialized, can bind it again to the new address.
                if (CIPTransportParams[adapterID].CIPTransportInitialized) // this will occur when the branch has rebooted
                {
                    ResetCIPConnection(adapterID);
                }

                // Requests queued while the adapter had no usable address are replayed now. When
                // the queue is not empty the refresh branch is skipped, so a transport that was
                // running is not restarted from its saved parameters in this call.
                if (UninitializedTransports[adapterID].Count > 0) // this will initialize any transports that were not able to acquire an IP address
                {
                    CIPTransportPostProcess(adapterID);
                }
                else if (CIPTransportInitialized) // Check if the CIP Transport needs to be refreshed in case the IP Address has changed.  Ideally we would mark when the IP has not changed to avoid a slight delay in initialization, but this is a more general catch all scenario and will handle joins that were not transmitted due to the slight delay in initializing the CIP Transport.
                {
                    // Rebinds with the saved parameters. The port is already in _usedPorts, so no
                    // new forward is added here.
                    InitializeCIPTransport(CIPTransportParams[adapterID].port, CIPTransportParams[adapterID].adapterID, CIPTransportParams[adapterID].enableCIPLogging);
                }
            }
        }

        /// <summary>
        /// Drains every queued request for the adapter while holding the lock that
        /// InitializeCIPTransport also takes when it enqueues. Entries whose adapterID does not
        /// match are dropped and not put back.
        /// </summary>
        private void CIPTransportPostProcess(short adapterID)
        {
            using (new XLock(_postprocesssync))
            {
                while (UninitializedTransports[adapterID].Count > 0)
                {
                    CIPTransportParameters transportParams = UninitializedTransports[adapterID].Dequeue();
                    // Entries from another adapter are discarded.
                    if (adapterID == transportParams.adapterID)
                    {
                        InitializeCIPTransport(transportParams.port, transportParams.adapterID, transportParams.enableCIPLogging);
                    }
                }
            }
        }

        /// <summary>
        /// The order is stop, clear the flag, then remove from the service. The transport object is
        /// kept and reused by the next InitializeAny.
        /// </summary>
        private void ResetCIPConnection(short adapterID)
        {
            CIPTransport[adapterID].Stop(5000);
            CIPTransportParams[adapterID].CIPTransportInitialized = false;
            CRPCService[adapterID].Remove(CIPTransport[adapterID]);
        }

        internal static CRPCConnectionHandler Instance { get { return _instance; } }

        /// <summary>
        /// The value 200 is passed to the join transport's Initialize as given. Each call adds a
        /// new join transport to the adapter's service.
        /// </summary>
        private JoinTransportServerBase CreateJoinTransport(CrpcService service, ModuleLogger logger, simplsharpstringcallback sendback)
        {
            JoinTransportServerBase joinTransport = new JoinTransportServerBase { Sendback = sendback };

            // Construct and initialize a Join Transport
            joinTransport.Initialize(200, logger);

            // Add the join transport to the global CRPC Service
            service.Add(joinTransport);

            return joinTransport;
        }

        /// <summary>
        /// The adapterID must be 0 or 1, or the array index throws. Logging is passed to the
        /// transport only when enabled, and otherwise a null logger is given.
        /// </summary>
        internal JoinTransportServerBase InitializeJoinTransport(simplsharpstringcallback sendback, ushort adapterID, bool enableJoinLogging)
        {
            JoinTransportServerBase jt = null;
            using (new XLock(_initialize))
            {
                jt = CreateJoinTransport(CRPCService[adapterID], enableJoinLogging ? Logger[adapterID] : null, sendback);
            }
            return jt;
        }

        internal void InitializeCIPTransport(ushort port, ushort adapterID, bool enableCIPLogging)
        {
            // Only two adapters are tracked, so any other id is logged and ignored rather than
            // indexing past the arrays.
            if (adapterID != 0 && adapterID != 1)
            {
                ErrorLog.Notice("CRPCConnectionHandler received an invalid adapter id of {0}.  Accepted values are 0 or 1", (short)adapterID);
                return;
            }

            string ipAddress = EthernetHelper.GetIPAddress((short)adapterID);

            if (ipAddress != null && ipAddress != string.Empty && ipAddress != "0.0.0.0" && !ipAddress.StartsWith("169"))
            {
                //tracks which ports are being used inorder to construct the required port forwards.  Make sure the port hasn't been used already
                using (new XLock(_portsync))
                {
                    // Setup an initial CIP transport to receive packets targeted to this directive
                    if (!CIPTransportParams[adapterID].CIPTransportInitialized)
                    {

                        // _usedPorts is static and is never shrunk. A port is forwarded only the
                        // first time it is seen, so reinitializing on the same port adds no
                        // duplicate forward.
                        if (!_usedPorts.Contains(port))
                        {
                            _usedPorts.Add(port);
                            EthernetHelper.AddPortForwarding(port, adapterID);
                        }
                        else if ((adapterID == 0 && port == CIPTransportParams[1].port) || (adapterID == 1 && port == CIPTransportParams[0].port))
                        {
                            ErrorLog.Error("CRPCConnectionHelper - Program is using the same port {0} across multiple ethernet adapters.  Make sure to use a unique port per Ethernet Adapter. CIPTransportInitialization for Ethernet Adapter: {1} has been cancelled.", port, adapterID);
                            return;
                        }

                        // The saved parameters are written only after a start, and they are what
                        // the address-change handler uses to rebuild the transport.
                        CIPTransportParams[adapterID].CIPTransportInitialized = StartCipTransport(CRPCService[adapterID], CIPTransport[adapterID], enableCIPLogging ? Logger[adapterID] : null,
                            port, ipAddress);
                        CIPTransportParams[adapterID].adapterID = adapterID;
                        CIPTransportParams[adapterID].enableCIPLogging = enableCIPLogging;
                        CIPTransportParams[adapterID].port = port;

                        ErrorLog.Notice("CRPCConnectionHelper - Created CIP Transport for ipaddress: {0}, port: {1}, adapterID: {2}", ipAddress, port, adapterID);
                    }
                }
            }
            else
            {
                // Queued until EthernetHelper_IPAddressChanged reports a valid address for this
                // adapter and drains the queue. Repeated calls can queue duplicates.
                using (new XLock(_postprocesssync))
                {
                    CIPTransportParameters cipparams = new CIPTransportParameters();
                    cipparams.adapterID = adapterID;
                    cipparams.port = port;
                    cipparams.enableCIPLogging = enableCIPLogging;
                    UninitializedTransports[adapterID].Enqueue(cipparams);
                }
            }
        }

        /// <summary>
        /// This method always returns true, so the initialized flag depends only on the calls not
        /// throwing.
        /// </summary>
        private bool StartCipTransport(CrpcService service, CIPServerTransport transport, ModuleLogger logger, ushort port, string IPAddress)
        {
            // Construct and initialize a CIP Transport with the passed in port number and CRPC TCP Server Transport
            transport.InitializeAny(IPAddress, port, logger);

            // Add the CIP Transport to the global CRPC Service
            service.Add(transport);

            return true;
        }
    }

    /// <summary>
    /// Every level is written as a notice, and the level argument is ignored.
    /// </summary>
    public class ModuleLogger : ILogger
    {
        private string Interface { get; set; }

        public ModuleLogger(string name)
        {
            Interface = name;
        }

        public void WriteLine(LogLevel level, string message)
        {
            ErrorLog.Notice("CRPC Logger {0}: Message: {1}", Interface, message);
        }
    }

    /// <summary>
    /// This module manages the server side of the CRPC/Join Map protocol.
    /// This interface provides a high level programming capability to manage one CIP and one/many Join transports, but it also encapsulates access to low level
    /// interfaces to enable more manual management as needed.
    /// To manually call the CRPC/Join interfaces, use the References property on the Service interface to access the underlying CRPC interfaces.
    /// </summary>
    public class CRPCConnection
    {
        /// <summary>
        /// set the adapter id to the default.  This simplifies the join map script because our join maps use adapterid 0
        /// </summary>
        private ushort _adapterID { get; set; }

        /// <summary>
        /// Stays null until one of the Initialize overloads runs, and the Add and join methods only
        /// log and return while it is null.
        /// </summary>
        private JoinTransportServerBase _joinTransport = null;

        /// <summary>
        /// Singleton instance of the CrpcConnection Helper.  Manages the CIP/join transport layers in one place 
        /// to permit multiple join maps over a socket and multiple sockets with the same join semaphore.
        /// This class assumes each socket on its own has a unique join semaphore.  
        /// </summary>
        private CRPCConnectionHandler _crpcConnection = null;

        /// <summary>
        /// Default constructor.  
        /// </summary>
        public CRPCConnection()
        {
            // All connections share the one handler, so the transports, services and port
            // bookkeeping are common to every instance.
            _crpcConnection = CRPCConnectionHandler.Instance;
            _adapterID = 0;
        }

        /// <summary>
        /// Initialize the Service to support Join communications on the default adapter.
        /// Initialize must be called at SIMPL+ InitializationChange event prior to invoking any Join or Method calls.
        /// </summary>
        /// <param name="sendBack">SIMPL+ delegate to the JoinData method with semantics known to CRESTRON tools compiler.</param>
        public void Initialize(simplsharpstringcallback sendBack)
        {
            _joinTransport = _crpcConnection.InitializeJoinTransport(sendBack, 0, false); 
        }

        public void Initialize(simplsharpstringcallback sendBack, bool enableLogging)
        {
            _joinTransport = _crpcConnection.InitializeJoinTransport(sendBack, 0, enableLogging);
        }

        /// <summary>
        /// Initialize the Service Transports and link it to the Join Transport and CRPC Protocol stack.  Add the Service to the global CRPC Service.
        /// Initialize must be called at SIMPL+ InitializationChange event prior to invoking any Join or Method calls.
        /// </summary>
        /// <param name="sendBack">SIMPL+ delegate to the JoinData method with semantics known to CRESTRON tools compiler.</param>
        /// <param name="port">The port number associated with the new transport.</param>
        public void Initialize(simplsharpstringcallback sendBack, ushort port, ushort adapterID)
        {
            // Stored so that AddObject and AddChildObject register on the same adapter's service
            // and transport that were set up here.
            _adapterID = adapterID;
            _joinTransport = _crpcConnection.InitializeJoinTransport(sendBack, adapterID, false);
            _crpcConnection.InitializeCIPTransport(port, adapterID, false);
            // The subscription is made after the first CIP initialization. A request queued at
            // that point is replayed only by a later address change.
            _crpcConnection.RegisterEvents();
        }

        /// <summary>
        /// Initialize the Service Transports and link it to the Join Transport and CRPC Protocol stack.  Add the Service to the global CRPC Service.
        /// Initialize must be called at SIMPL+ InitializationChange event prior to invoking any Join or Method calls.
        /// </summary>
        /// <param name="sendBack">SIMPL+ delegate to the JoinData method with semantics known to CRESTRON tools compiler.</param>
        /// <param name="port">The port number associated with the new Port Transport.</param>
        /// <param name="enableJoinLogging">True to enable join logging.</param>
        /// <param name="enableCIPLogging">True to enable cip logging.</param>
        public void Initialize(simplsharpstringcallback sendBack, ushort port, ushort adapterID, bool enableJoinLogging, bool enableCIPLogging)
        {
            _adapterID = adapterID;
            _joinTransport = _crpcConnection.InitializeJoinTransport(sendBack, adapterID, enableJoinLogging);
            _crpcConnection.InitializeCIPTransport(port, adapterID, enableCIPLogging);
            _crpcConnection.RegisterEvents();
        }

        /// <summary>
        /// Add an instance and its corresponding name to be inspected by a method invoke.  
        /// An instance name must be unique when added to the service, regardless if Remove() has been called or not.  
        /// A process restart will clear the instance names that have been added.
        /// <see cref="RegisterObject"/>.
        /// </summary>
        /// <param name="instance">Object instance to be inspected for method invoke.</param>
        /// <param name="instanceName">Unique name of the specified instance.</param>
        /// <exception cref="InvalidOperationException">Thrown if an object previously has been registered with the same name.</exception>
        /// <param name="UseDirectConnect">Specifies whether to register a filter at the cipservertransport level.  This would be used for the direct connect transport class and legacy control objects that reporting feedback to the control subsystem.</param>
        public void AddObject<T>(T instance, string instanceName, bool UseDirectConnect) where T : class
        {
            if (_joinTransport == null)
            {
                ErrorLog.Notice("CRPCConnection - AddObject encountered a null JoinTransport.");
                return;
            }

            // The name is filtered on the join transport every time. It is filtered on the CIP
            // transport only when UseDirectConnect is set.
            _joinTransport.AddFilter(instanceName);

            if (UseDirectConnect)
            {
                _crpcConnection.CIPTransport[_adapterID].AddFilter(instanceName);
            }

            _crpcConnection.CRPCService[_adapterID].RegisterObject(instanceName, instance);
        }

        /// <summary>
        /// Adds a child object to be inspected for method invoke.  
        /// A child object is define by the parent/name pair.  The parent must be same as an Add.  The instance must be unique to the supplied parent.
        /// A child object can be used as a callback interface using a Callback class which wraps an interface name for Subscribe() and SetClientControl().
        /// An instance name must be unique when added to the service, regardless if Remove() has been called or not.  
        /// A process restart will clear the instance names that have been added.
        /// </summary>
        /// <param name="instance">Instance to be inspected on method invoke.</param>
        /// <param name="instanceName">Instance name particular to the parent.</param>
        /// <param name="parentName">Parent to attach child to, as in the RegisterObject.</param>
        /// <param name="UseDirectConnect">Specifies whether to register a filter at the cipservertransport level.  This would be used for the direct connect transport class and legacy control objects that reporting feedback to the control subsystem.</param>
        public void AddChildObject<T>(T instance, string instanceName, string parentName, bool UseDirectConnect) where T : class
        {
            if (_joinTransport == null)
            {
                ErrorLog.Notice("CRPCConnection - AddObject encountered a null JoinTransport.");
                return;
            }

            _joinTransport.AddFilter(instanceName);

            if (UseDirectConnect)
            {
                _crpcConnection.CIPTransport[_adapterID].AddFilter(instanceName);
            }

            _crpcConnection.CRPCService[_adapterID].RegisterChildObject(instanceName, parentName, instance);
        }

        /// <summary>
        /// Method used to keep the join transport in lock with system state communication.
        /// </summary>
        /// <param name="packet">Join/Method data packet to be processed.</param>
        public void OnJoinData(string packet)
        {
            if (_joinTransport == null)
            {
                ErrorLog.Notice("CRPCConnection - OnJoinData encountered a null JoinTransport.");
                return;
            }
            _joinTransport.OnJoinData(packet);
        }
    }
}
