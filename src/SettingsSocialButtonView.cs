/*
 * Shows one social-account button. Assigning a view model loads its icon sprite by id and fires an
 * animator trigger for the connected or disconnected look. The current animator state can be read
 * back to tell which look is showing.
 */
using Controllers;
using UnityEngine;
using Lazy;
using UnityEngine.UI;

public class SettingsSocialButtonView : LoggableBehaviour
{
    private SettingsSocialButtonViewModel _viewModel;
    public static int ConnectedAnimatorParam;
    public static int DisconnectedAnimatorParam;

    private LazyDependency<SpritesLoader> _spritesLoader = new LazyDependency<SpritesLoader>();
    protected SpritesLoader spritesLoader
    {
        get { return this._spritesLoader.Force; }
    }

    private Animator animator;
    public Image icon;

    /// <summary>
    /// The hashes are computed once for the type, so the setter and the state check compare ints
    /// instead of strings.
    /// </summary>
    static SettingsSocialButtonView()
    {
        ConnectedAnimatorParam = Animator.StringToHash("Connected");
        DisconnectedAnimatorParam = Animator.StringToHash("Disconnected");
    }

    protected override void Awake()
    {
        base.Awake();
        this.animator = GetComponent<Animator>();
    }

    public SettingsSocialButtonViewModel viewModel
    {
        get { return this._viewModel; }
        // Requires Awake to have run, since the animator reference is only fetched there.
        set
        {
            this._viewModel = value;
            this.spritesLoader.LoadSpriteToImage(value.id, this.icon);
            this.animator.SetTrigger(value.isConnected ? SettingsSocialButtonView.ConnectedAnimatorParam : SettingsSocialButtonView.DisconnectedAnimatorParam);
        }
    }

    /// <summary>
    /// True only when the short name of the current state on animator layer 0 hashes to the same
    /// value as "Connected".
    /// </summary>
    public bool isConnectedState
    {
        get
        {
            var state = (this.animator.GetCurrentAnimatorStateInfo(0).shortNameHash == SettingsSocialButtonView.ConnectedAnimatorParam);
            return state;
        }
    }
}
