/*
 * Loads UI sprites from the "ui.1x" asset bundle, either by coroutine with a callback or
 * synchronously. The instance registers itself in the IoC container so other code can resolve it.
 * The async overloads start the generic Load coroutine, which waits on the AssetBundleManager
 * request and then hands the asset to a callback. The Image overload sits on top of this: it skips
 * the load if the image already shows that sprite, hides the image while loading, and restores its
 * color afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AssetBundles;
using IoC;
using UnityDI;

namespace Controllers
{
    using UnityEngine;
    using UnityEngine.UI;

    public class SpritesLoader : MonoBehaviour
    {
        [Dependency]
        public AuthorizationController AuthorizationController { private get; set; }

        private void Awake()
        {
            // Registering in Awake makes the instance resolvable before any Start method runs.
            IoCContainer.RegisterInstance(this);
        }

        private void Start()
        {
        }

        private IEnumerator Load<T>(string assetName, Action<T> callback) where T : UnityEngine.Object 
        {
            var request = AssetBundleManager.LoadAssetAsync("ui.1x",assetName, typeof(T));
            // A null request ends the coroutine without ever invoking the callback.
            if (request == null) yield break;

            yield return StartCoroutine(request);

            var asset = request.GetAsset<T>();
            callback(asset);
        }

        public void LoadSpriteToImageAsync(string spriteName, Action<Sprite> callback)
        {
            var request = StartCoroutine(Load(spriteName, callback));
        }

        public void LoadSpriteToImageAsync(string spriteName, Image targetImage, bool makeTransparentWhenLoading = true)
        {
            //check sprite in image
            var currentSprite = targetImage.overrideSprite;
            if (currentSprite == null) currentSprite = targetImage.sprite;
            // Checks overrideSprite first and falls back to sprite. For example, requesting "icon"
            // while the image already shows a sprite named "icon" returns at once, since this
            // check runs before the ".png" suffix is added.
            if (currentSprite != null && currentSprite.name == spriteName) return;

            if (AssetBundleManager.SimulateAssetBundleInEditor == false)
            {
                spriteName = spriteName + ".png";
            }

            // The original color is saved before alpha is set to 0, so the callback can restore
            // it.
            Color32 colorBackup = targetImage.color;
            if (makeTransparentWhenLoading) targetImage.color = new Color32(255, 255, 255, 0);
            var request = StartCoroutine(Load<Sprite>(spriteName, sprite =>
            {
                // The image may be destroyed before the asset arrives, so the callback then does
                // nothing.
                if (targetImage.IsDestroyed()) return;
                if (makeTransparentWhenLoading) targetImage.color = colorBackup;
                targetImage.overrideSprite = sprite;
            }));
        }

        public Sprite LoadSprite(string spriteName)
        {
            if (AssetBundleManager.SimulateAssetBundleInEditor == false)
            {
                string error;
          
                // Outside simulation, the sprite comes straight from the already loaded bundle,
                // and the ".png" suffix that the async Image overload appends is not added here.
                var texture = AssetBundleManager.GetLoadedAssetBundle("ui.1x", out error).m_AssetBundle.LoadAsset<Sprite>(spriteName);
           
                return texture;
            }
            // In simulation mode, the request's asset is read at once without yielding on it.
            return
                AssetBundleManager.LoadAssetAsync("ui.1x", spriteName, typeof(Sprite))
                    .GetAsset<Sprite>();
        }
         
        public void LoadSpriteToImage(string spriteName, Image image)
        {
            if (AssetBundleManager.SimulateAssetBundleInEditor == false)
            {
                string error;
                image.overrideSprite =
                AssetBundleManager.GetLoadedAssetBundle("ui.1x", out error).m_AssetBundle.LoadAsset<Sprite>(spriteName);
            }
            else
            {
                image.overrideSprite =
                    AssetBundleManager.LoadAssetAsync("ui.1x", spriteName, typeof (Sprite))
                        .GetAsset<Sprite>();
            }
        }
    }
}
