/*
 * Encodes a quest target state as a tag byte: QTOPEN (0) is followed by an int, and QTDONE (1)
 * carries nothing. Read sets value to the boxed int for open targets and leaves it null for done
 * ones, and other tags throw.
 */
using System;
using proto;
using Plugins.Serialize;

namespace proto.model
{
	public class  PQuestTarget: IRequestPacket
	{
		public const uint QTDONE = 1u;
		public const uint QTOPEN = 0u;
		public uint variance;
		public object value; 
		public PQuestTarget()
		{
		}
		public static PQuestTarget Create(uint variance, object value)
		{
			return new PQuestTarget() {variance = variance, value = value};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write((byte)variance);
			switch(variance)
			{
				case QTOPEN: {
					// value must be a boxed int here; unboxing anything else throws after the tag
					// byte has been written.
					buf.writer.Write((int)value);
					break;
				}
				case QTDONE: {
					break;
				}
				default: {
					throw new Exception("Packet incorrect");
				}
			}
		}
		public static PQuestTarget Read(BinaryReader buf)
		{
			var result = new PQuestTarget();
			result.variance = buf.ReadByte();
			switch(result.variance)
			{
				case QTOPEN: {
					result.value = buf.ReadInt32();
					break;
				}
				case QTDONE: {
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
