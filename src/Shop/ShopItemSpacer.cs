/*
 * Plain spacer row that can be painted; the delimiter is optional and skipped when unassigned.
 */
using UnityEngine;
using UIControllers;
using UnityEngine.UI;

namespace Shop
{
    public class ShopItemSpacer : MonoBehaviour, IPaintableRow
    {
        public Image Image;
        public Image Delimiter;

        public Color Color { set { Image.color = value; } }
        public Color DelimiterColor { set { if (Delimiter != null) Delimiter.color = value; } }
    }
}
