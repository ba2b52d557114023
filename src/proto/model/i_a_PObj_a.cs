/*
 * Wire pair of an int and a list of PObj; the location parser uses the int to select a location
 * and the list as its objects. The list has a ushort count before it, and a null list is written
 * as count 0 and read back empty.
 */
using System;
using System.Collections.Generic;
using proto.tuples;
using System.IO;

namespace proto.model
{
	public class i_a_PObj_a: IRequestPacket
	{
		public int field_0;
		public List<PObj> field_1;
		
		public i_a_PObj_a() {}
		
		public static i_a_PObj_a Create(int field_0, List<PObj> field_1)
		{
			return new i_a_PObj_a() {field_0=field_0, field_1=field_1};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(field_0);
			if(field_1 == null){ buf.writer.Write((ushort)0);} else
			{
				buf.writer.Write((ushort)field_1.Count);
				for(int __i=0; __i<field_1.Count; ++__i)
				{
					field_1[__i].Write(buf);
				}
			}
		}
		
		public static i_a_PObj_a Read(BinaryReader buf)
		{
			i_a_PObj_a __model = new i_a_PObj_a();
			__model.field_0 = buf.ReadInt32();
			{
				// The count is a ushort, so at most 65535 objects follow it.
				int __len = buf.ReadUInt16();
				__model.field_1 = new List<PObj>(__len);
				for(int __i=0; __i<__len; ++__i)
				{
					__model.field_1.Add(PObj.Read(buf));
				}
			}
			return __model;
		}
	}
}
