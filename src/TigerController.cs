/// <summary>
/// This building controller reacts to a tap by its default interactor only when no UI is pushed. It
/// then shows a speech balloon with a random anger line, fires the animator's "Anger" trigger, and
/// schedules speechTimeout to pop the balloon after 4 seconds.
/// </summary>
public class TigerController : Controllers.BuildingController 
{  
    public class TigerInteractor : Controllers.AbstractObjectController<Models.BuildingModel>.AbstractObjectInteractor<TigerController>
    {
        private Lazy.LazyDependency<TigerSpeechBalloonView> _tigerSpeechBalloonView = new Lazy.LazyDependency<TigerSpeechBalloonView>(false, null);

        public TigerInteractor(TigerController controller) : base(controller)
        {
        }

        protected TigerSpeechBalloonView tigerSpeechBalloonView
        {
            get { return _tigerSpeechBalloonView.Force; }
        }

        protected override void OnTappedControllerTask()
        {
            base.OnTappedControllerTask();
            // Repeated taps while the balloon is still pushed are ignored.
            if (controller.peekUI() == null)
            {
                // Random.Range with ints excludes the max, so the key ends in 1 through 5, e.g.
                // "tiger_anger_3".
                this.tigerSpeechBalloonView.viewModel = new TigerSpeechBalloonViewModel("tiger_anger_" + UnityEngine.Random.Range(1, 6));
                controller.anger();
                controller.pushUI(this.tigerSpeechBalloonView);
                // Invoke finds the private speechTimeout by name.
                controller.Invoke("speechTimeout", 4f);
            }
        }
    }

    public static int AngerParam;
    private UnityEngine.Animator animator;

    protected override void Awake()
    {
        base.Awake();
        this.animator = base.GetComponentInChildren<UnityEngine.Animator>();
    }

    static TigerController()
    {
        // The hash is computed once and shared by all instances.
        AngerParam = UnityEngine.Animator.StringToHash("Anger");
    }

    private void speechTimeout()
    {
        popUI();
    }

    protected override Controllers.IObjectInteractor createDefaultInteractor()
    {
        return new TigerController.TigerInteractor(this);
    }

    private void anger()
    {
        animator.SetTrigger(AngerParam);
    }
}
