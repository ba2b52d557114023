namespace Events
{
  public enum CameraEventType
  {
    /// <summary>
    /// Camera event kinds, usable as keys of an EventGroup of camera events.
    /// </summary>
    Moved,
    Zoomed,
    Focused,
    FocusCanceled,
    PlanetViewEnter,
    SpaceViewEnter
  }
}
