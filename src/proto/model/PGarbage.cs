using proto;

namespace proto.model {
/// \~english
/// <summary>
/// Мусорный объект (серверный)
/// </summary>
/// \~russian
/// <summary>
/// Мусорный объект (серверный)
/// </summary>
public class PGarbage : IRequestPacket
{
	/// \~english
	/// Тип мусорного объекта
	/// \~russian
	/// Тип мусорного объекта
	public PGarbageType ga_gtype;

	/// \~english
	/// Количество ресурса для моментального удаления
	/// \~russian
	/// Количество ресурса для моментального удаления
	public int ga_resource_max;

	/// \~english
	/// Текущее количество ресурса
	/// \~russian
	/// Текущее количество ресурса
	public int ga_resource;

	/// \~english
	/// Звездная пыль для моментального удаления
	/// \~russian
	/// Звездная пыль для моментального удаления
	public int? ga_stardust;

	public PGarbage () {}

	public static PGarbage Create(PGarbageType ga_gtype, int ga_resource_max, int ga_resource, int? ga_stardust)
	{
		return new PGarbage
		{
			ga_gtype = ga_gtype,
			ga_resource_max = ga_resource_max,
			ga_resource = ga_resource,
			ga_stardust = ga_stardust,
		};
	}
	/// <summary>
	/// Wire order: type byte, max resource, current resource, then an optional stardust value.
	/// </summary>
	public void Write(BinaryBuffer buf)
	{
		ga_gtype.Write(buf);
		buf.writer.Write(ga_resource_max);
		buf.writer.Write(ga_resource);
		// Presence flag: 1 followed by four bytes, or 0 with nothing after it.
		if (ga_stardust != null)
		{
			buf.writer.Write((byte)1);
			buf.writer.Write(ga_stardust.Value);
		}
		else
		{
			buf.writer.Write((byte)0);
		}
	}

	/// <summary>
	/// Only a flag byte of exactly 1 reads stardust. Any other value leaves it null.
	/// </summary>
	public static PGarbage Read(BinaryReader buf)
	{
		var value = new PGarbage();
		value.ga_gtype = PGarbageType.Read(buf);
		value.ga_resource_max = buf.ReadInt32();
		value.ga_resource = buf.ReadInt32();
		if (buf.ReadByte() == 1)
		{
			value.ga_stardust = buf.ReadInt32();
		}
		else
		{
			value.ga_stardust = null;
		}
		return value;
	}
}
}
