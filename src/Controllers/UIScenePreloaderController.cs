/*
 * Boots the app from this scene. Start checks device support. Unsupported devices get a blocking
 * dialog, which is dismissed after three seconds only in debug builds. Otherwise load streams the
 * "UI" scene from the "scenes" asset bundle and moves the loading screen's percentage toward
 * LoadingTimePart while scene activation is held back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System;
using UIControllers;
using Models;

namespace Controllers {
	/// <summary>
	/// UIs the scene preloader controller.
	/// </summary>
	public class UIScenePreloaderController : MonoBehaviour {
		public LoadingScreenUIController LoadingScreenUIController;
		public UnsupportedDeviceDialog UnsupportedDeviceDialog;
		public CyriFen.Common.DeviceSupport.DeviceSupport DeviceSupport;
		/// <summary>
		/// Share of the loading bar given to bundle loading. Bundle progress is scaled into 0..0.8,
		/// so the bar ends at 0.8 when load hands off.
		/// </summary>
		public static float LoadingTimePart = 0.8f;

		void Awake () {
			// Registered in Awake so other objects can resolve this controller from the IoC
			// container before any Start runs.
			IoC.IoCContainer.RegisterInstance (this);
			UnsupportedDeviceDialog.hide ();
		}
		IEnumerator skipUnsupportedAndContinue()
		{
			var delay = 3f;
			UnsupportedDeviceDialog.showWithDebugLabel("In debug mode we see this text and automatically continue after " + delay + " seconds");
			yield return new WaitForSeconds(delay);
			UnsupportedDeviceDialog.hide ();
			startLoad ();
		}

		void Start () {
			if (DeviceSupport.isSupported) {
				startLoad();
			} else {
				UnsupportedDeviceDialog.show ();
				// The dialog is recentered by zeroing its anchored position.
				var unsupporteDialogRectTransform = UnsupportedDeviceDialog.transform as RectTransform;
				unsupporteDialogRectTransform.anchoredPosition = Vector2.zero;
				if (Debug.isDebugBuild) {
					StartCoroutine (skipUnsupportedAndContinue());
				}
			}
		}

		void startLoad() {
			StartCoroutine(load());
		}

		IEnumerator load () {
			AssetBundles.AssetBundleManager.SetSourceAssetBundleDirectory("/AssetBundles/"+AssetBundles.Utility.GetPlatformName()+"/");
			AssetBundles.AssetBundleManager.ActiveVariants = new []{"1x"};
			// Bundle lookups need the manager initialized first, so LoadLevelAsync only runs after
			// this yield completes.
			yield return AssetBundles.AssetBundleManager.Initialize();

			var operation = AssetBundles.AssetBundleManager.LoadLevelAsync("scenes", "UI", true);
			operation.AllowSceneActivation = false;
			// Unity's async scene loads stop at 0.9 while activation is disallowed, so 0.9 is
			// treated as ready. For example, progress 0.45 shows 0.36 on the bar.
			while (operation.Progress < 0.9f) {
				LoadingScreenUIController.Percentage = LoadingTimePart * operation.Progress;
				yield return null;
			}
				
			LoadingScreenUIController.Percentage = LoadingTimePart;

			// Activation is released only after the bar reaches LoadingTimePart.
			operation.AllowSceneActivation = true;
		}
	}
}
