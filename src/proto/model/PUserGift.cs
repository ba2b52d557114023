/*
 * Wire model of one received gift: its id, its sender id and its creation time, written and read
 * in that order.
 */
using proto.tuples;
using System.IO;

namespace proto.model
{
	public class PUserGift: IRequestPacket
	{
		public uint gift_id;
		public string gift_sender_id;
		public double gift_created_at;
		
		public PUserGift() {}
		
		public static PUserGift Create(uint gift_id, string gift_sender_id, double gift_created_at)
		{
			return new PUserGift() {gift_id=gift_id, gift_sender_id=gift_sender_id, gift_created_at=gift_created_at};
		}
		
		public void Write(BinaryBuffer buf)
		{
			// The id goes out as an int and comes back through ReadUInt32; both use four bytes, so
			// uint 4294967295 is sent as -1 and reads back unchanged.
			buf.writer.Write((int)gift_id);
			buf.writer.Write(gift_sender_id);
			buf.writer.Write(gift_created_at);
		}
		
		public static PUserGift Read(BinaryReader buf)
		{
			PUserGift __model = new PUserGift();
			__model.gift_id = buf.ReadUInt32();
			__model.gift_sender_id = buf.ReadString();
			__model.gift_created_at = buf.ReadDouble();
			return __model;
		}
	}
}
