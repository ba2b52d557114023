/*
 * Encodes a push-token registration as two strings, device_id then token. Neither has a presence
 * byte, so a missing value has no encoding, and Read restores them in the same order.
 */
using proto;
using Plugins.Serialize;

namespace proto.model
{
	public class  PPushToken: IRequestPacket
	{
		public string device_id;
		public string token;
		
		public PPushToken()
		{
		}
		public static PPushToken Create(string device_id, string token)
		{
			return new PPushToken() {device_id = device_id, token = token};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(device_id);
			buf.writer.Write(token);
		}
		public static PPushToken Read(BinaryReader buf)
		{
			return new PPushToken() {device_id = buf.ReadString(), token = buf.ReadString()};
		}
	}
}
