/*
 * Paintable row: Color tints the image, and DelimiterColor tints the delimiter only when one is
 * assigned.
 */
using UIControllers;
using UnityEngine;
using UnityEngine.UI;

public class GiftsIncomingRow : MonoBehaviour, IPaintableRow
{
	public Image image;
	public Image delimiter;

	public Color Color {
		set { image.color = value; }
	}

	public Color DelimiterColor {
		set {
			if(delimiter != null) {
				delimiter.color = value;
			}
		}
	}
}
