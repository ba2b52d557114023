// Stand-in for the results of Facebook.Unity calls (login and graph query) and HttpMethod.
using System.Collections.Generic;

namespace Facebook.Unity
{
	public enum HttpMethod
	{
		GET
	}

	public class LoginResult
	{
		public string Error { get; internal set; }
		public AccessToken AccessToken { get; internal set; }
	}

	public class GraphResult
	{
		public string Error { get; internal set; }
		public IDictionary<string, object> ResultDictionary { get; internal set; }
	}
}
