namespace TouchScript.Devices.Display
{
    /// <summary>
    /// Describes a display device.
    /// </summary>
    public interface IDisplayDevice
    {
        /// <summary>
        /// Gets the name of the device.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets the DPI of the screen, i.e. how many pixels is in one inch of the physical screen.
        /// </summary>
        float DPI { get; set; }
    }
}
