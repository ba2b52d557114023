/*
 * Encodes an object record as the int obj_id, a PPos, the obj_kind string and a PObjSpec, whose
 * own tag byte decides what payload follows. No member has a presence byte, so obj_pos, obj_kind
 * and obj_spec must be set when writing.
 */
using proto;
using Plugins.Serialize;

namespace proto.model
{
	public class  PObj: IRequestPacket
	{
		public int obj_id;
		public PPos obj_pos;
		public string obj_kind;
		public PObjSpec obj_spec;
		
		public PObj()
		{
		}
		public static PObj Create(int obj_id, PPos obj_pos, string obj_kind, PObjSpec obj_spec)
		{
			return new PObj() {obj_id = obj_id, obj_pos = obj_pos, obj_kind = obj_kind, obj_spec = obj_spec};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(obj_id);
			obj_pos.Write(buf);
			buf.writer.Write(obj_kind);
			obj_spec.Write(buf);
		}
		public static PObj Read(BinaryReader buf)
		{
			return new PObj() {obj_id = buf.ReadInt32(), obj_pos = PPos.Read(buf), obj_kind = buf.ReadString(), obj_spec = PObjSpec.Read(buf)};
		}
	}
}
