/*
 * Empty IVKParameters that carries no values.
 */
namespace Cyrifen.Social.VK {
    public class VKParametersEditor : IVKParameters {

        public VKParametersEditor() {

        }

    }
}
