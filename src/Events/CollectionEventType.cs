namespace Events
{
  public enum CollectionEventType
  {
    /// <summary>
    /// Collection event kinds; the only one is an element change.
    /// </summary>
    ElementChanged
  }
}
