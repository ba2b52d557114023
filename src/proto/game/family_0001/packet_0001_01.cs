/*
 * Encodes the action request sent as family 1, subfamily 1. PAction is a tagged value whose
 * variance byte selects which payload, if any, follows. Packet_0001_01 sets the family and
 * subfamily on the buffer and then writes that action. PAction.Write and PAction.Read share one
 * tag table: 0 carries a PCost, 2 and 3 an int, 5 a PSaveT, 6 and 8 a string, and the rest only
 * the tag. Tags outside 0 to 10 throw on both sides.
 */
using System;
using System.IO;
namespace proto.game.family_0001
{
  public class PAction : IRequestPacket
  {
    public const uint ADD_GIFT = 10;
    public const uint RESET_GIFTS_LIMITS = 9;
    public const uint PUSH = 8;
    public const uint RESET_FRIEND_ACTIONS = 7;
    public const uint FINISH_QUEST = 6;
    public const uint UPLOAD_SAVE = 5;
    public const uint GET_SAVE = 4;
    public const uint TO_FUTURE = 3;
    public const uint GENERATE_GARBAGE = 2;
    public const uint RESET_USER = 1;
    public const uint ADD_GOODIES = 0;
    /// <summary>
    /// variance holds one of the tag constants above. value must hold the payload type that tag
    /// expects, and is unused for tags without a payload.
    /// </summary>
    public uint variance;
    public object value;
      /// <summary>
      /// Does no checking; a mismatch between variance and value only shows up when Write runs.
      /// </summary>
      public static PAction Create(uint variance, object value)
      {
          return new PAction { variance = variance, value = value };
      }

      public void Write(BinaryBuffer buf)
      {
        // Only the low byte of variance is sent, and it is written before the switch checks the
        // tag. An unknown tag therefore throws with that byte already in the buffer; for example,
        // 266 writes 10 and then throws.
        buf.writer.Write((byte)variance);
        switch(variance)
        {
          case 0:
          (value as proto.model.PCost).Write(buf);
            break;
          case 1:
            break;
          case 2: 
          // value must be a boxed int here. The unboxing cast throws for any other boxed type,
          // even another numeric one such as long.
          buf.writer.Write((int)value);
            break;
          case 3: 
          buf.writer.Write((int)value);
            break;
          case 4:
            break;
          case 5:
          (value as proto.model.PSaveT).Write(buf);
            break;
          case 6: 
          buf.writer.Write(value as string);
            break;
          case 7:
            break;
          case 8: 
          buf.writer.Write(value as string);
            break;
          case 9:
            break;
          case 10:
            break;
          default: throw new Exception("Packet incorrect");
        }
      }

      /// <summary>
      /// Mirrors Write: reads the tag byte, then the payload that tag selects. It returns a new
      /// PAction whose value stays null for tags without a payload.
      /// </summary>
      public static PAction Read(BinaryReader buf)
      {
        PAction sv = new PAction();
        sv.variance = buf.ReadByte();
        switch(sv.variance)
        {
          case 0: 
sv.value = proto.model.PCost.Read(buf);
            break;
          case 1:
            break;
          case 2: 
// Boxed as int, so the (int) cast in Write accepts it on a round trip.
sv.value = buf.ReadInt32();
            break;
          case 3: 
sv.value = buf.ReadInt32();
            break;
          case 4:
            break;
          case 5: 
sv.value = proto.model.PSaveT.Read(buf);
            break;
          case 6: 
sv.value = buf.ReadString();
            break;
          case 7:
            break;
          case 8: 
sv.value = buf.ReadString();
            break;
          case 9:
            break;
          case 10:
            break;
          default: throw new Exception("Packet incorrect");
        }

        return sv ;
      }
  }

  public class Packet_0001_01 : IRequestPacket
  {
    /// <summary>
    /// Its two values equal RESET_GIFTS_LIMITS and ADD_GIFT, so either can be cast to uint and used
    /// as a PAction tag.
    /// </summary>
    public enum EventType { CheatResetGifts = 9, CheatAddGift = 10 }
    public PAction value;
    public Packet_0001_01(PAction value) 
    {
      this.value = value;
    }

      /// <summary>
      /// Sets the routing numbers on the buffer first, then writes only the action's tag and
      /// payload. A null value throws when its Write is called.
      /// </summary>
      public void Write(BinaryBuffer buf)
      {
        buf.family = 1;
        buf.subfamily = 1;
      value.Write(buf);
      }
  }
}
