/*
 * Handler signature for a recipe click; CraftRecipeUIController.click passes the controller
 * itself.
 */
using UIControllers;

namespace UIControllers
{
  public delegate void ClickAction (CraftRecipeUIController clicked);
}
