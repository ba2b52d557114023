using UnityEngine;

namespace TouchScript.InputSources
{
    /// <summary>
    /// Describes methods which remap coordinates of the input before TouchScript receives them. 
    /// </summary>
    public interface ICoordinatesRemapper
    {
        /// <summary>
        /// Remaps specified position.
        /// </summary>
        /// <param name="input">The position to remap.</param>
        /// <returns>Remapped position as specified by the interface implementation.</returns>
        Vector2 Remap(Vector2 input);
    }
}
