/*
 * Encodes global quest data as a 2-byte id, an optional desc behind a presence byte, and history
 * and avatar as plain strings with no presence byte.
 */
using proto;
using Plugins.Serialize;

namespace proto.model
{
	public class  PQuestGlobalInfo: IRequestPacket
	{
		public uint id;
		public string desc;
		public string history;
		public string avatar;
		
		public PQuestGlobalInfo()
		{
		}
		public static PQuestGlobalInfo Create(uint id, string desc, string history, string avatar)
		{
			return new PQuestGlobalInfo() {id = id, desc = desc, history = history, avatar = avatar};
		}
		
		public void Write(BinaryBuffer buf)
		{
			// id is narrowed to 16 bits and read back as UInt16, so 0 to 65535 round-trip; for
			// example, 70000 comes back as 4464.
			buf.writer.Write((short)id);
			if (desc != null)
			{
				buf.writer.Write((byte)1);
				buf.writer.Write(desc);
			}
			else
			{
				buf.writer.Write((byte)0);
			}
			buf.writer.Write(history);
			buf.writer.Write(avatar);
		}
		public static PQuestGlobalInfo Read(BinaryReader buf)
		{
			var result = new PQuestGlobalInfo();
			result.id = buf.ReadUInt16();
			if (buf.ReadByte() == 1)
			{
				result.desc = buf.ReadString();
			}
			else
			{
				result.desc = null;
			}
			result.history = buf.ReadString();
			result.avatar = buf.ReadString();
			
			return result;
		}
	}
}
