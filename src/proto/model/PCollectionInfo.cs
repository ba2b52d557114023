using System;
using System.Collections.Generic;
using proto;

namespace proto.model {
/// \~english
/// <summary>
/// Информация о сборе ресурсов
/// </summary>
/// \~russian
/// <summary>
/// Информация о сборе ресурсов
/// </summary>
public class PCollectionInfo : IRequestPacket
{
	/// \~english
	/// Тип ресурса
	/// \~russian
	/// Тип ресурса
	public string cl_kind;

	/// \~english
	/// Идентификикаторы собираемых элементов
	/// \~russian
	/// Идентификикаторы собираемых элементов
	public List<string> cl_elements;

	/// \~english
	/// Возвращаемые ресурсы при отмене
	/// \~russian
	/// Возвращаемые ресурсы при отмене
	public List<PCost> cl_reward;

	public PCollectionInfo () {}

	public static PCollectionInfo Create(string cl_kind, List<string> cl_elements, List<PCost> cl_reward)
	{
		return new PCollectionInfo
		{
			cl_kind = cl_kind,
			cl_elements = cl_elements,
			cl_reward = cl_reward,
		};
	}
	/// <summary>
	/// Wire order: kind, element ids (count, then strings), rewards (count, then PCost entries).
	/// Read relies on this order.
	/// </summary>
	public void Write(BinaryBuffer buf)
	{
		buf.writer.Write(cl_kind);
		// A null id list is written as count 0, and the reader turns it into an empty list.
		if (cl_elements != null)
		{
			buf.writer.Write((short)cl_elements.Count);
			for (int i = 0; i < cl_elements.Count; i++)
			{
				buf.writer.Write(cl_elements[i]);
			}
		}
		else
		{
			buf.writer.Write((short)0);
		}
		// Same rule for rewards: null and empty both arrive as an empty list.
		if (cl_reward != null)
		{
			buf.writer.Write((short)cl_reward.Count);
			for (int i = 0; i < cl_reward.Count; i++)
			{
				cl_reward[i].Write(buf);
			}
		}
		else
		{
			buf.writer.Write((short)0);
		}
	}

	/// <summary>
	/// Both lists come back non-null. Each count is read as an unsigned two-byte value before its
	/// items.
	/// </summary>
	public static PCollectionInfo Read(BinaryReader buf)
	{
		var value = new PCollectionInfo();
		value.cl_kind = buf.ReadString();
		{
			int count = buf.ReadUInt16();
			value.cl_elements = new List<string>(count);
			for (int i = 0; i < count; i++)
			{
				value.cl_elements.Add(buf.ReadString());
			}
		}
		{
			int count = buf.ReadUInt16();
			value.cl_reward = new List<PCost>(count);
			for (int i = 0; i < count; i++)
			{
				value.cl_reward.Add(PCost.Read(buf));
			}
		}
		return value;
	}
}
}
