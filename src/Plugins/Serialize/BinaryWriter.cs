/*
 * Writes strings as a 16-bit byte count followed by their UTF-8 bytes, in place of the base's
 * 7-bit encoded length.
 */
using System.IO;
using System.Text;

namespace Plugins.Serialize
{
	public class BinaryWriter : System.IO.BinaryWriter
	{
		public BinaryWriter(Stream stream) : base(stream) { }

		public override void Write(string value)
		{
			byte[] buffer = Encoding.UTF8.GetBytes(value);
			Write((short)buffer.Length);
			Write(buffer);
		}
	}
}
