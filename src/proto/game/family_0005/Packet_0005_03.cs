namespace proto.game.family_0005{
	public class Packet_0005_03 : IRequestPacket
	{
		public string value;
		public Packet_0005_03(string value)
		{
			this.value = value;
		}
		public void Write(BinaryBuffer buf)
		{
			// Tags the buffer as family 5, subfamily 3 before writing the payload.
			buf.family = 5;
			buf.subfamily = 03;


			// The string is this packet's only payload field.
			buf.writer.Write(value);

		}
	}
}
