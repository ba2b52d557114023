/*
 * Encodes an object category as a single tag byte with no payload, using the same 0 to 4 numbering
 * as PObjId's tags.
 */
using proto;
using Plugins.Serialize;

namespace proto.model
{
	public class  PObjKind: IRequestPacket
	{
		public const uint O_KDECOR = 4u;
		public const uint O_KGARBAGE = 3u;
		public const uint O_KSEEDBED = 2u;
		public const uint O_KANIMAL = 1u;
		public const uint O_KBUILDING = 0u;
		public uint variance;
		public PObjKind()
		{
		}
		public static PObjKind Create(uint variance)
		{
			return new PObjKind() {variance = variance};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write((byte)variance);
		}
		public static PObjKind Read(BinaryReader buf)
		{
			// Read does not check the tag against the constants, so any byte from 0 to 255 is
			// accepted into variance.
			return new PObjKind() {variance = buf.ReadByte()};
		}
	}
}
