/*
 * Builds request URIs with the http scheme and the host that PrinceHostBase picks; subclasses can
 * override getUriBuilder to extend that builder.
 */
using IoC;
using System;

public abstract class PrinceUrlFactoryAbstract : IRequestUrlFactory {
	private Lazy.LazyDependency<PrinceHostBase> _princeHostBase = new Lazy.LazyDependency<PrinceHostBase>();

	protected PrinceHostBase princeHostBase {get {return _princeHostBase.Force;}}

	public Uri createUrl() {
		return getUriBuilder().Uri;
	}

	protected virtual UriBuilder getUriBuilder() {
		UriBuilder uriBuilder = new UriBuilder();
		uriBuilder.Scheme = Uri.UriSchemeHttp;
		uriBuilder.Host = princeHostBase.getHost();
		return uriBuilder;
	}
}
