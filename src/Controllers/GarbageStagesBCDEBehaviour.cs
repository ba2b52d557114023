using UnityEngine;


namespace Controllers
{
    public class GarbageStagesBCDEBehaviour : StateMachineBehaviour
    {
        /*
         * RUS:
         * Срабатывает при переходах между состояниями а-z,
         * В каждом состоянии заменяем материалы у нужных обьектов согласно
         * GarbageTextureReplaceData.cs 
         *
         * ENG:
         * Fires when in transition between a-z states,
         * In each state we replace objects materials according to
         * GarbageTextureReplaceData.cs
         */
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Expects GarbageTextureReplaceData on the Animator's GameObject; without it the loop
            // throws.
            GarbageTextureReplaceData garbageProps = animator.GetComponent<GarbageTextureReplaceData>();

            for (int i = 0; i < garbageProps.ReplaceMaterialOn.Length; i++)
            {
                // Using .material creates a per-renderer material instance, so other debris
                // sharing the material keeps its texture.
                garbageProps.ReplaceMaterialOn[i].material.mainTexture = garbageProps.ChoppedTexture;
            }
        }
    }
}
