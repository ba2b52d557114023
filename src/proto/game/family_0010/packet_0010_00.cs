/*
 * Decodes the response with Family 16 and SubFamily 0: a 16-bit count followed by that many user
 * events, each read with PUserEvent.Read.
 */
using System.Collections.Generic;
using System.IO;
namespace proto.game.family_0010
{
  public class Packet_0010_00 : IResponsePacket
  {
    public List<proto.model.PUserEvent> value;
    public int Family { get { return 16; } }
    public int SubFamily { get { return 0; } }

      public void Read(BinaryReader buf)
      {
        // Each Read builds a new list, replacing any earlier one; a count of 0 gives an empty
        // list.
        int objs_count_sv_value = buf.ReadUInt16();
        value = new  List<proto.model.PUserEvent>(objs_count_sv_value); 
        for(int a = 0; a < objs_count_sv_value; a++)
        {
      value.Add(proto.model.PUserEvent.Read(buf));
        }
      }
  }
}
