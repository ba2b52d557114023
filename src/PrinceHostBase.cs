/*
 * Registers itself in the IoC container when enabled and supplies the server host name for
 * requests.
 */
using IoC;
using UnityEngine;

public class PrinceHostBase : Controllers.LoggableBehaviour {
	public ServerHosts debugServerHost;
	public ServerHosts productionServerHost;
	public int port;

	void OnEnable() {
		IoCContainer.RegisterInstance<PrinceHostBase>(this);
	}

	public string getHost() {
	// Debug builds use debugServerHost and other builds use productionServerHost, each indexed by
	// its selected field.
	return Debug.isDebugBuild ? debugServerHost.hosts[debugServerHost.selected] : productionServerHost.hosts[productionServerHost.selected];
	}
}
