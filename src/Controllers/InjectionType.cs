/*
 * When dependencies are injected: on start, late on start, or by hand.
 */
namespace Controllers
{
	public enum InjectionType
	{
		OnStart,
		OnStartLate,
		Manual
	}
}
