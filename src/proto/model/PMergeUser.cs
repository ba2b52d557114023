using proto;

namespace proto.model {
/// \~english
/// <summary>
/// Данные для соединения игровых пользователей
/// </summary>
/// \~russian
/// <summary>
/// Данные для соединения игровых пользователей
/// </summary>
public class PMergeUser : IRequestPacket
{
	/// \~english
	/// Основные данные
	/// \~russian
	/// Основные данные
	public PUserBase mu_base;

	/// \~english
	/// Слитки (золото)
	/// \~russian
	/// Слитки (золото)
	public uint mu_gold;

	/// \~english
	/// Монеты (серебро)
	/// \~russian
	/// Монеты (серебро)
	public uint mu_coin;

	public PMergeUser () {}

	public static PMergeUser Create(PUserBase mu_base, uint mu_gold, uint mu_coin)
	{
		return new PMergeUser
		{
			mu_base = mu_base,
			mu_gold = mu_gold,
			mu_coin = mu_coin,
		};
	}
	/// <summary>
	/// Wire order: base data, then gold and coin, each as four bytes.
	/// </summary>
	public void Write(BinaryBuffer buf)
	{
		mu_base.Write(buf);
		// The casts reinterpret the bits of the uint. For example, 4000000000 is written as
		// -294967296.
		buf.writer.Write((int)mu_gold);
		buf.writer.Write((int)mu_coin);
	}

	/// <summary>
	/// Reading back as unsigned restores the same uint values that were written.
	/// </summary>
	public static PMergeUser Read(BinaryReader buf)
	{
		var value = new PMergeUser();
		value.mu_base = PUserBase.Read(buf);
		value.mu_gold = buf.ReadUInt32();
		value.mu_coin = buf.ReadUInt32();
		return value;
	}
}
}
