/*
 * Defines the CIP packet types and their binary layout: a header of a type byte and a UInt16
 * payload length, followed by a payload specific to the type. Serialize and Deserialize create a
 * packet's writer or reader once and then call the virtual SerializeInternal or
 * DeserializeInternal. On write, each subclass writes the header through the base and then its own
 * fields. On read, a plain CIPCommon reads the header, and a subclass built with the copy
 * constructor reads only the payload through that same reader.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace Crestron.CRPC.CIPDirectTransport
{
  public class CIPCommon
  {
    public Byte PacketType;
    public UInt16 PacketLength;

    protected BinaryReader _reader;
    protected BinaryWriter _writer;

    public override string ToString()
    {
      return string.Format("CIP Type: {0}, Length: {1}", PacketType, PacketLength);
    }

    public BinaryReader Reader
    {
      get { return _reader; }
    }

    public BinaryWriter Writer
    {
      get { return _writer; }
    }

    public CIPCommon()
    {
      
    }

    /// <summary>
    /// The reader and writer are copied along with the header so the typed packet keeps reading
    /// from the reader that consumed the header; because _reader is already set, Deserialize goes
    /// straight to the payload.
    /// </summary>
    public CIPCommon(CIPCommon basePacket)
    {
      this._reader = basePacket.Reader;
      this._writer = basePacket.Writer;
      this.PacketType = basePacket.PacketType;
      this.PacketLength = basePacket.PacketLength;
    }

    public void Serialize(NetworkStream outStream)
    {
      if (_writer == null)
      {
        Encoding binaryEncoding = System.Text.Encoding.GetEncoding(28591);
        if (BitConverter.IsLittleEndian)
          _writer = new BEBinaryWriter(outStream, binaryEncoding);
        else
          _writer = new BinaryWriter(outStream, binaryEncoding);
      }
      SerializeInternal(outStream);
      _writer.Flush();
    }

    public void Deserialize(NetworkStream inStream)
    {
      if (_reader == null)
      {
        Encoding binaryEncoding = System.Text.Encoding.GetEncoding(28591);
        if (BitConverter.IsLittleEndian)
          _reader = new BEBinaryReader(inStream, binaryEncoding);
        else
          _reader = new BinaryReader(inStream, binaryEncoding);
      }
      DeserializeInternal(inStream);
    }

    public virtual void SerializeInternal(NetworkStream outStream)
    {
      // A zero length is rejected before anything is written, so a subclass whose constructor
      // leaves PacketLength at 0 must set it before calling this, as CIPConnectRequest and CIPData
      // do.
      if (PacketLength == 0)
        throw new Exception("Invalid length for CIP packet");
      
      _writer.Write(PacketType);
      _writer.Write(PacketLength);
    }

    public virtual void DeserializeInternal(NetworkStream inStream)
    {
      PacketType = _reader.ReadByte();
      PacketLength = _reader.ReadUInt16();
    }
  }

  public class CIPHeartbeatRequest : CIPCommon
  {
    public Int16 Handler;

    public CIPHeartbeatRequest():base()
    {
      PacketType = CIPPacketType.HeartbeatRequest;
      // PacketLength counts payload bytes only, here the Int16 handle; the header bytes are not
      // included.
      PacketLength = 2;
    }

    public CIPHeartbeatRequest(CIPCommon basePacket):base(basePacket)
    {
    }

    public override void SerializeInternal(NetworkStream outStream)
    {
      base.SerializeInternal(outStream);
      Writer.Write(Handler);
    }

    /// <summary>
    /// Reads only the payload, because the header was already read by the CIPCommon that the
    /// serializer built first.
    /// </summary>
    public override void DeserializeInternal(NetworkStream inStream)
    {
      Handler = Reader.ReadInt16();
    }
  }

  public class CIPHeartbeatResponse : CIPCommon
  {
    public Int16 Handler;

    public CIPHeartbeatResponse() : base()
    {
      PacketType = CIPPacketType.HeartbeatResponse;
      PacketLength = 2;
    }

    public CIPHeartbeatResponse(CIPCommon basePacket):base(basePacket)
    {
    }

    public override void SerializeInternal(NetworkStream outStream)
    {
      base.SerializeInternal(outStream);
      Writer.Write(Handler);
    }

    public override void DeserializeInternal(NetworkStream inStream)
    {
      Handler = Reader.ReadInt16();
    }
  }

  public class CIPConnectRequest : CIPCommon
  {
    private const int PAYLOAD_LENGTH = 10;
    public UInt16 DestinationCID;
    public UInt16 PortNumber;
    public byte Mode;
    public byte ConnectionFlags;
    public UInt16 Timeout;
    public UInt16 Type;
    public string Name;

    public CIPConnectRequest()
      : base()
    {
      PacketType = CIPPacketType.CrpcConnect;
    }

    public CIPConnectRequest(CIPCommon basePacket)
      : base(basePacket)
    {
    }

    public override void SerializeInternal(NetworkStream outStream)
    {
      byte[] strBytes = System.Text.Encoding.UTF8.GetBytes(Name);
      // The length is the 10 fixed payload bytes (UInt16, UInt16, byte, byte, UInt16, UInt16) plus
      // the UTF-8 byte count of Name; for "dummy" that is 10 + 5 = 15.
      PacketLength = (ushort)(PAYLOAD_LENGTH + strBytes.Length);
          
      base.SerializeInternal(outStream);
      Writer.Write(DestinationCID);
      Writer.Write(PortNumber);
      Writer.Write(Mode);
      Writer.Write(ConnectionFlags);
      Writer.Write(Timeout);
      Writer.Write(Type);
      // Name is written as raw bytes with no length prefix or terminator, so the reading side
      // works out its size from PacketLength.
      Writer.Write(strBytes);
    }

    public override void DeserializeInternal(NetworkStream inStream)
    {
      DestinationCID = Reader.ReadUInt16();
      PortNumber = Reader.ReadUInt16();
      Mode = Reader.ReadByte();
      ConnectionFlags = Reader.ReadByte();
      Timeout = Reader.ReadUInt16();
      Type = Reader.ReadUInt16();
      // The name gets whatever PacketLength leaves after the 10 fixed bytes, for example 15 − 10 =
      // 5.
      int len = (PacketLength - PAYLOAD_LENGTH);
      char[] chars = Reader.ReadChars(len);
      Name = new String(chars);
    }
  }

  public class CIPConnectResponse : CIPCommon
  {
    public Int16 Handler;
    public byte Mode;
    public byte Flags;

    public CIPConnectResponse() : base()
    {
      PacketType = CIPPacketType.ConnectResponse;
      PacketLength = 4;
    }

    public CIPConnectResponse(CIPCommon basePacket)
      : base(basePacket)
    {
    }

    public override void SerializeInternal(NetworkStream outStream)
    {
      base.SerializeInternal(outStream);
      Writer.Write(Handler);
      Writer.Write(Mode);
      Writer.Write(Flags);
    }

    public override void DeserializeInternal(NetworkStream inStream)
    {
      Handler = Reader.ReadInt16();
      Mode = Reader.ReadByte();
      Flags = Reader.ReadByte();
    }
  }

  public class CIPData : CIPCommon
  {
    public const int PAYLOAD_LENGTH = 1;
    /// <summary>
    /// 65534 data bytes plus the flags byte give a PacketLength of 65535, the largest value a
    /// UInt16 holds.
    /// </summary>
    public const ushort MAX_PACKET = 65534;
    public byte Flags;
    public byte[] DataBytes;

    public CIPData(CIPCommon basePacket)
      : base(basePacket)
    {
    }

    public CIPData()
    {
      PacketType = CIPPacketType.CrpcData;
    }

    public override void SerializeInternal(NetworkStream outStream)
    {
      // Null or empty data writes nothing at all, not even a header.
      if (DataBytes != null && DataBytes.Length > 0)
      {
        PacketLength = (ushort)(PAYLOAD_LENGTH + DataBytes.Length);
        base.SerializeInternal(outStream);
        Writer.Write(Flags);
        Writer.Write(DataBytes);
      }
    }

    public override void DeserializeInternal(NetworkStream inStream)
    {
      Flags = Reader.ReadByte();
      // The payload size is PacketLength minus the flags byte, so a length of 65535 reads 65534
      // data bytes.
      int len = PacketLength - PAYLOAD_LENGTH;
      DataBytes = Reader.ReadBytes(len);
    }
  }
}
