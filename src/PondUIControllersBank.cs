using IoC;
using UnityEngine;

/// <summary>
/// All pond UI controllers.
/// Added on the game root object.
/// </summary>
public class PondUIControllersBank : UIControllers.ProducerUIControllersBank
{
	/// <summary>
	/// Registered so other code can resolve this bank by type.
	/// </summary>
	void Awake()
	{
		IoCContainer.RegisterInstance<PondUIControllersBank>(this);
	}
}
