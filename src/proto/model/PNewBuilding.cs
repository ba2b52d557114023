/*
 * Encodes a building placement as the nb_kind string followed by a PPos. Read decodes them in the
 * same order, and neither field may be null because no presence byte is written.
 */
using proto;
using Plugins.Serialize;

namespace proto.model
{
	public class  PNewBuilding: IRequestPacket
	{
		public string nb_kind;
		public PPos nb_pos;
		
		public PNewBuilding()
		{
		}
		public static PNewBuilding Create(string nb_kind, PPos nb_pos)
		{
			return new PNewBuilding() {nb_kind = nb_kind, nb_pos = nb_pos};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(nb_kind);
			nb_pos.Write(buf);
		}
		public static PNewBuilding Read(BinaryReader buf)
		{
			return new PNewBuilding() {nb_kind = buf.ReadString(), nb_pos = PPos.Read(buf)};
		}
	}
}
