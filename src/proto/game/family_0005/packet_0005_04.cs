/*
 * Writes a request as family 5, subfamily 4 carrying a list of strings: a 16-bit count, then each
 * string in order.
 */
using System;
using System.Collections.Generic;
namespace proto.game.family_0005
{
  public class Packet_0005_04 : IRequestPacket
  {
    public List<string> value;
    public Packet_0005_04(List<string> value) 
    {
      this.value = value;
    }

      public void Write(BinaryBuffer buf)
      {
        buf.family = 5;
        buf.subfamily = 4;
      {
      // A null list is sent as count 0, the same bytes as an empty list, so the receiver cannot
      // tell the two apart.
      if(value == null) 
      {
          buf.writer.Write((short)0);
      } 
      else {
          buf.writer.Write((short)value.Count);
          for(int i = 0, count = value.Count; i < count; i++) 
          {
          buf.writer.Write(value[i]);
          }
      }
      }
      }
  }
}
