using System.IO;
using System.Text;

namespace UGenEx
{
	/// <summary>
	/// Reads little-endian values from a byte stream. A string is a 16-bit byte count followed by
	/// that many UTF-8 bytes.
	/// </summary>
	public class ByteStreamReader
	{
		private readonly BinaryReader reader;

		public ByteStreamReader(Stream stream)
		{
			reader = new BinaryReader(stream, Encoding.UTF8);
		}

		public byte ReadByte()
		{
			return reader.ReadByte();
		}

		public int ReadS16()
		{
			return reader.ReadInt16();
		}

		public int ReadS32()
		{
			return reader.ReadInt32();
		}

		public string ReadString()
		{
			int length = reader.ReadUInt16();
			return Encoding.UTF8.GetString(reader.ReadBytes(length));
		}
	}
}
