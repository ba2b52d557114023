/*
 * Decodes the family 5, subfamily 5 response: a 16-bit count of friend entries, the entries, then
 * a single big_friend record.
 */
using System.Collections.Generic;
using System.IO;
namespace proto.game.family_0005
{
  public class Packet_0005_05 : IResponsePacket
  {
    public List<proto.model.PFriendInfo> friends_info;
    public proto.model.PUserBase big_friend;
    public int Family { get { return 5; } }
    public int SubFamily { get { return 5; } }

      public void Read(BinaryReader buf)
      {
        // The unsigned count, 0 to 65535, also sizes the list. A count of 0 still gives an empty
        // list, not null.
        int objs_count_friends_info = buf.ReadUInt16();
        friends_info = new  List<proto.model.PFriendInfo>(objs_count_friends_info); 
        for(int a = 0; a < objs_count_friends_info; a++)
        {
      friends_info.Add(proto.model.PFriendInfo.Read(buf));
        }
      // Read after the list with no presence flag, so it is always part of the body.
      big_friend = proto.model.PUserBase.Read(buf);
    }
  }
}
