using System;
using System.Collections.Generic;
using proto;

namespace proto.model {
/// \~english
/// <summary>
/// Декор (игровой)
/// </summary>
/// \~russian
/// <summary>
/// Декор (игровой)
/// </summary>
public class PDecorInfo : IRequestPacket
{
	/// \~english
	/// Тип предмета
	/// \~russian
	/// Тип предмета
	public string dc_kind;

	/// \~english
	/// Размер по X
	/// \~russian
	/// Размер по X
	public int dc_size_0;

	/// \~english
	/// Размер по Y
	/// \~russian
	/// Размер по Y
	public int dc_size_1;

	/// \~english
	/// Цена
	/// \~russian
	/// Цена
	public PCost dc_price;

	/// \~english
	/// Возможно ли приобретение предмета за ресурсы 
	/// \~russian
	/// Возможно ли приобретение предмета за ресурсы 
	public bool dc_can_buy;

	/// \~english
	/// Порядок предмета в списке магазина среди предметов, которые можно приобрести
	/// \~russian
	/// Порядок предмета в списке магазина среди предметов, которые можно приобрести
	public uint dc_order;

	/// \~english
	/// Имя пакета для покупки за реальные деньги
	/// \~russian
	/// Имя пакета для покупки за реальные деньги
	public string dc_pack_name;

	/// \~english
	/// Цена для продажы
	/// \~russian
	/// Цена для продажы
	public PCost dc_sell_price;

	public List<PRequirements> dc_requirements;

	public PDecorInfo () {}

	public static PDecorInfo Create(string dc_kind, int dc_size_0, int dc_size_1, PCost dc_price, bool dc_can_buy, uint dc_order, string dc_pack_name, PCost dc_sell_price, List<PRequirements> dc_requirements)
	{
		return new PDecorInfo
		{
			dc_kind = dc_kind,
			dc_size_0 = dc_size_0,
			dc_size_1 = dc_size_1,
			dc_price = dc_price,
			dc_can_buy = dc_can_buy,
			dc_order = dc_order,
			dc_pack_name = dc_pack_name,
			dc_sell_price = dc_sell_price,
			dc_requirements = dc_requirements,
		};
	}
	/// <summary>
	/// Wire order: kind, X size, Y size, price, can-buy flag, order, pack name, sell price,
	/// requirements. Read must match it.
	/// </summary>
	public void Write(BinaryBuffer buf)
	{
		buf.writer.Write(dc_kind);
		buf.writer.Write(dc_size_0);
		buf.writer.Write(dc_size_1);
		// dc_price and dc_sell_price are written without a null check, so both must be set.
		dc_price.Write(buf);
		buf.writer.Write(dc_can_buy);
		// The shop order is squeezed into two bytes. For example, 70000 would come back as 4464.
		buf.writer.Write((short)dc_order);
		// The pack name is written as a plain string with no presence flag.
		buf.writer.Write(dc_pack_name);
		dc_sell_price.Write(buf);
		// Requirements use a two-byte count. A null list arrives as an empty list.
		if (dc_requirements != null)
		{
			buf.writer.Write((short)dc_requirements.Count);
			for (int i = 0; i < dc_requirements.Count; i++)
			{
				dc_requirements[i].Write(buf);
			}
		}
		else
		{
			buf.writer.Write((short)0);
		}
	}

	public static PDecorInfo Read(BinaryReader buf)
	{
		var value = new PDecorInfo();
		value.dc_kind = buf.ReadString();
		value.dc_size_0 = buf.ReadInt32();
		value.dc_size_1 = buf.ReadInt32();
		value.dc_price = PCost.Read(buf);
		value.dc_can_buy = buf.ReadBoolean();
		// Read back as unsigned 16-bit, so dc_order is always between 0 and 65535 after parsing.
		value.dc_order = buf.ReadUInt16();
		value.dc_pack_name = buf.ReadString();
		value.dc_sell_price = PCost.Read(buf);
		{
			int count = buf.ReadUInt16();
			value.dc_requirements = new List<PRequirements>(count);
			for (int i = 0; i < count; i++)
			{
				value.dc_requirements.Add(PRequirements.Read(buf));
			}
		}
		return value;
	}
}
}
