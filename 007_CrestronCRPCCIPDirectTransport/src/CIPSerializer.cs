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
        case 0x02:
          pkt = new CIPConnectResponse(packet);
          break;
        case 0x0d:
          pkt = new CIPHeartbeatRequest(packet);
          break;
        case 0x0E:
          pkt = new CIPHeartbeatResponse(packet);
          break;
        case 0x13:
          pkt = new CIPConnectRequest(packet);
          break;
        case 0x14:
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
