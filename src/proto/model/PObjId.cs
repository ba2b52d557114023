/*
 * Encodes an object identifier as one tag byte for the category (building 0 through decor 4)
 * followed by an int. Every defined tag carries the same int payload, so only the tag tells the
 * categories apart. Read stores the tag in variance and the boxed int in value; a tag above 4
 * throws.
 */
using System;
using proto;
using Plugins.Serialize;

namespace proto.model
{
	public class  PObjId: IRequestPacket
	{
		public const uint O_ID_DECOR = 4u;
		public const uint O_ID_GARBAGE = 3u;
		public const uint O_ID_SEEDBED = 2u;
		public const uint O_ID_ANIMAL = 1u;
		public const uint O_ID_BUILDING = 0u;
		public uint variance;
		public object value; 
		public PObjId()
		{
		}
		public static PObjId Create(uint variance, object value)
		{
			return new PObjId() {variance = variance, value = value};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write((byte)variance);
			switch(variance)
			{
				case O_ID_BUILDING: {
					// value must hold a boxed int. Unboxing anything else, null included, throws,
					// and by then the tag byte has already been written.
					buf.writer.Write((int)value);
					break;
				}
				case O_ID_ANIMAL: {
					buf.writer.Write((int)value);
					break;
				}
				case O_ID_SEEDBED: {
					buf.writer.Write((int)value);
					break;
				}
				case O_ID_GARBAGE: {
					buf.writer.Write((int)value);
					break;
				}
				case O_ID_DECOR: {
					buf.writer.Write((int)value);
					break;
				}
				default: {
					throw new Exception("Packet incorrect");
				}
			}
		}
		public static PObjId Read(BinaryReader buf)
		{
			var result = new PObjId();
			result.variance = buf.ReadByte();
			switch(result.variance)
			{
				case O_ID_BUILDING: {
					// The int is boxed into value, so callers cast it back with (int)value.
					result.value = buf.ReadInt32();
					break;
				}
				case O_ID_ANIMAL: {
					result.value = buf.ReadInt32();
					break;
				}
				case O_ID_SEEDBED: {
					result.value = buf.ReadInt32();
					break;
				}
				case O_ID_GARBAGE: {
					result.value = buf.ReadInt32();
					break;
				}
				case O_ID_DECOR: {
					result.value = buf.ReadInt32();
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
