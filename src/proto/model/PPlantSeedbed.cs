/*
 * Encodes a planting request as the int ps_id followed by the ps_kind string. Read decodes the int
 * first and then the string, mirroring Write exactly.
 */
using proto;
using Plugins.Serialize;

namespace proto.model
{
	public class  PPlantSeedbed: IRequestPacket
	{
		public int ps_id;
		public string ps_kind;
		
		public PPlantSeedbed()
		{
		}
		public static PPlantSeedbed Create(int ps_id, string ps_kind)
		{
			return new PPlantSeedbed() {ps_id = ps_id, ps_kind = ps_kind};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(ps_id);
			buf.writer.Write(ps_kind);
		}
		public static PPlantSeedbed Read(BinaryReader buf)
		{
			return new PPlantSeedbed() {ps_id = buf.ReadInt32(), ps_kind = buf.ReadString()};
		}
	}
}
