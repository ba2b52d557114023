using proto;

namespace proto.model {
/// \~english
/// <summary>
/// Декор (серверный)
/// </summary>
/// \~russian
/// <summary>
/// Декор (серверный)
/// </summary>
public class PDecor : IRequestPacket
{
	/// \~english
	/// Звездная пыль
	/// \~russian
	/// Звездная пыль
	public int? dc_stardust;

	public PDecor () {}

	public static PDecor Create(int? dc_stardust)
	{
		return new PDecor
		{
			dc_stardust = dc_stardust,
		};
	}
	/// <summary>
	/// Presence flag: 1 followed by a four-byte value, or just 0 when there is no stardust.
	/// </summary>
	public void Write(BinaryBuffer buf)
	{
		if (dc_stardust != null)
		{
			buf.writer.Write((byte)1);
			buf.writer.Write(dc_stardust.Value);
		}
		else
		{
			buf.writer.Write((byte)0);
		}
	}

	public static PDecor Read(BinaryReader buf)
	{
		var value = new PDecor();
		// Only a flag equal to exactly 1 means a value follows. Any other byte reads as null.
		if (buf.ReadByte() == 1)
		{
			value.dc_stardust = buf.ReadInt32();
		}
		else
		{
			value.dc_stardust = null;
		}
		return value;
	}
}
}
