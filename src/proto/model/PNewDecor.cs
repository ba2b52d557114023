/*
 * Encodes a decor placement as the ndc_kind string followed by a PPos. Read mirrors Write's order,
 * and neither field has a presence byte, so both must be set.
 */
using proto;
using Plugins.Serialize;

namespace proto.model
{
	public class  PNewDecor: IRequestPacket
	{
		public string ndc_kind;
		public PPos ndc_pos;
		
		public PNewDecor()
		{
		}
		public static PNewDecor Create(string ndc_kind, PPos ndc_pos)
		{
			return new PNewDecor() {ndc_kind = ndc_kind, ndc_pos = ndc_pos};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(ndc_kind);
			ndc_pos.Write(buf);
		}
		public static PNewDecor Read(BinaryReader buf)
		{
			return new PNewDecor() {ndc_kind = buf.ReadString(), ndc_pos = PPos.Read(buf)};
		}
	}
}
