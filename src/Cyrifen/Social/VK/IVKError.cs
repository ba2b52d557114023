/*
 * Read-only error details: a numeric code plus message and reason strings.
 */
namespace Cyrifen.Social.VK
{
  public interface IVKError
  {
    int errorCode { get; }
    string errorMessage { get; }
    string errorReason { get; }
  }
}
