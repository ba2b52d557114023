// Stand-in for TouchScript's FullscreenLayer: a layer that takes touches anywhere on the screen.
namespace TouchScript.Layers
{
	public class FullscreenLayer : TouchLayer
	{
	}
}
