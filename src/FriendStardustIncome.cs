/*
 * Pooled stardust income object; release hands it back to the FriendStardustIncomePool, which is
 * resolved lazily when first used.
 */
using Controllers;
using Lazy;


public class FriendStardustIncome : LoggableBehaviour, IPoolable {
	private LazyDependency<FriendStardustIncomePool> _friendStardustIncomePool = new LazyDependency<FriendStardustIncomePool>();
	protected FriendStardustIncomePool friendStardustIncomePool {get{return _friendStardustIncomePool.Force;}}

	public void release()
	{
		friendStardustIncomePool.release(this);
	}
}
