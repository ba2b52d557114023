using UnityEngine;

namespace UIControllers
{
	/// <summary>
	/// Paints the active rows below it in two alternating colours, the delimiters likewise.
	/// </summary>
	public class RowPainter : MonoBehaviour
	{
		public Color EvenColor = Color.white;
		public Color OddColor = Color.white;
		public Color EvenDelimiterColor = Color.white;
		public Color OddDelimiterColor = Color.white;

		public void repaint()
		{
			IPaintableRow[] rows = GetComponentsInChildren<IPaintableRow>();
			for (int i = 0; i < rows.Length; i++)
			{
				rows[i].Color = i % 2 == 0 ? EvenColor : OddColor;
				rows[i].DelimiterColor = i % 2 == 0 ? EvenDelimiterColor : OddDelimiterColor;
			}
		}
	}
}
