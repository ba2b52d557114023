using proto;

namespace proto.model {
/// \~english
/// <summary>
/// Элемент коллекции. Например, меч или горшок, цена/количество
/// </summary>
/// \~russian
/// <summary>
/// Элемент коллекции. Например, меч или горшок, цена/количество
/// </summary>
public class PCollectionElement : IRequestPacket
{
	public string kind;
	public int amount;

	public PCollectionElement () {}

	public static PCollectionElement Create(string kind, int amount)
	{
		return new PCollectionElement
		{
			kind = kind,
			amount = amount,
		};
	}
	/// <summary>
	/// The string comes first, then a four-byte amount. Read expects this same order.
	/// </summary>
	public void Write(BinaryBuffer buf)
	{
		buf.writer.Write(kind);
		buf.writer.Write(amount);
	}

	/// <summary>
	/// Mirrors Write. Reading the amount before the kind would misalign every field that follows in
	/// the stream.
	/// </summary>
	public static PCollectionElement Read(BinaryReader buf)
	{
		var value = new PCollectionElement();
		value.kind = buf.ReadString();
		value.amount = buf.ReadInt32();
		return value;
	}
}
}
