using proto;

namespace proto.model {
/// \~english
/// <summary>
/// Тип платежной системы
/// </summary>
/// \~russian
/// <summary>
/// Тип платежной системы
/// </summary>
public class PMarketType : IRequestPacket
{
	/// \~english
	/// Google
	/// \~russian
	/// Google
	public const uint GOOGLE = 0;

	/// \~english
	/// Amazon
	/// \~russian
	/// Amazon
	public const uint AMAZON = 1;

	/// \~english
	/// Yandex
	/// \~russian
	/// Yandex
	public const uint YANDEX = 2;

	/// \~english
	/// Samsung
	/// \~russian
	/// Samsung
	public const uint SAMSUNG = 3;

	/// \~english
	/// Samsung_dev
	/// \~russian
	/// Samsung_dev
	public const uint SAMSUNG_DEV = 4;

	/// \~english
	/// iOs
	/// \~russian
	/// iOs
	public const uint IOS = 5;

	/// <summary>
	/// Sent as one byte. The constants above cover 0 to 5, and other values pass through unchecked.
	/// </summary>
	public uint variance;

	public PMarketType () {}

	public static PMarketType Create(uint variance)
	{
		return new PMarketType
		{
			variance = variance,
		};
	}
	public void Write(BinaryBuffer buf)
	{
		buf.writer.Write((byte)variance);
	}

	public static PMarketType Read(BinaryReader buf)
	{
		var value = new PMarketType();
		value.variance = buf.ReadByte();
		return value;
	}
}
}
