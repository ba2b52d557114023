/*
 * Wire pair of a string and an unsigned number sent as one byte; PUser keeps a list of these for
 * friend actions.
 */
using proto.tuples;
using System.IO;

namespace proto.tuples
{
	public class str_ub: IRequestPacket
	{
		public string field_0;
		public uint field_1;
		
		public str_ub() {}
		
		public static str_ub Create(string field_0, uint field_1)
		{
			return new str_ub() {field_0=field_0, field_1=field_1};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(field_0);
			// Only the low byte is sent, so 256 reads back as 0 and 300 as 44.
			buf.writer.Write((byte)field_1);
		}
		
		public static str_ub Read(BinaryReader buf)
		{
			str_ub __model = new str_ub();
			__model.field_0 = buf.ReadString();
			__model.field_1 = buf.ReadByte();
			return __model;
		}
	}
}
