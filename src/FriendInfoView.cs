/*
 * Shows the visited friend's name, quest status, level and avatar. Assigning viewModel sets the
 * texts at once and downloads the avatar in a coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using Controllers;
using IoC;

public class FriendInfoView : LoggableBehaviour {

	public Text nameText;
	public Text globalQuestStatusText;
	public Text levelText;
	public RawImage avatar;

	protected override void Awake() {
		base.Awake();
		IoCContainer.RegisterInstance<FriendInfoView>(this);
	}

	private IEnumerator loadAvatarCoroutine(string avatarUrl) {
		// The old avatar is cleared so it doesn't stay on screen while the new one downloads.
		avatar.texture = null;
		WWW www = new WWW(avatarUrl);
		yield return www;
		avatar.texture = www.texture;
	}

	public FriendInfoViewModel viewModel {
		set {
			nameText.text = value.name;
			globalQuestStatusText.text = value.globalQuestStatus;
			levelText.text = value.level;
			// Earlier loads are stopped first. If viewModel is set twice in quick succession, only
			// the second download can assign the texture.
			StopAllCoroutines();
			StartCoroutine(loadAvatarCoroutine(value.avatarUrl));
		}
	}

}
