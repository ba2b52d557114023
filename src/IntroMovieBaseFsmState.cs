/*
 * Base class for intro movie states, with helpers for one coroutine and for Spine animations. run
 * stops any running coroutine before starting a new runCoroutine, and onExit stops it, so each
 * state has at most one coroutine running. Subclasses override runCoroutine for their timeline and
 * use the helpers to show or hide parts, pause or play skeletons by time scale, and seek to
 * animation events. The plane and config are fetched through lazy dependencies.
 */
using System.Collections;

using Spine;
using Spine.Unity;

using UnityEngine;
using UnityEngine.UI;

using Debug = UnityEngine.Debug;

public abstract class IntroMovieBaseFsmState : MonoBehaviour, IFsmState
{
    private Coroutine _runCoroutine = null;

	private Lazy.LazyDependency<IntroMoviePlane> _introMoviePlane = new Lazy.LazyDependency<IntroMoviePlane>();
	protected IntroMoviePlane introMoviePlane
	{
		get
		{ return _introMoviePlane.Force; }
	}
	
	private Lazy.LazyDependency<IntroMovieConfig> _introMovieConfig = new Lazy.LazyDependency<IntroMovieConfig>();
	protected IntroMovieConfig introMovieConfig
	{
		get
		{ return _introMovieConfig.Force; }
	}

    public virtual void onEnter()
    {
    }

    public virtual void onExit()
    {
        stop();
    }

    protected virtual void run()
    {
        stop();
        
        _runCoroutine = StartCoroutine(runCoroutine());
    }

    /// <summary>
    /// The default coroutine ends at once; a state with its own sequence overrides it.
    /// </summary>
    protected virtual IEnumerator runCoroutine()
    {
        yield break;
    }

    protected void stop()
    {
        if(_runCoroutine != null)
        {
            StopCoroutine(_runCoroutine);
            _runCoroutine = null;
        }
    }

    protected void display(Component component)
    {
        component.gameObject.SetActive(true);
    }

    protected void hide(Component component)
    {
        component.gameObject.SetActive(false);
    }

    /// <summary>
    /// Playing and pausing only change the time scale, so pausing holds the current frame.
    /// </summary>
    protected void play(SkeletonGraphic skeletonGraphic)
    {
        skeletonGraphic.AnimationState.TimeScale = 1f;
    }

    protected void stop(SkeletonGraphic skeletonGraphic)
    {
        skeletonGraphic.AnimationState.TimeScale = 0f;
    }

    protected void setTime(SkeletonGraphic skeletonGraphic, float time)
    {
        // Only track 0 is used, here and in jumpToEventTime.
        var trackEntry = skeletonGraphic.AnimationState.GetCurrent(0);

        trackEntry.Time = time;
    }

    /// <summary>
    /// Picks the named animation or the first one, takes its first event timeline, then the named
    /// event or the first one, and moves track 0 to that event's time.
    /// </summary>
    protected void jumpToEventTime(SkeletonGraphic skeletonGraphic, bool stop = false, string animationName = null, string eventName = null)
    {
        var animations = skeletonGraphic.SkeletonData.Animations;
        var animation = string.IsNullOrEmpty(animationName) ? animations.Items[0] : animations.Find(testedAnimation => testedAnimation.Name == animationName);

        var timeline = (animation.timelines.Find(testedTimeline => testedTimeline is EventTimeline)) as EventTimeline;

        var ev = string.IsNullOrEmpty(eventName) ? timeline.Events[0] : System.Array.Find(timeline.Events, testedEv => testedEv.Data.Name == eventName);

        skeletonGraphic.AnimationState.GetCurrent(0).Time = ev.Time;

        if(stop)
        {
            // The bool parameter hides the stop method, so the call goes through this.
            this.stop(skeletonGraphic);
        }
        else
        {
            play(skeletonGraphic);
        }
    }

	/// <summary>
	/// Any caller may set the owning state machine, but only the state and its subclasses can read
	/// it.
	/// </summary>
	public IFsm fsm
	{
		protected get;
		set;
	}

    protected void hideAllButtons()
    {
        hide(introMovieConfig.arrow);
        hide(introMovieConfig.flyButton);
        hide(introMovieConfig.backSoonButton);
        hide(introMovieConfig.toDiscoveriesButton);
        hide(introMovieConfig.nothingDoingButton);
    }
}
