/*
 * Byte codes for CIP packet types. HandleCipPacket switches on the request and data codes to
 * dispatch incoming packets.
 */
namespace Crestron.CRPC.CIPDirectTransport
{
    internal static class CIPPacketType
    {
        public const byte ConnectResponse   = 0x02;
        public const byte HeartbeatRequest  = 0x0d;
        public const byte HeartbeatResponse = 0x0e;
        public const byte CrpcConnect       = 0x13;
        public const byte CrpcData          = 0x14;
    }
}
