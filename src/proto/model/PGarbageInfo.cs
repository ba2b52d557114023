using proto;

namespace proto.model {
/// \~english
/// <summary>
/// Мусорный объект (игровой)
/// </summary>
/// \~russian
/// <summary>
/// Мусорный объект (игровой)
/// </summary>
public class PGarbageInfo : IRequestPacket
{
	/// \~english
	/// Тип мусорного объекта
	/// \~russian
	/// Тип мусорного объекта
	public string ga_kind;

	/// \~english
	/// Тип
	/// \~russian
	/// Тип
	public PGarbageType ga_type;

	/// \~english
	/// Размер объекта по X
	/// \~russian
	/// Размер объекта по X
	public int ga_size_0;

	/// \~english
	/// Размер объекта по Y
	/// \~russian
	/// Размер объекта по Y
	public int ga_size_1;

	/// \~english
	/// Возвращаемые ресурсы после уборки (для дерева - топор)
	/// \~russian
	/// Возвращаемые ресурсы после уборки (для дерева - топор)
	public PCost ga_reward;

	public PGarbageInfo () {}

	public static PGarbageInfo Create(string ga_kind, PGarbageType ga_type, int ga_size_0, int ga_size_1, PCost ga_reward)
	{
		return new PGarbageInfo
		{
			ga_kind = ga_kind,
			ga_type = ga_type,
			ga_size_0 = ga_size_0,
			ga_size_1 = ga_size_1,
			ga_reward = ga_reward,
		};
	}
	/// <summary>
	/// Wire order: kind, type byte, X size, Y size, optional reward.
	/// </summary>
	public void Write(BinaryBuffer buf)
	{
		buf.writer.Write(ga_kind);
		ga_type.Write(buf);
		buf.writer.Write(ga_size_0);
		buf.writer.Write(ga_size_1);
		// The reward is optional: flag 1 plus a PCost, or flag 0 when it is null.
		if (ga_reward != null)
		{
			buf.writer.Write((byte)1);
			ga_reward.Write(buf);
		}
		else
		{
			buf.writer.Write((byte)0);
		}
	}

	/// <summary>
	/// ga_reward may be null after reading, so callers must check it before use.
	/// </summary>
	public static PGarbageInfo Read(BinaryReader buf)
	{
		var value = new PGarbageInfo();
		value.ga_kind = buf.ReadString();
		value.ga_type = PGarbageType.Read(buf);
		value.ga_size_0 = buf.ReadInt32();
		value.ga_size_1 = buf.ReadInt32();
		if (buf.ReadByte() == 1)
		{
			value.ga_reward = PCost.Read(buf);
		}
		else
		{
			value.ga_reward = null;
		}
		return value;
	}
}
}
