/*
 * Encodes a news-read request as the nr_kind string followed by the nr_is_open_gift bool. Read
 * takes them back in that order with ReadString and ReadBoolean inside one initializer.
 */
using proto;
using Plugins.Serialize;

namespace proto.model
{
	public class  PNewsRead: IRequestPacket
	{
		public string nr_kind;
		public bool nr_is_open_gift;
		
		public PNewsRead()
		{
		}
		public static PNewsRead Create(string nr_kind, bool nr_is_open_gift)
		{
			return new PNewsRead() {nr_kind = nr_kind, nr_is_open_gift = nr_is_open_gift};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(nr_kind);
			buf.writer.Write(nr_is_open_gift);
		}
		public static PNewsRead Read(BinaryReader buf)
		{
			return new PNewsRead() {nr_kind = buf.ReadString(), nr_is_open_gift = buf.ReadBoolean()};
		}
	}
}
