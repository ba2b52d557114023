/*
 * Encodes a news entry as the news_kind string followed by news_date as a double. Read consumes
 * the same two fields in the same order, so the object round-trips field for field.
 */
using proto;
using Plugins.Serialize;

namespace proto.model
{
	public class  PNewsInfo: IRequestPacket
	{
		public string news_kind;
		public double news_date;
		
		public PNewsInfo()
		{
		}
		public static PNewsInfo Create(string news_kind, double news_date)
		{
			return new PNewsInfo() {news_kind = news_kind, news_date = news_date};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write(news_kind);
			buf.writer.Write(news_date);
		}
		public static PNewsInfo Read(BinaryReader buf)
		{
			return new PNewsInfo() {news_kind = buf.ReadString(), news_date = buf.ReadDouble()};
		}
	}
}
