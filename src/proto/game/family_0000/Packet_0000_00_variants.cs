/*
 * Five further names for Packet_0000_00 codes; each constant holds the same value as the code it
 * is assigned from.
 */
namespace proto.game.family_0000
{
  public static class Packet_0000_00_variants
  {
    public const uint DEFAULT = Packet_0000_00.INTERNAL_SERVER_ERROR;
    public const uint CLIENT = Packet_0000_00.CLIENT_ERROR;
    public const uint SOCIAL = Packet_0000_00.SOCIAL_ERROR;
    public const uint TO_STORE = Packet_0000_00.OLD_CLIENT;
    public const uint WAIT_CLIENT = Packet_0000_00.WAIT_NEW_CLIENT;
  }
}
