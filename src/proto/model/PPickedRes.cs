/*
 * Encodes the outcome of a pick as a tag byte. P_R__OK (0) and P_R__FAIL (1) are followed by a
 * full PObj, while P_R__REMOVED (2) and P_R__NOT_FOUND (3) carry nothing. Read mirrors Write's
 * dispatch and leaves value null for the two empty tags, and any other tag throws.
 */
using System;
using proto;
using Plugins.Serialize;

namespace proto.model
{
	public class  PPickedRes: IRequestPacket
	{
		public const uint P_R__NOT_FOUND = 3u;
		public const uint P_R__REMOVED = 2u;
		public const uint P_R__FAIL = 1u;
		public const uint P_R__OK = 0u;
		public uint variance;
		public object value; 
		public PPickedRes()
		{
		}
		public static PPickedRes Create(uint variance, object value)
		{
			return new PPickedRes() {variance = variance, value = value};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write((byte)variance);
			switch(variance)
			{
				case P_R__OK: {
					(value as PObj).Write(buf);
					break;
				}
				case P_R__FAIL: {
					(value as PObj).Write(buf);
					break;
				}
				case P_R__REMOVED: {
					break;
				}
				case P_R__NOT_FOUND: {
					break;
				}
				default: {
					throw new Exception("Packet incorrect");
				}
			}
		}
		public static PPickedRes Read(BinaryReader buf)
		{
			var result = new PPickedRes();
			result.variance = buf.ReadByte();
			switch(result.variance)
			{
				case P_R__OK: {
					result.value = PObj.Read(buf);
					break;
				}
				case P_R__FAIL: {
					result.value = PObj.Read(buf);
					break;
				}
				case P_R__REMOVED: {
					break;
				}
				case P_R__NOT_FOUND: {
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
