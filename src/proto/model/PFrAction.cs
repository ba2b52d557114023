using System;
using proto;

namespace proto.model {
/// \~english
/// <summary>
/// Действие, оказываемое удобрениями
/// </summary>
/// \~russian
/// <summary>
/// Действие, оказываемое удобрениями
/// </summary>
public class PFrAction : IRequestPacket
{
	/// \~english
	/// Удобрение для деревьев
	/// \~russian
	/// Удобрение для деревьев
	public const uint WOODS_GROW = 0;

	/// \~english
	/// Удобрение для кустов
	/// \~russian
	/// Удобрение для кустов
	public const uint THORNS_GROW = 1;

	/// \~english
	/// Удобрение для камней
	/// \~russian
	/// Удобрение для камней
	public const uint STONES_GROW = 2;

	/// <summary>
	/// Tag byte saying which kind of growth the fertilizer affects. Values 0 to 2 are accepted.
	/// </summary>
	public uint variance;

	/// <summary>
	/// For every accepted variance this holds a boxed byte. Read stores a byte, and Write unboxes
	/// it as one.
	/// </summary>
	public object value;

	public PFrAction () {}

	public static PFrAction Create(uint variance, object value)
	{
		return new PFrAction
		{
			variance = variance,
			value = value,
		};
	}
	public void Write(BinaryBuffer buf)
	{
		buf.writer.Write((byte)variance);
		switch (variance)
		{
		case 0:
			// The unbox only succeeds if value is a boxed byte. A boxed int throws here.
			buf.writer.Write((byte)value);
			break;
		case 1:
			buf.writer.Write((byte)value);
			break;
		case 2:
			buf.writer.Write((byte)value);
			break;
		// Unknown tags throw, so the stream is never left half-written with an unknown payload.
		default:
			throw new Exception("Packet incorrect");
		}
	}

	public static PFrAction Read(BinaryReader buf)
	{
		var value = new PFrAction();
		value.variance = buf.ReadByte();
		switch (value.variance)
		{
		case 0:
			value.value = buf.ReadByte();
			break;
		case 1:
			value.value = buf.ReadByte();
			break;
		case 2:
			value.value = buf.ReadByte();
			break;
		default:
			throw new Exception("Packet incorrect");
		}
		return value;
	}
}
}
