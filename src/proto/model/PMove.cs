/*
 * Encodes a move as a PObjKind tag byte, the int m_id and a PPos. The nested types write
 * themselves into the same buffer, and Read decodes them in the same order.
 */
using proto;
using Plugins.Serialize;

namespace proto.model
{
	public class  PMove: IRequestPacket
	{
		public PObjKind m_kind;
		public int m_id;
		public PPos m_pos;
		
		public PMove()
		{
		}
		public static PMove Create(PObjKind m_kind, int m_id, PPos m_pos)
		{
			return new PMove() {m_kind = m_kind, m_id = m_id, m_pos = m_pos};
		}
		
		public void Write(BinaryBuffer buf)
		{
			m_kind.Write(buf);
			buf.writer.Write(m_id);
			m_pos.Write(buf);
		}
		public static PMove Read(BinaryReader buf)
		{
			return new PMove() {m_kind = PObjKind.Read(buf), m_id = buf.ReadInt32(), m_pos = PPos.Read(buf)};
		}
	}
}
