/*
 * Tap and focus callbacks, with flags for whether focus is allowed and kept.
 */
namespace Controllers
{
	public interface IObjectInteractor
	{
		void OnTapped();

		void OnFocused();

		void OnLostFocus();

		bool KeepInFocus { get; }

		bool Focusable { get; }
	}
}
