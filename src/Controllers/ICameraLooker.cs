/*
 * Can turn to the camera, and reports whether it should and whether it is destroyed.
 */
namespace Controllers
{
	public interface ICameraLooker
	{
		bool IsDestroyed { get; }

		bool ShouldLook { get; }

		void lookAtCamera();
	}
}
