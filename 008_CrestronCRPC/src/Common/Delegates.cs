/*
 * Defines two handler shapes: raw bytes received on a client transport, and events whose arguments
 * derive from CrpcEventArgs.
 */
using System;

namespace Crestron.CRPC.Common
{
    public delegate void ReceivedEvent(IClientTransportLayer clientTransportLayer, Byte[] receivedData);

    public delegate void CrpcEventHandler<T>(object sender, T args) where T : CrpcEventArgs;
}
