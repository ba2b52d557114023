/*
 * Bit flags; 0x9 is Draggable|Special and 0x11 is Draggable|Infinite.
 */
namespace UIControllers {
  public enum ShopItemState {
    Draggable = 0x1,
    Locked = 0x2,
    Complete = 0x4,
    Special = 0x8,
    Infinite = 0x10,

    DraggableSpecial = 0x9,
    DraggableInfinite = 0x11
  }
}
