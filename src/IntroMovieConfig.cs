using UnityEngine;

using Spine.Unity;

using UIControllers;

/// <summary>
/// Holds intro movie settings and scene references, edited in the inspector. It registers itself in
/// the IoC container at Awake so the states and the controller can fetch it lazily. The fields
/// include delays, durations and speeds, the Spine skeletons and buttons, and the star and planet
/// objects.
/// </summary>
public class IntroMovieConfig : MonoBehaviour
{
	public float throwSignboardDelay = 1f;

	public float buttonHintDelay = 5f;
	public float buttonMagFactor = 1.3f;
	public float buttonAppearSpeed = 10f;

    public SkeletonGraphic plane;
    public Transform planePivot;
    public SkeletonGraphic signboard;
    public RectTransform flyButton;

    /// <summary>
    /// Hidden from the inspector because it changes at run time and is not set in the editor.
    /// </summary>
    [HideInInspector]
    public float planeSpeed = 0f;

    public float initialSpeed = 0.25f;
    public float flightSpeed = 0.75f;

    public SkeletonGraphic arrow;

    public IntroStarsMover starsMover;

    public IntroStarsContainerMover starsContainerMover;

    public GlobalQuestsMapStarsFlasherController starsFlasher;

    public RectTransform backSoonButton;
    public RectTransform toDiscoveriesButton;
    public RectTransform nothingDoingButton;

    public IntroMoviePlanet firstPlanet;
    public IntroMoviePlanet secondPlanet;
    public IntroMoviePlanet thirdPlanet;
    public IntroMoviePlanet fourthPlanet;

    public float firstPlanetAppearDelay = 2f;
    public float speechBalloonAppearDuration = 1f;
    public float speechBalloonLifetime = 3f;

    public float planeTurnoverDuration = 3f;

    public float planeAccelertion = 50f;

    private void Awake()
    {
        IoC.IoCContainer.RegisterInstance(this);
    }
}
