/*
 * Five further names for PResAction result codes of packet_0010_02; each constant holds the same
 * value as the code it is assigned from.
 */
using proto.game.family_0010.packet_0010_02;

namespace proto.game.family_0010
{
  public static class Packet_0010_02_variants
  {
    public const uint NEW_GARBAGE = PResAction.RES_NEW_BUILDING;
    public const uint NEW_NEW_RARE = PResAction.RES_NEW_ANIMAL;
    public const uint GARDEN = PResAction.RES_NEW_SEEDBED;
    public const uint NEW_NEW_DECOR = PResAction.RES_NEW_DECOR;
    public const uint RES_USE_FERTILIZER = PResAction.RES_USE_FERTILIZER;
  }
}
