/*
 * Holds family and subfamily numbers with a writer over an in-memory stream; bytes flushes the
 * writer and copies out all written data.
 */
using System.IO;

namespace proto
{
	public class BinaryBuffer
	{
		public uint family;
		public uint subfamily;
		public readonly System.IO.BinaryWriter writer = new Plugins.Serialize.BinaryWriter(new MemoryStream());

		public byte[] bytes {
			get {
				writer.Flush();
				return (writer.BaseStream as MemoryStream).ToArray();
			}
		}
	}
}
