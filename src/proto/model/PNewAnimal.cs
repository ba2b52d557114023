/*
 * Encodes an animal placement as a kind string followed by a PPos. Read decodes the string first
 * and then the position, matching Write, and neither field has a presence byte.
 */
using proto;
using Plugins.Serialize;

namespace proto.model
{
	public class  PNewAnimal: IRequestPacket
	{
		public string na_kind;
		public PPos na_pos;
		
		public PNewAnimal()
		{
		}
		public static PNewAnimal Create(string na_kind, PPos na_pos)
		{
			return new PNewAnimal() {na_kind = na_kind, na_pos = na_pos};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(na_kind);
			na_pos.Write(buf);
		}
		public static PNewAnimal Read(BinaryReader buf)
		{
			return new PNewAnimal() {na_kind = buf.ReadString(), na_pos = PPos.Read(buf)};
		}
	}
}
