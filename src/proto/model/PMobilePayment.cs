/*
 * Encodes a purchase report as three strings, a bool and an optional f_str price block behind a
 * presence byte. Read consumes the fields in exactly this order, so reordering either method alone
 * breaks decoding.
 */
using proto;
using Plugins.Serialize;
using proto.tuples;

namespace proto.model
{
	public class  PMobilePayment: IRequestPacket
	{
		public string product_id;
		public string recept;
		public string transaction_id;
		public bool is_ios;
		public f_str price_info;
		
		public PMobilePayment()
		{
		}
		public static PMobilePayment Create(string product_id, string recept, string transaction_id, bool is_ios, f_str price_info)
		{
			return new PMobilePayment() {product_id = product_id, recept = recept, transaction_id = transaction_id, is_ios = is_ios, price_info = price_info};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(product_id);
			buf.writer.Write(recept);
			buf.writer.Write(transaction_id);
			buf.writer.Write(is_ios);
			// A presence byte of 1 is followed by the f_str encoding, and a lone 0 marks null.
			// Read takes any byte other than 1 as absent and leaves price_info null.
			if (price_info != null)
			{
				buf.writer.Write((byte)1);
				price_info.Write(buf);
			}
			else
			{
				buf.writer.Write((byte)0);
			}
		}
		public static PMobilePayment Read(BinaryReader buf)
		{
			var result = new PMobilePayment();
			result.product_id = buf.ReadString();
			result.recept = buf.ReadString();
			result.transaction_id = buf.ReadString();
			result.is_ios = buf.ReadBoolean();
			if (buf.ReadByte() == 1)
			{
				result.price_info = f_str.Read(buf);
			}
			else
			{
				result.price_info = null;
			}
			
			return result;
		}
	}
}
