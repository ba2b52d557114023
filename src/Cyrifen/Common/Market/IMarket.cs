/*
 * Contract that returns an application's link and its id as strings.
 */
namespace CyriFen.Common.Market {
  public interface IMarket {
    string getAppLink ();
    string getAppId ();
  }
}
