using System;
using proto;

namespace proto.model {
/// \~english
/// <summary>
/// Действие, совершаемое над объектом друга
/// </summary>
/// \~russian
/// <summary>
/// Действие, совершаемое над объектом друга
/// </summary>
public class PFriendAction : IRequestPacket
{
	/// \~english
	/// Сборка ресурсов с мусорного объекта в заданной позиции
	/// \~russian
	/// Сборка ресурсов с мусорного объекта в заданной позиции
	public const uint FR_DEC_RESOURCE_GARBAGE = 0;

	/// \~english
	/// Сбор урожая с грядки в заданной позиции
	/// \~russian
	/// Сбор урожая с грядки в заданной позиции
	public const uint FR_HARVEST_SEEDBED = 1;

	/// \~english
	/// Получение результата изготовления (отнять ресурсы)
	/// \~russian
	/// Получение результата изготовления (отнять ресурсы)
	public const uint FR_CRAFT_TAKE_RESULT = 2;

	/// \~english
	/// Сбор едомого ресурса с животного в заднной позиции
	/// \~russian
	/// Сбор едомого ресурса с животного в заднной позиции
	public const uint FR_EATING_REWARD_ANIMAL = 3;

	/// \~english
	/// Завершение строительства здания
	/// \~russian
	/// Завершение строительства здания
	public const uint FR_COMPLETE_CONSTRUCTION_BUILDING = 4;

	/// <summary>
	/// Selects the action taken on a friend's object. The tag byte is followed by a four-byte
	/// payload.
	/// </summary>
	public uint variance;

	/// <summary>
	/// Write accepts a boxed int or a boxed uint, and Read stores a boxed uint, so a value that
	/// has been read can be re-sent as is.
	/// </summary>
	public object value;

	public PFriendAction () {}

	public static PFriendAction Create(uint variance, object value)
	{
		return new PFriendAction
		{
			variance = variance,
			value = value,
		};
	}
	private static int PayloadBits(object v)
	{
		return v is uint ? unchecked((int)(uint)v) : (int)v;
	}

	public void Write(BinaryBuffer buf)
	{
		buf.writer.Write((byte)variance);
		switch (variance)
		{
		case 0:
			// Every accepted variance writes exactly four bytes, so the payload size does not
			// depend on the action.
			buf.writer.Write(PayloadBits(value));
			break;
		case 1:
			buf.writer.Write(PayloadBits(value));
			break;
		case 2:
			buf.writer.Write(PayloadBits(value));
			break;
		case 3:
			buf.writer.Write(PayloadBits(value));
			break;
		case 4:
			buf.writer.Write(PayloadBits(value));
			break;
		// Tags above 4 throw instead of producing an unreadable packet.
		default:
			throw new Exception("Packet incorrect");
		}
	}

	/// <summary>
	/// The payload is read as an unsigned 32-bit value, so the boxed type is uint.
	/// </summary>
	public static PFriendAction Read(BinaryReader buf)
	{
		var value = new PFriendAction();
		value.variance = buf.ReadByte();
		switch (value.variance)
		{
		case 0:
			value.value = buf.ReadUInt32();
			break;
		case 1:
			value.value = buf.ReadUInt32();
			break;
		case 2:
			value.value = buf.ReadUInt32();
			break;
		case 3:
			value.value = buf.ReadUInt32();
			break;
		case 4:
			value.value = buf.ReadUInt32();
			break;
		default:
			throw new Exception("Packet incorrect");
		}
		return value;
	}
}
}
