/*
 * Wire pair of a length-prefixed string followed by a bool.
 */
using proto.tuples;
using System.IO;

namespace proto.tuples
{
	public class str_bool: IRequestPacket
	{
		public string field_0;
		public bool field_1;
		
		public str_bool() {}
		
		public static str_bool Create(string field_0, bool field_1)
		{
			return new str_bool() {field_0=field_0, field_1=field_1};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(field_0);
			// BinaryWriter writes the bool as one byte, which ReadBoolean reads back.
			buf.writer.Write(field_1);
		}
		
		public static str_bool Read(BinaryReader buf)
		{
			str_bool __model = new str_bool();
			__model.field_0 = buf.ReadString();
			__model.field_1 = buf.ReadBoolean();
			return __model;
		}
	}
}
