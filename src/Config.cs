/*
 * Holds compile-time constants for the shop variant and social identifiers.
 */
using UnityEngine;

public class Config
{
    public const ShopType shopType = ShopType.New;
    public const string uid = "vk_1000001";
    public const string VKApplicationId = "YOUR_VK_APP_ID";

    public enum ShopType {
    	Base,
    	New
    }
}
