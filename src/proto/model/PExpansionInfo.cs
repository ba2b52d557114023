using System;
using System.Collections.Generic;
using proto;

namespace proto.model {
/// \~english
/// <summary>
/// Инфо для расширения карты
/// </summary>
/// \~russian
/// <summary>
/// Инфо для расширения карты
/// </summary>
public class PExpansionInfo : IRequestPacket
{
	/// \~english
	/// Индекс расширения
	/// \~russian
	/// Индекс расширения
	public int ex_id;

	/// \~english
	/// Список требований для расширения
	/// \~russian
	/// Список требований для расширения
	public List<PRequirements> ex_requirements;

	/// \~english
	/// Цена для разблокировки
	/// \~russian
	/// Цена для разблокировки
	public List<PCost> ex_unlock_price;

	/// \~english
	/// Список типов объектов доступных для покупки за ресурсы
	/// \~russian
	/// Список типов объектов доступных для покупки за ресурсы
	public List<string> ex_content;

	public PExpansionInfo () {}

	public static PExpansionInfo Create(int ex_id, List<PRequirements> ex_requirements, List<PCost> ex_unlock_price, List<string> ex_content)
	{
		return new PExpansionInfo
		{
			ex_id = ex_id,
			ex_requirements = ex_requirements,
			ex_unlock_price = ex_unlock_price,
			ex_content = ex_content,
		};
	}
	/// <summary>
	/// Wire order: id, requirements, unlock prices, content kinds. Each list is a two-byte count
	/// followed by its items.
	/// </summary>
	public void Write(BinaryBuffer buf)
	{
		buf.writer.Write(ex_id);
		// A null list in any of the three positions is sent as count 0.
		if (ex_requirements != null)
		{
			buf.writer.Write((short)ex_requirements.Count);
			for (int i = 0; i < ex_requirements.Count; i++)
			{
				ex_requirements[i].Write(buf);
			}
		}
		else
		{
			buf.writer.Write((short)0);
		}
		if (ex_unlock_price != null)
		{
			buf.writer.Write((short)ex_unlock_price.Count);
			for (int i = 0; i < ex_unlock_price.Count; i++)
			{
				ex_unlock_price[i].Write(buf);
			}
		}
		else
		{
			buf.writer.Write((short)0);
		}
		// Content items are plain strings, each read back with ReadString.
		if (ex_content != null)
		{
			buf.writer.Write((short)ex_content.Count);
			for (int i = 0; i < ex_content.Count; i++)
			{
				buf.writer.Write(ex_content[i]);
			}
		}
		else
		{
			buf.writer.Write((short)0);
		}
	}

	/// <summary>
	/// Returns three non-null lists. Their order must match Write, because the counts carry no type
	/// marker.
	/// </summary>
	public static PExpansionInfo Read(BinaryReader buf)
	{
		var value = new PExpansionInfo();
		value.ex_id = buf.ReadInt32();
		{
			int count = buf.ReadUInt16();
			value.ex_requirements = new List<PRequirements>(count);
			for (int i = 0; i < count; i++)
			{
				value.ex_requirements.Add(PRequirements.Read(buf));
			}
		}
		{
			int count = buf.ReadUInt16();
			value.ex_unlock_price = new List<PCost>(count);
			for (int i = 0; i < count; i++)
			{
				value.ex_unlock_price.Add(PCost.Read(buf));
			}
		}
		{
			int count = buf.ReadUInt16();
			value.ex_content = new List<string>(count);
			for (int i = 0; i < count; i++)
			{
				value.ex_content.Add(buf.ReadString());
			}
		}
		return value;
	}
}
}
