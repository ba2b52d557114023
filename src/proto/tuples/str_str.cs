/*
 * Wire pair of two length-prefixed strings; the authorization request builds one from a uid and a
 * token.
 */
using proto.tuples;
using System.IO;

namespace proto.tuples
{
	public class str_str: IRequestPacket
	{
		public string field_0;
		public string field_1;
		
		public str_str() {}
		
		public static str_str Create(string field_0, string field_1)
		{
			return new str_str() {field_0=field_0, field_1=field_1};
		}
		
		public void Write(BinaryBuffer buf)
		{
			// Both fields must be non-null when written, because BinaryWriter throws on null
			// strings.
			buf.writer.Write(field_0);
			buf.writer.Write(field_1);
		}
		
		public static str_str Read(BinaryReader buf)
		{
			str_str __model = new str_str();
			__model.field_0 = buf.ReadString();
			__model.field_1 = buf.ReadString();
			return __model;
		}
	}
}
