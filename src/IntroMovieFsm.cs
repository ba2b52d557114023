/*
 * Builds and starts the intro state machine. Awake registers it in the IoC container. Start takes
 * four states from ComponentSingleton on the intro canvas and creates the fly and fly-around
 * states for the four planets from IntroMovieConfig. It adds all twelve states, chains them with
 * one transition each in a straight line from initial to final, then calls start. OnDestroy
 * deletes the four ComponentSingleton states.
 */
using Lazy;

public class IntroMovieFsm : AbstractFsm {

	protected LazyDependency<IntroMovieConfig> _introMovieConfig = new LazyDependency<IntroMovieConfig>();
	protected IntroMovieConfig introMovieConfig {
		get {
			return _introMovieConfig.Force;
		}
	}

	protected LazyDependency<IntroMovieCanvas> _introMovieCanvas = new LazyDependency<IntroMovieCanvas>();
	protected IntroMovieCanvas introMovieCanvas {
		get {
			return _introMovieCanvas.Force;
		}
	}

    void Awake() {
        IoC.IoCContainer.RegisterInstance(this);
    }

    void Start() {
        var introCanvasTransform = introMovieCanvas.transform;

        // These four states come from ComponentSingleton, one per type, while the per-planet
        // states below are new GameObjects parented to the canvas.
        var initial = ComponentSingleton.get<IntroMovieInitialFsmState>(introCanvasTransform);
        var throwSignboard = ComponentSingleton.get<IntroMovieThrowSignboardFsmState>(introCanvasTransform);
        var hideSignboard = ComponentSingleton.get<IntroMovieHideSignboardFsmState>(introCanvasTransform);

        // The first appearance has no departing planet and waits firstPlanetAppearDelay; the later
        // flights use the two-planet overload with zero delay.
        var firstAppearance = IntroMovieFlyFromToFsmState.create(introMovieConfig.firstPlanet, introMovieConfig.firstPlanetAppearDelay);
        // Each idle state pairs a planet with the button that lets the viewer move on; the fourth
        // planet gets none and leaves by itself after two turnovers.
        var idle1 = IntroMovieFlyAroundFsmState.create<IntroMovieFlyAroundFsmState>(
                introMovieConfig.firstPlanet,
                introMovieConfig.backSoonButton
            );

        var flyFromFirstToSecond = IntroMovieFlyFromToFsmState.create(introMovieConfig.firstPlanet, introMovieConfig.secondPlanet);
        var idle2 = IntroMovieFlyAroundFsmState.create<IntroMovieFlyAroundFsmState>(
            introMovieConfig.secondPlanet,
            introMovieConfig.toDiscoveriesButton
        );

        var flyFromSecondToThird = IntroMovieFlyFromToFsmState.create(introMovieConfig.secondPlanet, introMovieConfig.thirdPlanet);
        var idle3 = IntroMovieFlyAroundFsmState.create<IntroMovieFlyAroundFsmState>(
            introMovieConfig.thirdPlanet,
            introMovieConfig.nothingDoingButton
        );

        var flyFromThirdToFourth = IntroMovieFlyFromToFsmState.create(introMovieConfig.thirdPlanet, introMovieConfig.fourthPlanet);
        var flyAroundFourth = 
            IntroMovieFlyAroundFsmState.create<IntroMovieFlyAroundFourthPlanetFsmState>(introMovieConfig.fourthPlanet);

        var final = ComponentSingleton.get<IntroMovieFinalFsmState>(introCanvasTransform);

        // States are added in playback order, matching the transitions below.
        addState(initial, false);
        addState(throwSignboard, false);
        addState(hideSignboard, false);

        addState(firstAppearance, false);
        addState(idle1, false);

        addState(flyFromFirstToSecond, false);
        addState(idle2, false);

        addState(flyFromSecondToThird, false);
        addState(idle3, false);
        addState(flyFromThirdToFourth, false);

        addState(flyAroundFourth, false);
        addState(final, false);

        // Every state except final has exactly one outgoing transition, giving a single linear
        // path; final ends the movie by firing its Finished event instead.
        addTransition(FsmFactory.createTransition(initial, throwSignboard));
        addTransition(FsmFactory.createTransition(throwSignboard, hideSignboard));
        addTransition(FsmFactory.createTransition(hideSignboard, firstAppearance));

        addTransition(FsmFactory.createTransition(firstAppearance, idle1));
        addTransition(FsmFactory.createTransition(idle1, flyFromFirstToSecond));

        addTransition(FsmFactory.createTransition(flyFromFirstToSecond, idle2));
        addTransition(FsmFactory.createTransition(idle2, flyFromSecondToThird));

        addTransition(FsmFactory.createTransition(flyFromSecondToThird, idle3));
        addTransition(FsmFactory.createTransition(idle3, flyFromThirdToFourth));
        
        addTransition(FsmFactory.createTransition(flyFromThirdToFourth, flyAroundFourth));

        addTransition(FsmFactory.createTransition(flyAroundFourth, final));

        // start comes only after all states and transitions are in place.
        start();
    }

    /// <summary>
    /// Only the four ComponentSingleton states are deleted here; the created per-planet states are
    /// plain child objects of the canvas.
    /// </summary>
    private void deleteSingletons() {
        ComponentSingleton.deleteSingleton<IntroMovieInitialFsmState>();
        ComponentSingleton.deleteSingleton<IntroMovieThrowSignboardFsmState>();
        ComponentSingleton.deleteSingleton<IntroMovieHideSignboardFsmState>();
        ComponentSingleton.deleteSingleton<IntroMovieFinalFsmState>();
    }

    void OnDestroy() {
        deleteSingletons();
    }

}
