/*
 * Encodes a plant definition as a kind string, a grow time as a double, a PRequirements block and
 * a PCost harvest block, with no presence bytes. Read builds the object in one initializer whose
 * assignments run left to right, which keeps the read order equal to the write order.
 */
using proto;
using Plugins.Serialize;

namespace proto.model
{
	public class  PPlantInfo: IRequestPacket
	{
		public string pl_kind;
		public double pl_grow_time;
		public PRequirements pl_requirements;
		public PCost pl_harvest;
		
		public PPlantInfo()
		{
		}
		public static PPlantInfo Create(string pl_kind, double pl_grow_time, PRequirements pl_requirements, PCost pl_harvest)
		{
			return new PPlantInfo() {pl_kind = pl_kind, pl_grow_time = pl_grow_time, pl_requirements = pl_requirements, pl_harvest = pl_harvest};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(pl_kind);
			buf.writer.Write(pl_grow_time);
			pl_requirements.Write(buf);
			pl_harvest.Write(buf);
		}
		public static PPlantInfo Read(BinaryReader buf)
		{
			return new PPlantInfo() {pl_kind = buf.ReadString(), pl_grow_time = buf.ReadDouble(), pl_requirements = PRequirements.Read(buf), pl_harvest = PCost.Read(buf)};
		}
	}
}
