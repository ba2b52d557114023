using proto;

namespace proto.model {
/// \~english
/// <summary>
/// Информация об удобрении в магазине
/// </summary>
/// \~russian
/// <summary>
/// Информация об удобрении в магазине
/// </summary>
public class PFertilizerInfo : IRequestPacket
{
	/// \~english
	/// Тип удобрения
	/// \~russian
	/// Тип удобрения
	public string fr_kind;

	/// \~english
	/// Цена
	/// \~russian
	/// Цена
	public PCost fr_price;

	/// \~english
	/// Возможна ли покупка за внутриигровую валюту 
	/// \~russian
	/// Возможна ли покупка за внутриигровую валюту 
	public bool fr_can_buy;

	/// \~english
	/// Порядок удобрения в списке магазина
	/// \~russian
	/// Порядок удобрения в списке магазина
	public uint fr_order;

	/// \~english
	/// Действие, которое оказывает это удобрение 
	/// \~russian
	/// Действие, которое оказывает это удобрение 
	public PFrAction fr_action;

	public PFertilizerInfo () {}

	public static PFertilizerInfo Create(string fr_kind, PCost fr_price, bool fr_can_buy, uint fr_order, PFrAction fr_action)
	{
		return new PFertilizerInfo
		{
			fr_kind = fr_kind,
			fr_price = fr_price,
			fr_can_buy = fr_can_buy,
			fr_order = fr_order,
			fr_action = fr_action,
		};
	}
	/// <summary>
	/// Wire order: kind, price, can-buy flag, one-byte order, action. Read follows the same order.
	/// </summary>
	public void Write(BinaryBuffer buf)
	{
		buf.writer.Write(fr_kind);
		fr_price.Write(buf);
		buf.writer.Write(fr_can_buy);
		// The shop order is kept only in one byte. For example, 300 becomes 44 on the reader's
		// side.
		buf.writer.Write((byte)fr_order);
		// fr_action must be set, because its Write is called directly.
		fr_action.Write(buf);
	}

	public static PFertilizerInfo Read(BinaryReader buf)
	{
		var value = new PFertilizerInfo();
		value.fr_kind = buf.ReadString();
		value.fr_price = PCost.Read(buf);
		value.fr_can_buy = buf.ReadBoolean();
		value.fr_order = buf.ReadByte();
		value.fr_action = PFrAction.Read(buf);
		return value;
	}
}
}
