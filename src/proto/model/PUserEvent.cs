/*
 * Tagged union for one user event: variance picks the case, and value holds an object of the type
 * that case requires. Write sends the tag as one byte and then the payload. Read reads the tag and
 * builds the matching payload. Tags outside 0 to 21 throw in both directions. The named constants
 * map cases to tags, and some names share a tag.
 */
using System;
using System.Collections.Generic;
using proto.tuples;
using System.IO;

namespace proto.model
{
	public class PUserEvent: IRequestPacket
	{
		
		public const uint GIFT = 21;
		/// <summary>
		/// These are aliases: COST shares tag 17 with ADDED, BUILD_READY and PRINCE_HOUSE_REPLACE
		/// share 15 with NEW_OBJ, and LOCATION shares 14 with UNLOCK_EXPANSION, so Read can only
		/// return the shared tag.
		/// </summary>
		public const uint COST = ADDED;
		public const uint BUILD_READY = NEW_OBJ;
		public const uint PRINCE_HOUSE_REPLACE = NEW_OBJ;
		public const uint LOCATION = UNLOCK_EXPANSION;
		public const uint MESSAGE = 20;
		public const uint STAGE = 19;
		public const uint BOARD_ORDERS = 18;
		public const uint ADDED = 17;
		public const uint STARDUST_OBJS = 16;
		public const uint NEW_OBJ = 15;
		public const uint UNLOCK_EXPANSION = 14;
		public const uint QUEST_OWNER_LEVEL = 13;
		public const uint EDIT_QUEST = 12;
		public const uint FINISH_QUEST = 11;
		public const uint START_QUEST = 10;
		public const uint STORY = 9;
		public const uint LEVEL = 8;
		public const uint ALINK = 7;
		public const uint BOOSTER_PART = 6;
		public const uint COLLECTION_ELEMENT = 5;
		public const uint EXP = 4;
		public const uint RESERVES = 3;
		public const uint STARDUST = 2;
		public const uint GOLD = 1;
		public const uint COIN = 0;
		/// <summary>
		/// Sent as a single byte; Read always yields a value from 0 to 255.
		/// </summary>
		public uint variance;
		/// <summary>
		/// A boxed int for tags 0, 1, 2, 4, 6 and 8, a string for 9, 11, 19 and 20, and a model or
		/// list for the rest.
		/// </summary>
		public object value;
		
		public PUserEvent() {}
		
		
		public static PUserEvent Create(uint variance, object value)
		{
			return new PUserEvent() {variance=variance, value=value};
		}
		
		public void Write(BinaryBuffer buf)
		{
			buf.writer.Write((byte)variance);
			switch(variance) {
				
				case 0:
				// This is an unboxing cast, so value must be a boxed int; a boxed long or uint
				// throws InvalidCastException.
				buf.writer.Write((int) value);
				break;
				
				case 1:
				buf.writer.Write((int) value);
				break;
				
				case 2:
				buf.writer.Write((int) value);
				break;
				
				// The as cast yields null on a wrong type, so a mismatched value fails with
				// NullReferenceException rather than a cast error.
				case 3:
				(value as PReserve).Write(buf);
				break;
				
				case 4:
				buf.writer.Write((int) value);
				break;
				
				case 5:
				(value as str_i).Write(buf);
				break;
				
				case 6:
				buf.writer.Write((int) value);
				break;
				
				case 7:
				(value as PAlinkEvent).Write(buf);
				break;
				
				case 8:
				buf.writer.Write((int) value);
				break;
				
				case 9:
				// A null value or one that is not a string reaches BinaryWriter as null, which
				// throws.
				buf.writer.Write(value as string);
				break;
				
				case 10:
				(value as PQuest).Write(buf);
				break;
				
				case 11:
				buf.writer.Write(value as string);
				break;
				
				case 12:
				(value as PQuest).Write(buf);
				break;
				
				case 13:
				(value as str_i).Write(buf);
				break;
				
				case 14:
				(value as i_a_PObj_a).Write(buf);
				break;
				
				case 15:
				(value as PObj).Write(buf);
				break;
				
				case 16:
				{
					
					// Uses the same ushort count prefix as PUser; a null or wrongly typed value
					// writes count 0.
					if((value as List<PObjId_i>) == null){ buf.writer.Write((ushort)0);} else
					{
						buf.writer.Write((ushort)((value as List<PObjId_i>)).Count);
						for(int __i=0; __i<((value as List<PObjId_i>)).Count; ++__i)
						{
							((value as List<PObjId_i>))[__i].Write(buf);
						}
					}
				}
				break;
				
				case 17:
				(value as PCost).Write(buf);
				break;
				
				case 18:
				{
					
					if((value as List<PBoardOrder>) == null){ buf.writer.Write((ushort)0);} else
					{
						buf.writer.Write((ushort)((value as List<PBoardOrder>)).Count);
						for(int __i=0; __i<((value as List<PBoardOrder>)).Count; ++__i)
						{
							((value as List<PBoardOrder>))[__i].Write(buf);
						}
					}
				}
				break;
				
				case 19:
				buf.writer.Write(value as string);
				break;
				
				case 20:
				buf.writer.Write(value as string);
				break;
				
				case 21:
				(value as PUserGift).Write(buf);
				break;
				// An unknown tag throws only after its tag byte is already in the buffer.
				default: throw new Exception("Packet incorrect");
			}
		}
		
		public static PUserEvent Read(BinaryReader buf)
		{
			PUserEvent __model = new PUserEvent();
			// Tags 22 to 255 fit in the byte but reach the default case and throw.
			__model.variance = buf.ReadByte();
			switch(__model.variance) {
				
				case 0:
				// Integer cases come back as boxed int, which matches the unboxing cast in Write.
				__model.value = buf.ReadInt32();
				break;
				
				case 1:
				__model.value = buf.ReadInt32();
				break;
				
				case 2:
				__model.value = buf.ReadInt32();
				break;
				
				case 3:
				__model.value = PReserve.Read(buf);
				break;
				
				case 4:
				__model.value = buf.ReadInt32();
				break;
				
				case 5:
				__model.value = str_i.Read(buf);
				break;
				
				case 6:
				__model.value = buf.ReadInt32();
				break;
				
				case 7:
				__model.value = PAlinkEvent.Read(buf);
				break;
				
				case 8:
				__model.value = buf.ReadInt32();
				break;
				
				case 9:
				__model.value = buf.ReadString();
				break;
				
				case 10:
				__model.value = PQuest.Read(buf);
				break;
				
				case 11:
				__model.value = buf.ReadString();
				break;
				
				case 12:
				__model.value = PQuest.Read(buf);
				break;
				
				case 13:
				__model.value = str_i.Read(buf);
				break;
				
				case 14:
				__model.value = i_a_PObj_a.Read(buf);
				break;
				
				case 15:
				__model.value = PObj.Read(buf);
				break;
				
				case 16:
				{
					int __len = buf.ReadUInt16();
					// The list's capacity is the count read just before it, and the elements
					// follow one after another.
					__model.value = new List<PObjId_i>(__len);
					for(int __i=0; __i<__len; ++__i)
					{
						(__model.value as List<PObjId_i>).Add(PObjId_i.Read(buf));
					}
				}
				break;
				
				case 17:
				__model.value = PCost.Read(buf);
				break;
				
				case 18:
				{
					int __len = buf.ReadUInt16();
					__model.value = new List<PBoardOrder>(__len);
					for(int __i=0; __i<__len; ++__i)
					{
						(__model.value as List<PBoardOrder>).Add(PBoardOrder.Read(buf));
					}
				}
				break;
				
				case 19:
				__model.value = buf.ReadString();
				break;
				
				case 20:
				__model.value = buf.ReadString();
				break;
				
				case 21:
				__model.value = PUserGift.Read(buf);
				break;
				default: throw new Exception("Packet incorrect");
			}
			return __model;
		}
	}
}
