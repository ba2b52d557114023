namespace TouchScript.InputSources
{
    /// <summary>
    /// Describes an input source of TouchScript. Can be either <see cref="TUIO.TuioInput"/> or <see cref="Devices.Display.DisplayDevice"/>.
    /// </summary>
    public interface IInputSource
    {
        /// <summary>
        /// This method is called in LateUpdate of TouchManager and input sources must collect input from here.
        /// </summary>
        void UpdateInput();

        /// <summary>
        /// Instructs TouchScript to cancel a touch. Depending on the implementation this may result in actual touch being canceled or just returning back to the device.
        /// </summary>
        /// <param name="touch"> <see cref="TouchPoint"/> to cancel.</param>
        /// <param name="return">If set to <c>true</c> the touch will return to the device and will be able to be captured by other gestures.</param>
        void CancelTouch(TouchPoint touch, bool @return);

        /// <summary>
        /// Gets or sets the coordinates remapper.
        /// </summary>
        /// <value>The coordinates remapper.</value>
        ICoordinatesRemapper CoordinatesRemapper { get; set; }
    }
}
