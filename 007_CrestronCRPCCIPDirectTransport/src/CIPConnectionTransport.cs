/*
 * Serves one accepted TCP client. Its handler reads CIP packets from the network stream in a loop,
 * dispatches heartbeat, connect and data packets by type, and sends replies through
 * SerializePacket. The handle assigned by the server goes back to the client in the connect
 * response, and the remote IP and port are recorded as connection parameters. The loop has no stop
 * flag and ends only when reading or handling throws; the socket is then closed and the
 * disconnection is reported.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using Crestron.CRPC.Common;

namespace Crestron.CRPC.CIPDirectTransport
{
    class CIPConnectionTransport : CIPTransportBase
    {
        const int EXCEPTION_THROTTLE_MS = 3 * 1000;

        public CIPConnectionTransport(TcpClient tcpConnection, short connectionHandle, ILogger logger)
            : base(logger)
        {
            _tcpConnection   = tcpConnection;
            _connectionHandle = connectionHandle;

            _clientStream = _tcpConnection.GetStream();

            // The remote endpoint of an accepted TCP socket is an IPEndPoint, which is why this
            // cast is used to get the address and port.
            _connectionParameters["ip"] = ((IPEndPoint)tcpConnection.Client.RemoteEndPoint).Address.ToString();
            _connectionParameters["port"] = ((IPEndPoint)tcpConnection.Client.RemoteEndPoint).Port.ToString();
        }

        public override string Type
        {
            get { return "cip-direct/json-rpc"; }
        }

        /// <summary>
        /// Closing the TcpClient is how the handler loop is ended from outside, since that loop
        /// only exits through an exception.
        /// </summary>
        public void Stop()
        {
            _tcpConnection.Close();

            WriteToLog(LogLevel.Debug, "Transport {0} processed stop command", ToString());
        }

        protected override void ClientHandler()
        {
            WriteToLog(LogLevel.Debug, "Transport {0} client handler thread started", ToString());

            OnClientConnected();

            while (true)
            {
                try
                {
                    CIPCommon pkt = CIPSerializer.Deserialize(_clientStream);
                    // A null packet is skipped and reading continues.
                    if (pkt != null)
                    {
                        HandleCipPacket(pkt);
                        WriteToLog(LogLevel.Debug, "Transport {0} handled packet {1}", ToString(), pkt.ToString());
                    }
                }
                catch (SocketException e)
                {
                    WriteToLog(LogLevel.Error, "Transport {0} caught socket exception {1}, exiting", ToString(), e.ToString());
                    break;
                }
                catch (Exception e)
                {
                    // Any other failure also ends the loop, but only after a three-second pause.
                    WriteToLog(LogLevel.Error, "Transport {0} caught exception {1}", ToString(), e.ToString());
                    Thread.Sleep(EXCEPTION_THROTTLE_MS);
                    break;
                }
            }


            // The socket is closed on every exit path before disconnection is reported.
            _tcpConnection.Close();

            OnClientDisconnected();

            WriteToLog(LogLevel.Debug, "Transport {0} client handler thread exiting", ToString());
        }

        void HandleCipPacket(CIPCommon pkt)
        {
            // Packet types not listed here are ignored and get no reply.
            switch (pkt.PacketType)
            {
                case CIPPacketType.HeartbeatRequest:
                    OnCipHeartbeatRequest((CIPHeartbeatRequest)pkt);
                    break;
                case CIPPacketType.CrpcConnect:
                    OnCipConnect((CIPConnectRequest)pkt);
                    break;
                case CIPPacketType.CrpcData:
                    OnCipData((CIPData)pkt);
                    break;
            }
        }

        void OnCipHeartbeatRequest(CIPHeartbeatRequest pkt)
        {
            WriteToLog(LogLevel.Debug, "Transport {0} processing heartbeat", ToString());

            var rspPkt = new CIPHeartbeatResponse();
            // The reply echoes the request's Handler value.
            rspPkt.Handler = pkt.Handler;

            SerializePacket(rspPkt);
        }

        void OnCipConnect(CIPConnectRequest pkt)
        {
            WriteToLog(LogLevel.Debug, "Transport {0} processing cip connect", ToString());

            var rspPkt = new CIPConnectResponse();
              // The reply carries the handle the server assigned to this connection, not a value
              // taken from the request; Mode and Flags are fixed constants.
              rspPkt.Handler = _connectionHandle;
            rspPkt.Mode    = 0;
            rspPkt.Flags   = 0x7f;
            SerializePacket(rspPkt);
        }
    }
}
