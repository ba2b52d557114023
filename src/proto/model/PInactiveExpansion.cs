using System;
using System.Collections.Generic;
using proto;

namespace proto.model {
/// \~english
/// <summary>
/// Неактивное расширение (серверное)
/// </summary>
/// \~russian
/// <summary>
/// Неактивное расширение (серверное)
/// </summary>
public class PInactiveExpansion : IRequestPacket
{
	/// \~english
	/// Идентификатор расширения
	/// \~russian
	/// Идентификатор расширения
	public int iex_id;

	/// \~english
	/// Список объектов на расширении
	/// \~russian
	/// Список объектов на расширении
	public List<PObj> iex_objs;

	/// \~english
	/// Позиция выхода врат после окончания строительства расширения 
	/// \~russian
	/// Позиция выхода врат после окончания строительства расширения 
	public List<PPos> iex_pos;

	/// \~english
	/// Блокируемые позиции
	/// \~russian
	/// Блокируемые позиции
	public List<PPos> iex_block_pos;

	public PInactiveExpansion () {}

	public static PInactiveExpansion Create(int iex_id, List<PObj> iex_objs, List<PPos> iex_pos, List<PPos> iex_block_pos)
	{
		return new PInactiveExpansion
		{
			iex_id = iex_id,
			iex_objs = iex_objs,
			iex_pos = iex_pos,
			iex_block_pos = iex_block_pos,
		};
	}
	/// <summary>
	/// Wire order: id, objects, gate positions, blocked positions. Each list is a two-byte count
	/// followed by its items.
	/// </summary>
	public void Write(BinaryBuffer buf)
	{
		buf.writer.Write(iex_id);
		// Any null list is written as count 0. The reader then builds an empty list.
		if (iex_objs != null)
		{
			buf.writer.Write((short)iex_objs.Count);
			for (int i = 0; i < iex_objs.Count; i++)
			{
				iex_objs[i].Write(buf);
			}
		}
		else
		{
			buf.writer.Write((short)0);
		}
		// iex_pos and iex_block_pos have the same item type. Swapping their order would not fail,
		// but would silently exchange their meaning.
		if (iex_pos != null)
		{
			buf.writer.Write((short)iex_pos.Count);
			for (int i = 0; i < iex_pos.Count; i++)
			{
				iex_pos[i].Write(buf);
			}
		}
		else
		{
			buf.writer.Write((short)0);
		}
		if (iex_block_pos != null)
		{
			buf.writer.Write((short)iex_block_pos.Count);
			for (int i = 0; i < iex_block_pos.Count; i++)
			{
				iex_block_pos[i].Write(buf);
			}
		}
		else
		{
			buf.writer.Write((short)0);
		}
	}

	/// <summary>
	/// All three lists come back non-null and keep the sender's order.
	/// </summary>
	public static PInactiveExpansion Read(BinaryReader buf)
	{
		var value = new PInactiveExpansion();
		value.iex_id = buf.ReadInt32();
		{
			int count = buf.ReadUInt16();
			value.iex_objs = new List<PObj>(count);
			for (int i = 0; i < count; i++)
			{
				value.iex_objs.Add(PObj.Read(buf));
			}
		}
		{
			int count = buf.ReadUInt16();
			value.iex_pos = new List<PPos>(count);
			for (int i = 0; i < count; i++)
			{
				value.iex_pos.Add(PPos.Read(buf));
			}
		}
		{
			int count = buf.ReadUInt16();
			value.iex_block_pos = new List<PPos>(count);
			for (int i = 0; i < count; i++)
			{
				value.iex_block_pos.Add(PPos.Read(buf));
			}
		}
		return value;
	}
}
}
