namespace Models
{
  /// <summary>
  /// Values follow the server's garbage types: Tree 0, Thorn 1, Stone 2.
  /// </summary>
  public enum GarbageType
  {
    Tree,
    Thorn,
    Stone
  }
}
