/*
 * Tap animation with optional magnitude and speed overrides, plus whether one is playing.
 */
namespace Controllers
{
	public interface IObjectAnimationController
	{
		void tapped(float? tapAnimationMagnitude = null, float? tapAnimationSpeed = null);

		bool isPlaying { get; }
	}
}
