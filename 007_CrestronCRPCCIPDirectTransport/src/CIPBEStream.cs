/*
 * Big-endian (network byte order) versions of BinaryWriter and BinaryReader. Each override of the
 * 16-, 32- and 64-bit integer methods builds or takes apart the value one byte at a time through
 * the base single-byte Write and ReadByte, most significant byte first. Only these integer
 * overloads are overridden, so other types such as float, double, decimal and strings still use
 * the base classes' own encodings. A value written by the writer and read back by the reader at
 * the same width round-trips unchanged.
 */
using System;
using System.IO;
using System.Text;

namespace Crestron.CRPC.CIPDirectTransport
{
    /// <summary>
    /// Writer whose integer overloads emit the most significant byte first; every other Write
    /// overload is inherited unchanged from BinaryWriter.
    /// </summary>
    public class BEBinaryWriter : BinaryWriter
    {
        public BEBinaryWriter() : base()
        {
        }

        public BEBinaryWriter(Stream output) : base(output)
        {
        }

        public BEBinaryWriter(Stream output, Encoding encoding) : base(output, encoding)
        {
        }

        public override void Write(short value)
        {
            byte b;

            // The high byte goes out first: -2 (0xFFFE) is written as 0xFF and then 0xFE.
            b = (byte)((ushort)value >> 8);
            base.Write(b);

            b = (byte)(value & 0xff);
            base.Write(b);
        }

        public override void Write(ushort value)
        {
            byte b;

            b = (byte)(value >> 8);
            base.Write(b);

            b = (byte)(value & 0xff);
            base.Write(b);
        }

        public override void Write(int value)
        {
            byte b;

            // The arithmetic shift copies the sign bit into the upper bits, but the byte cast
            // keeps only the low eight, so negative values need no mask here. 0x12345678 is
            // written as 12 34 56 78, and -1 as four 0xFF bytes.
            b = (byte)(value  >> 24);
            base.Write(b);

            b = (byte)((value >> 16) & 0xff);
            base.Write(b);

            b = (byte)((value >> 8) & 0xff);
            base.Write(b);

            b = (byte)(value & 0xff);
            base.Write(b);
        }

        public override void Write(uint value)
        {
            byte b;

            b = (byte)(value  >> 24);
            base.Write(b);

            b = (byte)((value >> 16) & 0xff);
            base.Write(b);

            b = (byte)((value >>  8) & 0xff);
            base.Write(b);

            b = (byte)(value & 0xff);
            base.Write(b);
        }

        public override void Write(long value)
        {
            byte b;

            // Eight bytes go out, from bits 63..56 down to 7..0, so 0x0102030405060708 is written
            // as 01 02 03 04 05 06 07 08.
            b = (byte)(value  >> 56);
            base.Write(b);

            b = (byte)((value >> 48) & 0xff);
            base.Write(b);

            b = (byte)((value >> 40) & 0xff);
            base.Write(b);

            b = (byte)((value >> 32) & 0xff);
            base.Write(b);

            b = (byte)((value >> 24) & 0xff);
            base.Write(b);

            b = (byte)((value >> 16) & 0xff);
            base.Write(b);

            b = (byte)((value >> 8) & 0xff);
            base.Write(b);

            b = (byte)(value & 0xff);
            base.Write(b);
        }

        public override void Write(ulong value)
        {
            byte b;

            b = (byte)(value  >> 56);
            base.Write(b);

            b = (byte)((value >> 48) & 0xff);
            base.Write(b);

            b = (byte)((value >> 40) & 0xff);
            base.Write(b);

            b = (byte)((value >> 32) & 0xff);
            base.Write(b);

            b = (byte)((value >> 24) & 0xff);
            base.Write(b);

            b = (byte)((value >> 16) & 0xff);
            base.Write(b);

            b = (byte)((value >> 8) & 0xff);
            base.Write(b);

            b = (byte)(value & 0xff);
            base.Write(b);
        }
    }

    /// <summary>
    /// Reader that assembles integers from bytes in the order BEBinaryWriter writes them, first
    /// byte most significant.
    /// </summary>
    public class BEBinaryReader : BinaryReader
    {
        public BEBinaryReader(Stream input) : base(input)
        {
        }

        public BEBinaryReader(Stream input, Encoding encoding) : base(input, encoding)
        {
        }

        public override Int16 ReadInt16()
        {
            Int16 res = 0;
            byte b;

            // ReadByte throws EndOfStreamException if the stream ends before every byte has
            // arrived, so a short input never yields a partial value.
            b = base.ReadByte();
            // b << 8 is computed as an int of at most 0xFF00, and the narrowing cast keeps the low
            // 16 bits. A first byte of 0x80 or more therefore gives a negative result: bytes 0xFF
            // 0xFE read back as -2.
            res = (Int16)(b << 8);

            b = base.ReadByte();
            res |= b;

            return res;
        }

        public override UInt16 ReadUInt16()
        {
            UInt16 res = 0;
            byte b;

            b = base.ReadByte();
            res = (UInt16)(b << 8);

            b = base.ReadByte();
            res |= (UInt16)b;

            return res;
        }

        public override int ReadInt32()
        {
            int res = 0;
            byte b;

            b = base.ReadByte();
            // The first byte becomes bits 31..24, so a first byte of 0x80 or more gives a negative
            // int. Bytes 00 00 01 00 read as 256.
            res = (int)b << 24;

            b = base.ReadByte();
            res |= (int)(b << 16);

            b = base.ReadByte();
            res |= (int)(b << 8);

            b = base.ReadByte();
            res |= (int)b;

            return res;
        }

        public override uint ReadUInt32()
        {
            uint res = 0;
            byte b;

            b = base.ReadByte();
            res = ((uint)b) << 24;

            b = base.ReadByte();
            res |= ((uint)b << 16);

            b = base.ReadByte();
            res |= ((uint)b << 8);

            b = base.ReadByte();
            res |= (uint)b;

            return res;
        }

        public override long ReadInt64()
        {
            long res = 0;
            byte b;

            b = base.ReadByte();
            // Each byte is widened to long before shifting. An int shift uses only the low five
            // bits of the count, so shifting an int by 56 would not reach the upper bytes.
            res = (long)b << 56;

            b = base.ReadByte();
            res |= (long)b << 48;

            b = base.ReadByte();
            res |= (long)b << 40;

            b = base.ReadByte();
            res |= (long)b << 32;

            b = base.ReadByte();
            res |= (long)b << 24;

            b = base.ReadByte();
            res |= (long)b << 16;

            b = base.ReadByte();
            res |= (long)b << 8;

            b = base.ReadByte();
            res |= (long)b;

            return res;
        }

        public override ulong ReadUInt64()
        {
            ulong res = 0;
            byte b;

            b = base.ReadByte();
            // The same widening applies here: the byte is made a ulong before the shift so the
            // count of 56 places it in the top byte.
            res = (ulong)b << 56;

            b = base.ReadByte();
            res |= (ulong)b << 48;

            b = base.ReadByte();
            res |= (ulong)b << 40;

            b = base.ReadByte();
            res |= (ulong)b << 32;

            b = base.ReadByte();
            res |= (ulong)b << 24;

            b = base.ReadByte();
            res |= (ulong)b << 16;

            b = base.ReadByte();
            res |= (ulong)b << 8;

            b = base.ReadByte();
            res |= (ulong)b;

            return res;
        }
    }
}
