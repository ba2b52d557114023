using proto;

namespace proto.model {
/// \~english
/// <summary>
/// Тип постройки
/// </summary>
/// \~russian
/// <summary>
/// Тип постройки
/// </summary>
public class PCraftType : IRequestPacket
{
	/// \~english
	/// Простая
	/// \~russian
	/// Простая
	public const uint CT_SIMPLE = 0;

	/// \~english
	/// Рыбалка
	/// \~russian
	/// Рыбалка
	public const uint CT_FISHING = 1;

	/// <summary>
	/// Only the low byte is sent. Values are not checked against CT_SIMPLE or CT_FISHING on either
	/// side.
	/// </summary>
	public uint variance;

	public PCraftType () {}

	public static PCraftType Create(uint variance)
	{
		return new PCraftType
		{
			variance = variance,
		};
	}
	/// <summary>
	/// Writes just the single tag byte, with no payload.
	/// </summary>
	public void Write(BinaryBuffer buf)
	{
		buf.writer.Write((byte)variance);
	}

	public static PCraftType Read(BinaryReader buf)
	{
		var value = new PCraftType();
		value.variance = buf.ReadByte();
		return value;
	}
}
}
