/*
 * Holds a tagged gift whose one-byte variance selects the payload stored in value: a PCost for 0
 * or a string for 1.
 */
using System;
using proto;

namespace proto.model {
/// \~english
/// <summary>
/// Подарок
/// </summary>
/// \~russian
/// <summary>
/// Подарок
/// </summary>
public class PGift : IRequestPacket
{
	/// \~english
	/// Ресурсы
	/// \~russian
	/// Ресурсы
	public const uint COST = 0;

	/// \~english
	/// Пак с покупкой
	/// \~russian
	/// Пак с покупкой
	public const uint BOX = 1;

	public uint variance;

	public object value;

	public PGift () {}

	public static PGift Create(uint variance, object value)
	{
		return new PGift
		{
			variance = variance,
			value = value,
		};
	}
	public void Write(BinaryBuffer buf)
	{
		buf.writer.Write((byte)variance);
		// Variance decides how value is cast and written; for example, variance 1 writes byte 1
		// and then the string. Any variance other than 0 or 1 throws after the tag byte has
		// already been written.
		switch (variance)
		{
		case 0:
			(value as PCost).Write(buf);
			break;
		case 1:
			buf.writer.Write(value as string);
			break;
		default:
			throw new Exception("Packet incorrect");
		}
	}

	public static PGift Read(BinaryReader buf)
	{
		var value = new PGift();
		value.variance = buf.ReadByte();
		switch (value.variance)
		{
		case 0:
			value.value = PCost.Read(buf);
			break;
		case 1:
			value.value = buf.ReadString();
			break;
		default:
			throw new Exception("Packet incorrect");
		}
		return value;
	}
}
}
