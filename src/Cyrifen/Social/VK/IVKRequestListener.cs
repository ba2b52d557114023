/*
 * Request callbacks: completion with a response, each failed attempt with its number and the
 * total, an error, and download or upload byte progress.
 */
namespace Cyrifen.Social.VK
{
  public enum VKProgressType
  {
    Download,
    Upload
  }

  public interface IVKRequestListener
  {
    void onComplete(IVKResponse response);
    void attemptFailed(IVKRequest request, int attemptNumber, int totalAttempts);
    void onError(IVKError error);
    void onProgress(VKProgressType progressType, long bytesLoaded, long bytesTotal);
  };
}
