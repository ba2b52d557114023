/*
 * Wire pair of a string and a double time value, written and read in that order.
 */
using proto.tuples;
using System.IO;

namespace proto.tuples
{
	public class str_time: IRequestPacket
	{
		public string field_0;
		public double field_1;
		
		public str_time() {}
		
		public static str_time Create(string field_0, double field_1)
		{
			return new str_time() {field_0=field_0, field_1=field_1};
		}
		
		public void Write(BinaryBuffer buf)
		{
			// The double takes eight bytes after the string's length prefix and characters.
			buf.writer.Write(field_0);
			buf.writer.Write(field_1);
		}
		
		public static str_time Read(BinaryReader buf)
		{
			str_time __model = new str_time();
			__model.field_0 = buf.ReadString();
			__model.field_1 = buf.ReadDouble();
			return __model;
		}
	}
}
