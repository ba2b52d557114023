namespace TouchScript.Layers
{
    /// <summary>
    /// Describes an object which can control input distribution between TouchLayers. Mostly used by stick layers to filter touches.
    /// </summary>
    /// <seealso cref="TouchScript.Layers.TouchLayer"/>
    public interface ILayerDelegate
    {
        /// <summary>
        /// Called by a layer before a touch is about to be redirected from a projection plane to the layer.
        /// </summary>
        /// <param name="layer">The <see cref="TouchLayer"/>.</param>
        /// <param name="touch">The touch.</param>
        /// <returns><c>true</c> if this layer should receive touch.</returns>
        /// <seealso cref="TouchScript.Layers.TouchLayer.ShouldReceiveTouch(TouchPoint)"/>
        bool ShouldReceiveTouch(TouchLayer layer, TouchPoint touch);
    }
}
