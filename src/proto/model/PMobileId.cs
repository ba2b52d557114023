/*
 * Encodes a mobile account identifier as a tag byte (GOOGLE_PLAY 0, GAME_CENTER 1) followed by a
 * string, with the same layout for both tags. Read puts the tag into variance and the string into
 * value, and any other tag throws.
 */
using System;
using proto;
using Plugins.Serialize;

namespace proto.model
{
	public class  PMobileId: IRequestPacket
	{
		public const uint GAME_CENTER = 1u;
		public const uint GOOGLE_PLAY = 0u;
		public uint variance;
		public object value; 
		public PMobileId()
		{
		}
		public static PMobileId Create(uint variance, object value)
		{
			return new PMobileId() {variance = variance, value = value};
		}
		
		public void Write(BinaryBuffer buf)
		{
			// The tag byte is written before the switch validates it, so an unknown variance
			// throws after one byte has already gone into buf.
			buf.writer.Write((byte)variance);
			switch(variance)
			{
				case GOOGLE_PLAY: {
					buf.writer.Write(value as string);
					break;
				}
				case GAME_CENTER: {
					buf.writer.Write(value as string);
					break;
				}
				default: {
					throw new Exception("Packet incorrect");
				}
			}
		}
		public static PMobileId Read(BinaryReader buf)
		{
			var result = new PMobileId();
			result.variance = buf.ReadByte();
			switch(result.variance)
			{
				case GOOGLE_PLAY: {
					result.value = buf.ReadString();
					break;
				}
				case GAME_CENTER: {
					result.value = buf.ReadString();
					break;
				}
				default: {
					throw new Exception("Packet incorrect");
				}
			}
			
			
			return result;
		}
	}
}
