using proto;

namespace proto.model {
/// \~english
/// <summary>
/// Тип мусорного объекта
/// </summary>
/// \~russian
/// <summary>
/// Тип мусорного объекта
/// </summary>
public class PGarbageType : IRequestPacket
{
	/// \~english
	/// Дерево
	/// \~russian
	/// Дерево
	public const uint TREE = 0;

	/// \~english
	/// Куст
	/// \~russian
	/// Куст
	public const uint THORN = 1;

	/// \~english
	/// Камень
	/// \~russian
	/// Камень
	public const uint STONE = 2;

	/// <summary>
	/// Sent as one byte. Read does not check it against TREE, THORN or STONE.
	/// </summary>
	public uint variance;

	public PGarbageType () {}

	public static PGarbageType Create(uint variance)
	{
		return new PGarbageType
		{
			variance = variance,
		};
	}
	public void Write(BinaryBuffer buf)
	{
		buf.writer.Write((byte)variance);
	}

	public static PGarbageType Read(BinaryReader buf)
	{
		var value = new PGarbageType();
		value.variance = buf.ReadByte();
		return value;
	}
}
}
