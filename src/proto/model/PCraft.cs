using proto;

namespace proto.model {
/// \~english
/// <summary>
/// Изготовление предмета
/// </summary>
/// \~russian
/// <summary>
/// Изготовление предмета
/// </summary>
public class PCraft : IRequestPacket
{
	/// \~english
	/// Тип предмета
	/// \~russian
	/// Тип предмета
	public string cr_kind;

	/// <summary>
	/// Follows the kind string on the wire as a four-byte integer.
	/// </summary>
	public int cr_building_id;

	public PCraft () {}

	public static PCraft Create(string cr_kind, int cr_building_id)
	{
		return new PCraft
		{
			cr_kind = cr_kind,
			cr_building_id = cr_building_id,
		};
	}
	/// <summary>
	/// Order is the kind string, then the building id. Read consumes them in the same order.
	/// </summary>
	public void Write(BinaryBuffer buf)
	{
		buf.writer.Write(cr_kind);
		buf.writer.Write(cr_building_id);
	}

	public static PCraft Read(BinaryReader buf)
	{
		var value = new PCraft();
		value.cr_kind = buf.ReadString();
		value.cr_building_id = buf.ReadInt32();
		return value;
	}
}
}
