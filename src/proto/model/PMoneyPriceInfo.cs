/*
 * Encodes a price entry as a double, an int, a caption string, a single byte and a product string.
 * Read restores them in one object initializer, whose assignments run left to right and so match
 * the write order.
 */
using proto;
using Plugins.Serialize;

namespace proto.model
{
	public class  PMoneyPriceInfo: IRequestPacket
	{
		public double votes;
		public int money;
		public string caption;
		public uint num;
		public string product_id;
		
		public PMoneyPriceInfo()
		{
		}
		public static PMoneyPriceInfo Create(double votes, int money, string caption, uint num, string product_id)
		{
			return new PMoneyPriceInfo() {votes = votes, money = money, caption = caption, num = num, product_id = product_id};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(votes);
			buf.writer.Write(money);
			buf.writer.Write(caption);
			// num is narrowed to one byte, so only 0 to 255 round-trip; for example, 300 is
			// written as 44.
			buf.writer.Write((byte)num);
			buf.writer.Write(product_id);
		}
		public static PMoneyPriceInfo Read(BinaryReader buf)
		{
			return new PMoneyPriceInfo() {votes = buf.ReadDouble(), money = buf.ReadInt32(), caption = buf.ReadString(), num = (uint)buf.ReadByte(), product_id = buf.ReadString()};
		}
	}
}
