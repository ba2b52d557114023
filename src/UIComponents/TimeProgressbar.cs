using Lazy;
using Models;

namespace UIComponents
{
	/// <summary>
	/// Progress bar that fills by itself as the game time goes from StartValue to EndValue.
	/// </summary>
	public class TimeProgressbar : StandardProgressbar
	{
		private LazyDependency<ITimeProvider> _timeProvider = new LazyDependency<ITimeProvider>();
		protected ITimeProvider timeProvider { get { return _timeProvider.Force; } }

		public double StartValue { get; set; }
		public double EndValue { get; set; }

		void Update()
		{
			Percentage = EndValue > StartValue ? (timeProvider.time - StartValue) / (EndValue - StartValue) : 1;
		}
	}
}
