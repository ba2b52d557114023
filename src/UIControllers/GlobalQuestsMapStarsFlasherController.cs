/*
 * Flashes child star images. On enable, up to 30 random stars each start a coroutine that eases
 * the colour to white and the scale to 1.5 times, then back to their start. Each star is then
 * restored exactly and returned to the idle list, and another random star starts. So the count of
 * flashing stars holds steady while idle stars remain. Disabling stops all flashes and restores
 * every star that was flashing.
 */
namespace UIControllers
{
    using System.Collections;
    using System.Collections.Generic;

    using UnityEngine;
    using UnityEngine.UI;


    /// <summary>
    /// Snapshot of a star's starting colour and scale. As a struct it is copied, and List.Remove
    /// finds it by field-wise equality.
    /// </summary>
    internal struct StarState
    {
        public Image Star;
        public Color Color;
        public Vector3 Scale;

        public StarState(Image star)
        {
            Star = star;
            Color = star.color;
            Scale = star.transform.localScale;
        }


        public void restore()
        {
            Star.color = Color;
            Star.transform.localScale = Scale;
        }
    }


    public class GlobalQuestsMapStarsFlasherController: MonoBehaviour
    {
        private List<StarState> flashingStars;
        private List<Image> restStars;


        private void Awake()
        {
            flashingStars = new List<StarState>();
            // GetComponentsInChildren also includes an Image on this object itself.
            restStars = new List<Image>(GetComponentsInChildren<Image>());
        }


        void Start()
        {

        }


        private void OnEnable()
        {
            // With fewer than 30 stars, the extra calls find the idle list empty and do nothing.
            for(int i = 0; i < 30; i++)
            {
                flashRandomStar();
            }
        }


        private void OnDisable()
        {
            StopAllCoroutines();

            // Each flashing star gets its saved colour and scale back and returns to the idle
            // list, so the next enable starts from the full set.
            while(flashingStars.Count > 0)
            {
                var starState = flashingStars[0];
                restStars.Add(starState.Star);
                flashingStars.RemoveAt(0);

                starState.restore();
            }
        }


        private void flashRandomStar()
        {
            // Nothing starts when every star is already flashing.
            if(restStars.Count > 0)
            {
                var restStarIndex = Random.Range(0, restStars.Count);
                var star = restStars[restStarIndex];
                restStars.RemoveAt(restStarIndex);

                var starState = new StarState(star);
                flashingStars.Add(starState);

                StartCoroutine(flashStarCoroutine(starState));
            }
        }


        private IEnumerator flashStarCoroutine(StarState starState)
        {
            var star = starState.Star;
            var speed = Random.Range(3f, 5f);
            // Distance between the RGBA values taken as a 4D vector; below 0.1 counts as arrived.
            while(((Vector4)(star.color - Color.white)).magnitude > 0.1f)
            {
                star.color = Color.Lerp(star.color, Color.white, Time.deltaTime * speed);
                // Grows toward 1.5 times the saved scale, e.g. 1 becomes 1.5.
                star.transform.localScale = Vector3.Lerp(star.transform.localScale, starState.Scale * 1.5f, Time.deltaTime * speed);
                yield return null;
            }

            while(((Vector4)(star.color - starState.Color)).magnitude > 0.1f)
            {
                star.color = Color.Lerp(star.color, starState.Color, Time.deltaTime * speed);
                star.transform.localScale = Vector3.Lerp(star.transform.localScale, starState.Scale, Time.deltaTime * speed);
                yield return null;
            }

            // Snaps to the exact saved values, since the easing stops within 0.1 of them.
            starState.restore();
            restStars.Add(star);
            flashingStars.Remove(starState);

            // Each finished flash starts the next one, keeping the chain going until OnDisable
            // stops it.
            flashRandomStar();
        }
    }
}
