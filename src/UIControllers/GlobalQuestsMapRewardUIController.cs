/*
 * Reward icon on the quest map. Awake picks a random animation variant, 0, 1 or 2. Setting
 * Resource loads the sprite for the "few" kind of that resource. flyAway, called from an animator
 * state, disables the animator. After one second it eases the icon toward a point above the
 * screen: half the width across, twice the height up. Disabling the object stops that motion and
 * destroys the object.
 */
namespace UIControllers
{
    using System.Collections;

    using Controllers;

    using Lazy;

    using Models;

    using UnityEngine;
    using Time = UnityEngine.Time;
    using UnityEngine.UI;


    public class GlobalQuestsMapRewardUIController: DependentBehaviour
    {
        private static int VariantParam = Animator.StringToHash("Variant");

        private Animator animator;

        public Image Icon;
        public float Speed = 3f;
        public float Timeout = 1f;
        private LazyDependency<SpritesLoader> _spritesLoader = new LazyDependency<SpritesLoader>(false);
        private LazyDependency<UserController> _userController = new LazyDependency<UserController>(true);


        protected SpritesLoader spritesLoader
        {
            get
            {
                return _spritesLoader.Force;
            }
        }


        protected UserController userController
        {
            get
            {
                return _userController.Force;
            }
        }


        protected override void Awake()
        {
            base.Awake();

            animator = GetComponent<Animator>();
            // The integer Random.Range excludes 3, so the variant is 0, 1 or 2.
            animator.SetInteger(VariantParam, Random.Range(0, 3));
        }
        

        private IEnumerator flyAwayCoroutine()
        {
            yield return new WaitForSeconds(1f);

            // Screen pixels, matching the icon's world position on a screen-space canvas.
            Vector2 targetPosition = new Vector3(Screen.width / 2f, Screen.height * 2f);

            while(((Vector2)Icon.rectTransform.position - targetPosition).magnitude > 0.1f)
            {
                // Each frame covers the fraction deltaTime*Speed of the remaining distance, e.g.
                // 3/60 = 5% at 60 fps. The approach only slows down, hence the 0.1 cut-off in the
                // loop test.
                Icon.rectTransform.position = Vector2.Lerp(Icon.rectTransform.position, targetPosition, Time.deltaTime * Speed);
                yield return null;
            }
        }


        private void OnDisable()
        {
            StopAllCoroutines();
            // Any disable, not only the end of the flight, destroys the reward.
            Destroy(gameObject);
        }


        public void flyAway()
        {
            // The animator is disabled first so it no longer drives the icon while the coroutine
            // moves it.
            animator.enabled = false;
            StartCoroutine(flyAwayCoroutine());
        }


        public IResource Resource
        {
            set
            {
                spritesLoader.LoadSpriteToImageAsync(ResourcesFactory.getResourceFewKind(value.Kind), Icon, true);
            }
        }
    }
}
