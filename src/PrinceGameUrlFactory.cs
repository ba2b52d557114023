/*
 * Builds the game endpoint URL like the auth one, but with the path game and the session id first
 * in the query. sid must be set before a URL is built, since EscapeDataString throws on null.
 */
using System;

public class PrinceGameUrlFactory : PrinceUrlFactoryAbstract {
	public static readonly PrinceGameUrlFactory instance = new PrinceGameUrlFactory();

	private Lazy.LazyDependency<PrinceProtoSettings> _princeProtoSettings = new Lazy.LazyDependency<PrinceProtoSettings>();

	protected PrinceProtoSettings princeProtoSettings {get {return _princeProtoSettings.Force;}}

	public string sid {get; set;}

	protected override UriBuilder getUriBuilder() {
		UriBuilder uriBuilder = base.getUriBuilder();
		uriBuilder.Port = princeHostBase.port;
		uriBuilder.Path = "game";
		uriBuilder.Query = string.Format("sid={0}&pv={1}&cv={2}", Uri.EscapeDataString(sid), princeProtoSettings.protoVersion, princeProtoSettings.clientVersion);
		return uriBuilder;
	}
}
