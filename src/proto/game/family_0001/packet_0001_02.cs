/*
 * Decodes the reply to an action, sent as family 1, subfamily 2. Packet_0001_02.Read hands the
 * body to PActionRes.Read, whose variance byte names the action. Tag 4 carries a PSaveT and tag 8
 * a string. The other tags from 0 to 10 carry nothing, and any other tag throws. PActionRes also
 * has a Write with the same layout.
 */
using System;
using System.IO;
namespace proto.game.family_0001
{
  public class PActionRes : IRequestPacket
  {
    /// <summary>
    /// These constants share their numbers with the PAction constants of the same name without the
    /// RES_ prefix.
    /// </summary>
    public const uint RES_ADD_GIFT = 10;
    public const uint RES_RESET_GIFTS_LIMITS = 9;
    public const uint RES_PUSH = 8;
    public const uint RES_RESET_FRIEND_ACTIONS = 7;
    public const uint RES_FINISH_QUEST = 6;
    public const uint RES_UPLOAD_SAVE = 5;
    public const uint RES_GET_SAVE = 4;
    public const uint RES_TO_FUTURE = 3;
    public const uint RES_GENERATE_GARBAGE = 2;
    public const uint RES_RESET_USER = 1;
    public const uint RES_ADD_GOODIES = 0;
    public uint variance;
    public object value;
      public static PActionRes Create(uint variance, object value)
      {
          return new PActionRes { variance = variance, value = value };
      }

      public void Write(BinaryBuffer buf)
      {
        // As in PAction, only the low byte of variance is written, and it goes out before the
        // check, so an unknown tag throws after that byte is written.
        buf.writer.Write((byte)variance);
        switch(variance)
        {
          case 0:
            break;
          case 1:
            break;
          case 2:
            break;
          case 3:
            break;
          case 4:
          (value as proto.model.PSaveT).Write(buf);
            break;
          case 5:
            break;
          case 6:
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
      /// Returns a new PActionRes on each call. value is set only for tags 4 and 8 and stays null
      /// otherwise.
      /// </summary>
      public static PActionRes Read(BinaryReader buf)
      {
        PActionRes sv = new PActionRes();
        sv.variance = buf.ReadByte();
        switch(sv.variance)
        {
          case 0:
            break;
          case 1:
            break;
          case 2:
            break;
          case 3:
            break;
          case 4: 
sv.value = proto.model.PSaveT.Read(buf);
            break;
          case 5:
            break;
          case 6:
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

  public class Packet_0001_02 : IResponsePacket
  {
    public PActionRes value;
    public int Family { get { return 1; } }
    public int SubFamily { get { return 2; } }

      public void Read(BinaryReader buf)
      {
      // Replaces value with a new object each time; nothing follows the action in this body.
      value = PActionRes.Read(buf);
      }
  }
}
