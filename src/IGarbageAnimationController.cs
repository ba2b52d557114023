/*
 * Garbage animations for chopping, disappearing and appearing, on top of tap animation.
 */
using Controllers;

public interface IGarbageAnimationController : IObjectAnimationController
{
	void chopped();

	void disappear();

	void appear();
}
