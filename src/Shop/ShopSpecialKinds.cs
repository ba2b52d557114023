/*
 * Holds three kind identifier strings as public static fields, which are not readonly.
 */
namespace Shop
{
    public static class ShopSpecialKinds
    {
        public static string SpecialStonesGrowKind = "fr_stones_grow";
        public static string SpecialThornsGrowKind = "fr_thorns_grow";
        public static string SpecialWoodsGrowKind = "fr_woods_grow";
    }
}
