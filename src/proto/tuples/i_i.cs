/*
 * Wire pair of two ints, each written and read as four bytes in field order.
 */
using proto.tuples;
using System.IO;

namespace proto.tuples
{
	public class i_i: IRequestPacket
	{
		public int field_0;
		public int field_1;
		
		public i_i() {}
		
		public static i_i Create(int field_0, int field_1)
		{
			return new i_i() {field_0=field_0, field_1=field_1};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(field_0);
			buf.writer.Write(field_1);
		}
		
		/// <summary>
		/// Consumes exactly eight bytes from the stream.
		/// </summary>
		public static i_i Read(BinaryReader buf)
		{
			i_i __model = new i_i();
			__model.field_0 = buf.ReadInt32();
			__model.field_1 = buf.ReadInt32();
			return __model;
		}
	}
}
