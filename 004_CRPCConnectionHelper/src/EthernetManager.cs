/*
 * Keeps the current IP address of adapter 0, and of adapter 1 when the processor reports external
 * ethernet interfaces, by polling each one on its own timer. Each poll stores the address with a
 * validity flag and raises IPAddressChanged only when the address becomes valid, changes while
 * valid, or turns invalid after being valid. CRPCConnectionHandler owns one instance: it reads
 * addresses through GetIPAddress and subscribes to the event to rebuild its CIP transports. The
 * port forwarding methods send traffic to the stored adapter 1 address, so they only work once
 * polling has found that address valid.
 */
using System;
using System.Linq;
using Crestron.CRPC.Common;
using System.Collections.Generic;
using Crestron.CRPC;
using Crestron.SimplSharp;

namespace CRPCConnectionHelper
{
    internal class EthernetManager
    {
        internal EthernetManager()
        {
            // When no external ethernet interfaces are reported, adapter 1 is never polled and
            // both port forwarding methods do nothing.
            _hasRouter = InitialParametersClass.NumberOfExternalEthernetInterfaces != 0;

            _ipAddress[0] = "0.0.0.0";
            _ipAddress[1] = "0.0.0.0";

            // zero indexed adapter, the onboard adapter is usually 0.  the external adapter is 1.
            CheckIP(0);
            StartPolling(0, 5000);

            if (_hasRouter)
            {
                CheckIP(1);
                StartPolling(1, 5000);
            }
        }

        private bool _hasRouterBackingVariable;

        private bool _hasRouter
        {
            get
            {
                return _hasRouterBackingVariable;
            }

            set
            {
                _hasRouterBackingVariable = value;
            }
        }

        public delegate void IPAddressChangedParams(string IPAddress, short AdapterID, bool ValidAddress);
        public event IPAddressChangedParams IPAddressChanged;

        private bool[] _ipAddressIsValid = new bool[2];
        private string[] _ipAddress = new string[2];
        private CTimer[] AdapterTimer = new CTimer[2];

        #region Methods

        internal string GetIPAddress(short adapterID)
        {
            // An invalid address comes back as an empty string. InitializeCIPTransport treats that
            // as not ready and queues the transport until the next valid-address event. Adapter
            // ids other than 0 or 1 throw on the array index.
            return _ipAddressIsValid[adapterID] ? _ipAddress[adapterID] : string.Empty;
        }


        #region IP Polling
        private void StartPolling(short adapterID, long intervalInMs)
        {
            // The adapter id goes in as the timer state, boxed as a short, and TimerCallback
            // unboxes it. The first check runs after intervalInMs.
            AdapterTimer[adapterID] = new CTimer(TimerCallback, adapterID, intervalInMs);
        }

        private void StopPolling(short adapterID)
        {
            AdapterTimer[adapterID].Stop();
        }

        private void TimerCallback(object adapterID)
        {
            short _adapterID = (short)adapterID;
            CheckIP(_adapterID);

            // Once the address is valid it is rechecked every 300000 ms; while it is invalid,
            // every 10000 ms, so recovery is noticed sooner.
            if (_ipAddressIsValid[_adapterID])
                AdapterTimer[_adapterID].Reset(300000);
            else
                AdapterTimer[_adapterID].Reset(10000);
        }
        #endregion IP Polling

        private void CheckIP(short adapterID)
        {
            string tempIP = CrestronEthernetHelper.GetEthernetParameter(CrestronEthernetHelper.ETHERNET_PARAMETER_TO_GET.GET_CURRENT_IP_ADDRESS, adapterID);

            if (tempIP != _ipAddress[adapterID])
            {
                if (tempIP != null && tempIP != string.Empty && tempIP != "0.0.0.0" && !tempIP.StartsWith("169"))
                {
                    _ipAddress[adapterID] = tempIP;
                    _ipAddressIsValid[adapterID] = true;
                }
                else if (_ipAddressIsValid[adapterID])  // this stops the callback from being hit multiple times in the event the ip address is invalid
                {
                    if (tempIP != null)
                        _ipAddress[adapterID] = tempIP;
                    else
                        _ipAddress[adapterID] = "0.0.0.0";

                    _ipAddressIsValid[adapterID] = false;
                }
                else
                {
                    return;
                }

                IPAddressChangedParams handler = IPAddressChanged;

                if (handler != null)
                {
                    handler(_ipAddress[adapterID], adapterID, _ipAddressIsValid[adapterID]);
                }
            }
        }

        /// <summary>
        /// This method adds port forwards to the NAT.
        /// </summary>
        /// <param name="port">The port to forward.</param>
        /// <param name="adapterID">The adapter the port belongs to.</param>
        internal void AddPortForwarding(ushort port, ushort adapterID)
        {
            // if the processor doesn't have an additional router, abort adding the port forwarding.
            if (adapterID == 0 && _hasRouter)
            {
                List<CrestronEthernetHelper.PortForward> existingPortForwards = new List<CrestronEthernetHelper.PortForward>();
                CrestronEthernetHelper.ListPortForward(ref existingPortForwards);

                bool portforwardexists = false;

                foreach (CrestronEthernetHelper.PortForward pf in existingPortForwards)
                {
                    // don't add an existing port
                    if (pf.ExternalPort == port && pf.InternalPort == port && pf.IPAddress == _ipAddress[1])
                    {
                        portforwardexists = true;
                        break;
                    }

                    // check if the ports are stale and get rid of them before adding a new one
                    if (pf.ExternalPort == port && pf.InternalPort == port)
                    {
                        RemovePortForwarding(pf.ExternalPort);
                        break;
                    }
                }

                if (!portforwardexists)
                {
                    // The forward targets adapter 1's address, so it is added only after polling
                    // has found that address valid.
                    if (_ipAddressIsValid[1])
                    {
                        CrestronEthernetHelper.AddPortForwarding(port, port, _ipAddress[1], "TCP");
                    }
                    else
                    {
                        ErrorLog.Notice("CRPC Connection Helper - Ethernet Manager is unable to add port forwarding: Internal IP Address is Invalid");
                    }
                }
            }
        }

        internal void RemovePortForwarding(ushort port)
        {
            if (_hasRouter)
            {
                List<CrestronEthernetHelper.PortForward> existingPortForwards = new List<CrestronEthernetHelper.PortForward>();
                CrestronEthernetHelper.ListPortForward(ref existingPortForwards);
                foreach (CrestronEthernetHelper.PortForward pf in existingPortForwards)
                {
                    // Only the first forward whose external and internal ports both equal the
                    // given port is removed, whatever its address or protocol.
                    if (pf.ExternalPort == port && pf.InternalPort == port)
                    {
                        CrestronEthernetHelper.RemovePortForwarding(pf.ExternalPort, pf.InternalPort, pf.IPAddress, pf.IPProtocol);
                        break;
                    }
                }
            }
        }

        #endregion Methods
    }
}
