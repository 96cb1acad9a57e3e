/*
 * Writing is passed straight to the packet, while reading happens in two steps: a generic read of
 * the header, then a typed packet that reuses the same reader for the payload. For a type it does
 * not recognise, it skips PacketLength payload bytes and returns null, so the next read starts at
 * the following header.
 */
using System.Net.Sockets;

namespace Crestron.CRPC.CIPDirectTransport
{
  internal static class CIPSerializer
  {
    public static void Serialize(CIPCommon packet, NetworkStream outStream)
    {
      packet.Serialize(outStream);
    }

    public static CIPCommon Deserialize(NetworkStream instream)
    {
      CIPCommon pkt = new CIPCommon();
      pkt.Deserialize(instream);
      pkt = DeserializeSpecificPacket(pkt);
      if (pkt != null)
        pkt.Deserialize(instream);

      return pkt;
    }

    private static CIPCommon DeserializeSpecificPacket(CIPCommon packet)
    {
      CIPCommon pkt = null;

      switch (packet.PacketType)
      {
        case CIPPacketType.ConnectResponse:
          pkt = new CIPConnectResponse(packet);
          break;
        case CIPPacketType.HeartbeatRequest:
          pkt = new CIPHeartbeatRequest(packet);
          break;
        case CIPPacketType.HeartbeatResponse:
          pkt = new CIPHeartbeatResponse(packet);
          break;
        case CIPPacketType.CrpcConnect:
          pkt = new CIPConnectRequest(packet);
          break;
        case CIPPacketType.CrpcData:
          pkt = new CIPData(packet);
          break;
        default:
          packet.Reader.ReadBytes(packet.PacketLength);
          break;
      }
      return pkt;
    }
  }
}
