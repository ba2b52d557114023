namespace UnityEditor.XCodeEditor
{
  /* 
   * A set of reference names
   */
  public enum TreeEnum
  {
    /// <summary>
    /// ABSOLUTE is 0; later values follow declaration order.
    /// </summary>
    ABSOLUTE,
    GROUP,
    BUILT_PRODUCTS_DIR,
    DEVELOPER_DIR,
    SDKROOT,
    SOURCE_ROOT
  };
}
