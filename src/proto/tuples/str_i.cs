/*
 * Wire pair of a string and a four-byte int; PUserEvent uses it as the payload for tags 5 and 13.
 */
using proto.tuples;
using System.IO;

namespace proto.tuples
{
	public class str_i: IRequestPacket
	{
		public string field_0;
		public int field_1;
		
		public str_i() {}
		
		public static str_i Create(string field_0, int field_1)
		{
			return new str_i() {field_0=field_0, field_1=field_1};
		}
		
		public void Write(BinaryBuffer buf)
		{
			// field_0 must be non-null, because BinaryWriter throws on a null string.
			buf.writer.Write(field_0);
			buf.writer.Write(field_1);
		}
		
		public static str_i Read(BinaryReader buf)
		{
			str_i __model = new str_i();
			__model.field_0 = buf.ReadString();
			__model.field_1 = buf.ReadInt32();
			return __model;
		}
	}
}
