/*
 * Reads strings prefixed by a signed 16-bit length instead of the base class's 7-bit encoded
 * length, decoding the bytes as UTF-8.
 */
using System.IO;
using System.Text;

namespace proto
{
    public class BinaryReader : System.IO.BinaryReader
    {
        public BinaryReader(Stream stream) : base(stream) { }

        public override string ReadString()
        {
            short num = this.ReadInt16();
            byte[] buffer = this.ReadBytes(num);
            string r = Encoding.UTF8.GetString(buffer);
            return r;
        }
    }
}
