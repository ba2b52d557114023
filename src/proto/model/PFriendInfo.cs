using proto;

namespace proto.model {
/// \~english
/// <summary>
/// Информация о друге
/// </summary>
/// \~russian
/// <summary>
/// Информация о друге
/// </summary>
public class PFriendInfo : IRequestPacket
{
	/// \~english
	/// Социальный идентификатор
	/// \~russian
	/// Социальный идентификатор
	public string fr_social_id;

	/// \~english
	/// Уникальный пользовательский идентификатор
	/// \~russian
	/// Уникальный пользовательский идентификатор
	public string fr_id;

	/// \~english
	/// Уровень
	/// \~russian
	/// Уровень
	public int fr_level;

	/// \~english
	/// Количество полученных подарков за сегодня 
	/// \~russian
	/// Количество полученных подарков за сегодня 
	public uint fr_gifts_today_received;

	public PFriendInfo () {}

	public static PFriendInfo Create(string fr_social_id, string fr_id, int fr_level, uint fr_gifts_today_received)
	{
		return new PFriendInfo
		{
			fr_social_id = fr_social_id,
			fr_id = fr_id,
			fr_level = fr_level,
			fr_gifts_today_received = fr_gifts_today_received,
		};
	}
	/// <summary>
	/// Wire order: social id, user id, level as four bytes, gifts received today as one byte.
	/// </summary>
	public void Write(BinaryBuffer buf)
	{
		buf.writer.Write(fr_social_id);
		buf.writer.Write(fr_id);
		buf.writer.Write(fr_level);
		// Only the low byte is kept, so a count of 256 would arrive as 0.
		buf.writer.Write((byte)fr_gifts_today_received);
	}

	/// <summary>
	/// The gift count always comes back between 0 and 255.
	/// </summary>
	public static PFriendInfo Read(BinaryReader buf)
	{
		var value = new PFriendInfo();
		value.fr_social_id = buf.ReadString();
		value.fr_id = buf.ReadString();
		value.fr_level = buf.ReadInt32();
		value.fr_gifts_today_received = buf.ReadByte();
		return value;
	}
}
}
