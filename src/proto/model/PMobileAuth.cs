/*
 * Encodes an authentication request as device_id, an optional PMobileId, an optional str_str, a
 * PMarketType and locale, in that order. Read consumes the same sequence. Each optional member is
 * preceded by a presence byte: 1 when a value follows, 0 when it is null.
 */
using proto;
using Plugins.Serialize;
using proto.tuples;

namespace proto.model
{
	public class  PMobileAuth: IRequestPacket
	{
		public string device_id;
		public PMobileId mobile_id;
		public str_str social;
		public PMarketType market_type;
		public string locale;
		
		public PMobileAuth()
		{
		}
		public static PMobileAuth Create(string device_id, PMobileId mobile_id, str_str social, PMarketType market_type, string locale)
		{
			return new PMobileAuth() {device_id = device_id, mobile_id = mobile_id, social = social, market_type = market_type, locale = locale};
		}
		
		public void Write(BinaryBuffer buf)
		{
			// device_id and locale are written with no presence byte, so unlike mobile_id and
			// social they have no encoding for a missing value.
			buf.writer.Write(device_id);
			if (mobile_id != null)
			{
				buf.writer.Write((byte)1);
				mobile_id.Write(buf);
			}
			else
			{
				buf.writer.Write((byte)0);
			}
			if (social != null)
			{
				buf.writer.Write((byte)1);
				social.Write(buf);
			}
			else
			{
				buf.writer.Write((byte)0);
			}
			// market_type has no null check, so it must be set before Write is called.
			market_type.Write(buf);
			buf.writer.Write(locale);
		}
		public static PMobileAuth Read(BinaryReader buf)
		{
			var result = new PMobileAuth();
			result.device_id = buf.ReadString();
			// Only a byte of exactly 1 reads a PMobileId; any other byte leaves mobile_id null and
			// reading moves on to the social flag.
			if (buf.ReadByte() == 1)
			{
				result.mobile_id = PMobileId.Read(buf);
			}
			else
			{
				result.mobile_id = null;
			}
			if (buf.ReadByte() == 1)
			{
				result.social = str_str.Read(buf);
			}
			else
			{
				result.social = null;
			}
			result.market_type = PMarketType.Read(buf);
			result.locale = buf.ReadString();
			
			return result;
		}
	}
}
