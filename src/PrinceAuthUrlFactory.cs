/*
 * Provides a shared factory for the auth endpoint URL: it takes the base builder, sets the host's
 * port and the path auth, and puts the protocol and client versions in the query.
 */
using System;

public class PrinceAuthUrlFactory : PrinceUrlFactoryAbstract {
	public static readonly PrinceAuthUrlFactory instance = new PrinceAuthUrlFactory();

	private Lazy.LazyDependency<PrinceProtoSettings> _princeProtoSettings = new Lazy.LazyDependency<PrinceProtoSettings>();

	protected PrinceProtoSettings princeProtoSettings {get {return _princeProtoSettings.Force;}}

	protected override UriBuilder getUriBuilder() {
		UriBuilder uriBuilder = base.getUriBuilder();
		uriBuilder.Port = princeHostBase.port;
		uriBuilder.Path = "auth";
		uriBuilder.Query = string.Format("pv={0}&cv={1}", princeProtoSettings.protoVersion, princeProtoSettings.clientVersion);
		return uriBuilder;
	}
}
