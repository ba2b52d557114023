/*
 * Encodes a position as three ints, written and read in the order field_0, field_1, field_2. Read
 * uses one object initializer, which evaluates its assignments left to right.
 */
using proto;
using Plugins.Serialize;

namespace proto.model
{
	public class  PPos: IRequestPacket
	{
		public int field_0;
		public int field_1;
		public int field_2;
		
		public PPos()
		{
		}
		public static PPos Create(int field_0, int field_1, int field_2)
		{
			return new PPos() {field_0 = field_0, field_1 = field_1, field_2 = field_2};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(field_0);
			buf.writer.Write(field_1);
			buf.writer.Write(field_2);
		}
		public static PPos Read(BinaryReader buf)
		{
			return new PPos() {field_0 = buf.ReadInt32(), field_1 = buf.ReadInt32(), field_2 = buf.ReadInt32()};
		}
	}
}
