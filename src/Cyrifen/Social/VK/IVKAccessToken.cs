/*
 * Read-only access token data: the token, expiry, user, secret, email, creation time and an HTTPS
 * flag.
 */
namespace Cyrifen.Social.VK
{
  public interface IVKAccessToken
  {
    string accessToken { get; }
    int expiresIn { get; }
    string userId { get; }
    string secret { get; }
    bool httpsRequired { get; }
    long created { get; }
    string email { get; }
  }
}
