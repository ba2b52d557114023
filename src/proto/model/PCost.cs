using System;
using proto;

namespace proto.model {
/// \~english
/// <summary>
/// Ресурсы, требующиеся для покупки
/// </summary>
/// \~russian
/// <summary>
/// Ресурсы, требующиеся для покупки
/// </summary>
public class PCost : IRequestPacket
{
	/// \~english
	/// Монеты (серебро)
	/// \~russian
	/// Монеты (серебро)
	public const uint COIN = 0;
	public const uint COINS = COIN;

	/// \~english
	/// Слитки (золото)
	/// \~russian
	/// Слитки (золото)
	public const uint GOLD = 1;

	/// \~english
	/// Пыль созвездий (звездная пыль)
	/// \~russian
	/// Пыль созвездий (звездная пыль)
	public const uint STARDUST = 2;
	public const uint STR_DUST = STARDUST;

	/// \~english
	/// Запасы
	/// \~russian
	/// Запасы
	public const uint RESERVES = 3;

	/// \~english
	/// Опыт
	/// \~russian
	/// Опыт
	public const uint EXP = 4;

	/// \~english
	/// Элемент коллекции
	/// \~russian
	/// Элемент коллекции
	public const uint COLLECTION_ELEMENT = 5;

	/// \~english
	/// Бустерные ресурсы (пшеница)
	/// \~russian
	/// Бустерные ресурсы (пшеница)
	public const uint BOOSTER_PART = 6;

	/// <summary>
	/// Selects how value is encoded. It goes on the wire as one byte, so only the low eight bits
	/// survive.
	/// </summary>
	public uint variance;

	/// <summary>
	/// The type depends on variance: boxed int for 0, 1, 2, 4 and 6, PReserve for 3, and the str_i
	/// tuple for 5.
	/// </summary>
	public object value;

	public PCost () {}

	public static PCost Create(uint variance, object value)
	{
		return new PCost
		{
			variance = variance,
			value = value,
		};
	}
	public void Write(BinaryBuffer buf)
	{
		// The tag byte comes before the payload, so the reader knows which payload shape follows.
		buf.writer.Write((byte)variance);
		switch (variance)
		{
		case 0:
			// Unboxing requires value to be a boxed int. Any other numeric type throws at the
			// cast.
			buf.writer.Write((int)value);
			break;
		case 1:
			buf.writer.Write((int)value);
			break;
		case 2:
			buf.writer.Write((int)value);
			break;
		case 3:
			(value as PReserve).Write(buf);
			break;
		case 4:
			buf.writer.Write((int)value);
			break;
		case 5:
			(value as proto.tuples.str_i).Write(buf);
			break;
		case 6:
			buf.writer.Write((int)value);
			break;
		// Any variance outside 0 to 6 throws rather than writing a payload the reader could not
		// parse.
		default:
			throw new Exception("Packet incorrect");
		}
	}

	/// <summary>
	/// The payload type matches Write's table. Unknown tags throw, because the length of what
	/// follows cannot be known.
	/// </summary>
	public static PCost Read(BinaryReader buf)
	{
		var value = new PCost();
		value.variance = buf.ReadByte();
		switch (value.variance)
		{
		case 0:
			value.value = buf.ReadInt32();
			break;
		case 1:
			value.value = buf.ReadInt32();
			break;
		case 2:
			value.value = buf.ReadInt32();
			break;
		case 3:
			value.value = PReserve.Read(buf);
			break;
		case 4:
			value.value = buf.ReadInt32();
			break;
		case 5:
			value.value = proto.tuples.str_i.Read(buf);
			break;
		case 6:
			value.value = buf.ReadInt32();
			break;
		default:
			throw new Exception("Packet incorrect");
		}
		return value;
	}
}
}
