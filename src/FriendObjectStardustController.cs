/*
 * Stardust controller whose add, collect and destroy calls do nothing.
 */
using Controllers;

public class FriendObjectStardustController : IObjectStardustController {
	public void add(int amount) {}
	public void collect(bool byTap) {}
	public void objectDestoroyed() {}
}
