/*
 * Creates socket requests; it does not use the URL factory argument.
 */
using IoC;
using UnityEngine;

public class PrinceSocketRequestFactory : Controllers.LoggableBehaviour, IRequestFactory {
	public IRequest createRequest(IRequestUrlFactory urlFactory) {
		return SocketRequest.create();
	}
}
