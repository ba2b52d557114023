/*
 * Encodes a seedbed placement as the nsb_kind string followed by a PPos. Read decodes them in the
 * same order, and neither field has a presence byte, so both must be non-null.
 */
using proto;
using Plugins.Serialize;

namespace proto.model
{
	public class  PNewSeedbed: IRequestPacket
	{
		public string nsb_kind;
		public PPos nsb_pos;
		
		public PNewSeedbed()
		{
		}
		public static PNewSeedbed Create(string nsb_kind, PPos nsb_pos)
		{
			return new PNewSeedbed() {nsb_kind = nsb_kind, nsb_pos = nsb_pos};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(nsb_kind);
			nsb_pos.Write(buf);
		}
		public static PNewSeedbed Read(BinaryReader buf)
		{
			return new PNewSeedbed() {nsb_kind = buf.ReadString(), nsb_pos = PPos.Read(buf)};
		}
	}
}
