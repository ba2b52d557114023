/*
 * Factory for the SDK object, the API object and parameter sets built from strings.
 */
namespace Cyrifen.Social.VK
{
  public interface IVKFactory
  {
    IVKSdk createSdk();
    IVKApi createApi();
    IVKParameters createParamaters(params string[] source);
  }
}
