/*
 * Turns an authorization reply into controller calls. AUTH passes the string it carries to
 * authorizeHandler. UNAUTHORIZED and UNKNOWN are reported to the error handler with code 0, asking
 * to refresh the social token or to reload.
 */
using UnityEngine;
using proto.game.family_0020;
using Lazy;

public class AuthorizationResponse : PrinceProtoBaseResponse<Packet_0020_02> {
    
	private LazyDependency<AuthorizationController> _authorizarionController = new LazyDependency<AuthorizationController>();
	protected AuthorizationController authorizarionController {
		get {
			return _authorizarionController.Force;
		}
	}
    public proto.model.PMarketType marketType {private get; set;}


    protected override void handlePacket(Packet_0020_02 packet) {
        // The market type is copied to the controller before the switch, so it is set for every
        // variance, including the error ones.
        authorizarionController.marketType = marketType;
        switch (packet.value.variance) {
            case Packet_0020_02.AUTH: {
                authorizarionController.authorizeHandler((string)packet.value.value);
                break;
            }
            case Packet_0020_02.UNAUTHORIZED: {
                errorHandler.handleResponseError(new Error(0, "PAuthRes.UNAUTHORIZED", ErrorAction.RefreshSocialToken));
                break;
            }
            case Packet_0020_02.UNKNOWN: {
                errorHandler.handleResponseError(new Error(0, "PAuthRes.UNKNOWN", ErrorAction.Reload));
                break;
            }
        }
    }
}
