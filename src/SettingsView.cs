/*
 * Fills a dialog with one social button per model. It reuses button views already under the
 * container, draws any extra views from a pool, and returns surplus views to the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using Events;
using UIControllers;

public struct SettingsViewModel
{
    public readonly List<SettingsSocialButtonViewModel> socialButtons;

    public SettingsViewModel(List<SettingsSocialButtonViewModel> socialButtons)
    {
        this.socialButtons = (socialButtons);
    }
}

public class SettingsView : AbstractDialogViewController<SettingsViewModel>
{
    public SettingsSocialButtonView socialButtonPrototype;
    private GameObjectsPool<SettingsSocialButtonView> socialButtonsPool;
    public RectTransform socialButtonsContainer;

    protected override void Awake()
    {
        base.Awake();
        socialButtonsPool = new GameObjectsPool<SettingsSocialButtonView>(socialButtonPrototype);
    }

    public override void display(SettingsViewModel viewModel)
    {
        base.display(viewModel);

        int i;
        // Existing children are matched to models by index. For example, 3 children and 2 models
        // reuse the first two and release the third, while 1 child and 4 models reuse it and take
        // three from the pool.
        SettingsSocialButtonView[] currentButtons = socialButtonsContainer.GetComponentsInChildren<SettingsSocialButtonView>();
        for (i = 0; i < viewModel.socialButtons.Count; i++)
        {
            SettingsSocialButtonView buttonView;
            if (i < currentButtons.Length)
            {
                buttonView = currentButtons[i];
            }
            else
            {
                buttonView = socialButtonsPool.Get();
            }
            buttonView.transform.SetParent(socialButtonsContainer, false);

            buttonView.viewModel = viewModel.socialButtons[i];
        }

        // Here i equals the model count, so this releases every child past the last reused index.
        for (int j = i; j < currentButtons.Length; j++)
        {
            socialButtonsPool.Release(currentButtons[j]);
        }
    }
}
