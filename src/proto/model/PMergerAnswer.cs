/*
 * Serializes a tagged answer as one tag byte followed by a payload that depends on the tag. OK and
 * UNKNOWN carry nothing, and SELECT carries a PMergeUser. Write and Read switch on the same
 * constants, so the other side decodes exactly the bytes written here.
 */
using System;
using proto;
using Plugins.Serialize;

namespace proto.model
{
	public class  PMergerAnswer: IRequestPacket
	{
		public const uint UNKNOWN = 2u;
		public const uint SELECT = 1u;
		public const uint OK = 0u;
		public uint variance;
		/// <summary>
		/// Holds a PMergeUser when variance is SELECT. Read leaves it null for OK and UNKNOWN, and
		/// Write ignores it for those tags.
		/// </summary>
		public object value; 
		public PMergerAnswer()
		{
		}
		public static PMergerAnswer Create(uint variance, object value)
		{
			return new PMergerAnswer() {variance = variance, value = value};
		}
		
		public void Write(BinaryBuffer buf)
		{
			// The tag byte goes out before the switch checks it, so an unknown variance throws
			// after that byte is already in buf.
			buf.writer.Write((byte)variance);
			switch(variance)
			{
				case OK: {
					break;
				}
				case SELECT: {
					(value as PMergeUser).Write(buf);
					break;
				}
				case UNKNOWN: {
					break;
				}
				default: {
					throw new Exception("Packet incorrect");
				}
			}
		}
		public static PMergerAnswer Read(BinaryReader buf)
		{
			var result = new PMergerAnswer();
			result.variance = buf.ReadByte();
			switch(result.variance)
			{
				case OK: {
					break;
				}
				case SELECT: {
					result.value = PMergeUser.Read(buf);
					break;
				}
				case UNKNOWN: {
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
