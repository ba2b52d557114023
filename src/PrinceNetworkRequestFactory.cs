/*
 * Registers itself as the IRequestFactory when enabled and creates network requests with its
 * timeout and an octet-stream Content-Type header.
 */
using IoC;
using UnityEngine;

public class PrinceNetworkRequestFactory : Controllers.LoggableBehaviour, IRequestFactory {
	public float timeout;

	void OnEnable() {
		IoCContainer.RegisterInstance<IRequestFactory>(this);
	}

	public IRequest createRequest(IRequestUrlFactory urlFactory) {
		return NetworkRequest.create(urlFactory, timeout, new string[] {"Content-Type", "application/octet-stream"});
	}
}
