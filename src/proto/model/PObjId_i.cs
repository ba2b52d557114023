/*
 * Pairs a PObjId with an int. The identifier's tag byte and int come first, then field_1, and Read
 * decodes them in the same order.
 */
using proto;
using Plugins.Serialize;

namespace proto.model
{
	public class  PObjId_i: IRequestPacket
	{
		public PObjId field_0;
		public int field_1;
		
		public PObjId_i()
		{
		}
		public static PObjId_i Create(PObjId field_0, int field_1)
		{
			return new PObjId_i() {field_0 = field_0, field_1 = field_1};
		}
		
		public void Write(BinaryBuffer buf)
		{
			field_0.Write(buf);
			buf.writer.Write(field_1);
		}
		public static PObjId_i Read(BinaryReader buf)
		{
			return new PObjId_i() {field_0 = PObjId.Read(buf), field_1 = buf.ReadInt32()};
		}
	}
}
