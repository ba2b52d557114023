/*
 * Holds the renderers that GarbageStagesBCDEBehaviour retextures with ChoppedTexture on state
 * entry.
 */
using UnityEngine;

namespace Controllers
{
    public class GarbageTextureReplaceData : LoggableBehaviour
    {
        public SkinnedMeshRenderer[] ReplaceMaterialOn;
        public Texture FullTexture;
        public Texture ChoppedTexture;
    }
}
