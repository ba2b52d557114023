/*
 * Wire pair of a double and a string, written and read in that order.
 */
using proto.tuples;
using System.IO;

namespace proto.tuples
{
	public class f_str: IRequestPacket
	{
		public double field_0;
		public string field_1;
		
		public f_str() {}
		
		/// <summary>
		/// DictIdx.ONE returns the double boxed as an object, and any other index returns the
		/// string.
		/// </summary>
		public object this[DictIdx idx] { get { return idx == DictIdx.ONE ? (object)field_0 : field_1; } }

		public static f_str Create(double field_0, string field_1)
		{
			return new f_str() {field_0=field_0, field_1=field_1};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(field_0);
			buf.writer.Write(field_1);
		}
		
		public static f_str Read(BinaryReader buf)
		{
			f_str __model = new f_str();
			__model.field_0 = buf.ReadDouble();
			__model.field_1 = buf.ReadString();
			return __model;
		}
	}
}
