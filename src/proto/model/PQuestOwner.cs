/*
 * Encodes a quest owner as the kind string followed by level and exp as ints. Read decodes the
 * same three fields in that order within one initializer.
 */
using proto;
using Plugins.Serialize;

namespace proto.model
{
	public class  PQuestOwner: IRequestPacket
	{
		public string kind;
		public int level;
		public int exp;
		
		public PQuestOwner()
		{
		}
		public static PQuestOwner Create(string kind, int level, int exp)
		{
			return new PQuestOwner() {kind = kind, level = level, exp = exp};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(kind);
			buf.writer.Write(level);
			buf.writer.Write(exp);
		}
		public static PQuestOwner Read(BinaryReader buf)
		{
			return new PQuestOwner() {kind = buf.ReadString(), level = buf.ReadInt32(), exp = buf.ReadInt32()};
		}
	}
}
