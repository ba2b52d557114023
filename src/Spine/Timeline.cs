/*
 * Applies animation to a skeleton between lastTime and time, blended by alpha.
 */
namespace Spine {
	public interface Timeline {
		void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> events, float alpha);
	}
}
