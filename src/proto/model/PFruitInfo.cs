using System;
using System.Collections.Generic;
using proto;

namespace proto.model {
/// \~english
/// <summary>
/// Информация о фруктах
/// </summary>
/// \~russian
/// <summary>
/// Информация о фруктах
/// </summary>
public class PFruitInfo : IRequestPacket
{
	/// \~english
	/// Вид фрукта
	/// \~russian
	/// Вид фрукта
	public string fr_kind;

	/// \~english
	/// Цена без скидки
	/// \~russian
	/// Цена без скидки
	public PCost fr_price;

	/// \~english
	/// Количество фруктов для приобретения в магазине
	/// \~russian
	/// Количество фруктов для приобретения в магазине
	public int fr_count;

	/// \~english
	/// Список цен для продажи фруктов
	/// \~russian
	/// Список цен для продажи фруктов
	public List<PCost> fr_price_selling_order;

	public PFruitInfo () {}

	public static PFruitInfo Create(string fr_kind, PCost fr_price, int fr_count, List<PCost> fr_price_selling_order)
	{
		return new PFruitInfo
		{
			fr_kind = fr_kind,
			fr_price = fr_price,
			fr_count = fr_count,
			fr_price_selling_order = fr_price_selling_order,
		};
	}
	/// <summary>
	/// Wire order: kind, price, count, then the selling price list as a two-byte count and its
	/// items.
	/// </summary>
	public void Write(BinaryBuffer buf)
	{
		buf.writer.Write(fr_kind);
		// fr_price is written without a null check, so it must be set.
		fr_price.Write(buf);
		buf.writer.Write(fr_count);
		// A null selling list is sent as count 0 and arrives as an empty list.
		if (fr_price_selling_order != null)
		{
			buf.writer.Write((short)fr_price_selling_order.Count);
			for (int i = 0; i < fr_price_selling_order.Count; i++)
			{
				fr_price_selling_order[i].Write(buf);
			}
		}
		else
		{
			buf.writer.Write((short)0);
		}
	}

	/// <summary>
	/// The list keeps the order it was sent in, so index positions line up with the sender's list.
	/// </summary>
	public static PFruitInfo Read(BinaryReader buf)
	{
		var value = new PFruitInfo();
		value.fr_kind = buf.ReadString();
		value.fr_price = PCost.Read(buf);
		value.fr_count = buf.ReadInt32();
		{
			int count = buf.ReadUInt16();
			value.fr_price_selling_order = new List<PCost>(count);
			for (int i = 0; i < count; i++)
			{
				value.fr_price_selling_order.Add(PCost.Read(buf));
			}
		}
		return value;
	}
}
}
