using proto;

namespace proto.model {
/// \~english
/// <summary>
/// Данные для соединения аккаунтов
/// </summary>
/// \~russian
/// <summary>
/// Данные для соединения аккаунтов
/// </summary>
public class PMergeAccount : IRequestPacket
{
	/// \~english
	/// Устройство
	/// \~russian
	/// Устройство
	public string device_id;

	/// \~english
	/// Идентификатор игрового пользователя
	/// \~russian
	/// Идентификатор игрового пользователя
	public string user_id;

	/// \~english
	/// Соц.сеть 1
	/// \~russian
	/// Соц.сеть 1
	public string social_0;

	/// \~english
	/// Соц.сеть 2
	/// \~russian
	/// Соц.сеть 2
	public string social_1;

	public PMergeAccount () {}

	public static PMergeAccount Create(string device_id, string user_id, string social_0, string social_1)
	{
		return new PMergeAccount
		{
			device_id = device_id,
			user_id = user_id,
			social_0 = social_0,
			social_1 = social_1,
		};
	}
	/// <summary>
	/// Wire order: device id, optional user id, then both social ids as plain strings.
	/// </summary>
	public void Write(BinaryBuffer buf)
	{
		buf.writer.Write(device_id);
		// Only user_id carries a presence flag. The other three strings are written without one
		// and must not be null.
		if (user_id != null)
		{
			buf.writer.Write((byte)1);
			buf.writer.Write(user_id);
		}
		else
		{
			buf.writer.Write((byte)0);
		}
		buf.writer.Write(social_0);
		buf.writer.Write(social_1);
	}

	public static PMergeAccount Read(BinaryReader buf)
	{
		var value = new PMergeAccount();
		value.device_id = buf.ReadString();
		// A flag byte other than 1 leaves user_id null, and the next string read is social_0.
		if (buf.ReadByte() == 1)
		{
			value.user_id = buf.ReadString();
		}
		else
		{
			value.user_id = null;
		}
		value.social_0 = buf.ReadString();
		value.social_1 = buf.ReadString();
		return value;
	}
}
}
