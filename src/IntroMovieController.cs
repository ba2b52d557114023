/*
 * Connects the intro movie's UI buttons and plane speed to the state machine. The fly button moves
 * the machine to its next state. The three answer buttons set a flag on the current fly-around
 * state, or do nothing in any other state. Skip exits the current state and fires the Finished
 * event. The stars flasher runs only while the plane speed is zero.
 */
using Events;

using Spine.Unity;

using UnityEngine;

public class IntroMovieController : MonoBehaviour
{
	private Lazy.LazyDependency<IntroMovieFsm> _introMovieFsm = new Lazy.LazyDependency<IntroMovieFsm>();
	protected IntroMovieFsm introMovieFsm
	{
		get
		{ return _introMovieFsm.Force; }
	}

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

    public void onFlyButtonClick()
    {
        introMovieFsm.toNextState(null);
    }

    private void proceedToNextPlanet()
    {
        // The cast gives null for other state types, so clicks outside the fly-around state are
        // ignored.
        var currentState = introMovieFsm.currentState as IntroMovieFlyAroundFsmState;
        if(currentState != null)
        {
            currentState.proceedToNextPlanet = true;
        }
    }

    public void onBackSoonButtonClick()
    {
        proceedToNextPlanet();
    }

    public void onToDiscoveriesButtonClick()
    {
        proceedToNextPlanet();
    }

    public void onNothingDoingButtonClick()
    {
        proceedToNextPlanet();
    }

    public void onSkipButtonClick()
    {
        if(introMovieFsm.currentState != null)
        {
            // Exiting first lets the state stop its coroutine before the movie reports that it has
            // finished.
            introMovieFsm.currentState.onExit();
        }

        GameEvents.IntroMovie[IntroMovieEventType.Finished].fire();
    }

    private void OnEnable()
    {
        // The subscription is added here and removed in OnDisable, so the handler is attached only
        // while this object is enabled.
        introMoviePlane.onSpeedChanged += onPlaneSpeedChanged;
    }

    private void OnDisable()
    {
        introMoviePlane.onSpeedChanged -= onPlaneSpeedChanged;
    }

    /// <summary>
    /// Turns the flasher on when the speed reaches exactly 0 and off for any other value, changing
    /// it only when its state differs.
    /// </summary>
    private void onPlaneSpeedChanged(float speed)
    {
        if(speed == 0)
        {
            if(!introMovieConfig.starsFlasher.enabled)
            {
                introMovieConfig.starsFlasher.enabled = true;
            }
        }
        else
        {
            if(introMovieConfig.starsFlasher.enabled)
            {
                introMovieConfig.starsFlasher.enabled = false;
            }
        }
    }
}
