/*
 * Encodes an object's type-specific data as a tag byte followed by a payload chosen by the tag.
 * Tags 0, 1, 2, 3 and 5 carry a PBuilding, PAnimal, PSeedbed, PGarbage or PDecor, and OS_RARE_ITEM
 * (4) carries nothing. Write dispatches on variance to the nested type's Write, and Read
 * dispatches on the tag to the matching static Read. Tags above 5 throw in both directions.
 */
using System;
using proto;
using Plugins.Serialize;

namespace proto.model
{
	public class  PObjSpec: IRequestPacket
	{
		public const uint OS_DECOR = 5u;
		public const uint OS_RARE_ITEM = 4u;
		public const uint OS_GARBAGE = 3u;
		public const uint OS_SEEDBED = 2u;
		public const uint OS_ANIMAL = 1u;
		public const uint OS_BUILDING = 0u;
		public uint variance;
		public object value; 
		public PObjSpec()
		{
		}
		public static PObjSpec Create(uint variance, object value)
		{
			return new PObjSpec() {variance = variance, value = value};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write((byte)variance);
			switch(variance)
			{
				case OS_BUILDING: {
					(value as PBuilding).Write(buf);
					break;
				}
				case OS_ANIMAL: {
					(value as PAnimal).Write(buf);
					break;
				}
				case OS_SEEDBED: {
					(value as PSeedbed).Write(buf);
					break;
				}
				case OS_GARBAGE: {
					(value as PGarbage).Write(buf);
					break;
				}
				case OS_RARE_ITEM: {
					break;
				}
				case OS_DECOR: {
					(value as PDecor).Write(buf);
					break;
				}
				default: {
					throw new Exception("Packet incorrect");
				}
			}
		}
		public static PObjSpec Read(BinaryReader buf)
		{
			var result = new PObjSpec();
			result.variance = buf.ReadByte();
			switch(result.variance)
			{
				case OS_BUILDING: {
					result.value = PBuilding.Read(buf);
					break;
				}
				case OS_ANIMAL: {
					result.value = PAnimal.Read(buf);
					break;
				}
				case OS_SEEDBED: {
					result.value = PSeedbed.Read(buf);
					break;
				}
				case OS_GARBAGE: {
					result.value = PGarbage.Read(buf);
					break;
				}
				// A rare item has no payload, so value stays null after Read.
				case OS_RARE_ITEM: {
					break;
				}
				case OS_DECOR: {
					result.value = PDecor.Read(buf);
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
