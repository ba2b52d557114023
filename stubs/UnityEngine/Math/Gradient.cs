// Stand-in for UnityEngine.Gradient: colour and alpha keys over 0..1.
namespace UnityEngine
{
	public class Gradient
	{
		public GradientColorKey[] colorKeys = new GradientColorKey[] { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
		public GradientAlphaKey[] alphaKeys = new GradientAlphaKey[] { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
		{
			// Keeps the arrays given, where Unity copies the keys.
			this.colorKeys = colorKeys;
			this.alphaKeys = alphaKeys;
		}
	}
}
