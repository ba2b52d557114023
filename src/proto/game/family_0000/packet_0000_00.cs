/*
 * Decodes the response with Family 0 and SubFamily 0 as one status byte from the constants above.
 * A message string follows only for CLIENT_ERROR and SOCIAL_ERROR.
 */
using System;
using System.IO;
namespace proto.game.family_0000
{
  public class Packet_0000_00 : IResponsePacket
  {
    public const uint WAIT_NEW_CLIENT = 4;
    public const uint OLD_CLIENT = 3;
    public const uint SOCIAL_ERROR = 2;
    public const uint CLIENT_ERROR = 1;
    public const uint INTERNAL_SERVER_ERROR = 0;
    /// <summary>
    /// Holds the last byte read, which is one of 0 to 4 after a Read that did not throw.
    /// </summary>
    public uint variance;
    public object value;
    public int Family { get { return 0; } }
    public int SubFamily { get { return 0; } }

      public void Read(BinaryReader buf)
      {
        // The byte is widened to uint, so the switch only ever sees 0 to 255.
        variance = buf.ReadByte();
        switch(variance)
        {
          // Tags 0, 3 and 4 carry no payload and do not clear value, so on a reused instance value
          // keeps whatever an earlier Read stored.
          case 0:
            break;
          case 1: value = buf.ReadString();
            break;
          case 2: value = buf.ReadString();
            break;
          case 3:
            break;
          case 4:
            break;
          default: throw new Exception("Packet incorrect");
        }
      }
  }
}
