/*
 * Turns a server error packet into a reported error. The variance picks a message and an action,
 * the packet's text is appended when it has any, and the result goes to the error handler with
 * code 0.
 */
using proto.game.family_0000;
using package_0000_00 = proto.game.family_0000.Packet_0000_00_variants;
using UnityEngine;

public class ErrorResponse : ProtoAbstractResponse<Packet_0000_00> {

    protected override void handlePacket(Packet_0000_00 packet) {
    	string pb_err_str;
		// The action is Reload except for TO_STORE, which opens the store, and WAIT_CLIENT, which
		// waits for a new client.
		ErrorAction errorAction = ErrorAction.Reload;
		switch (packet.variance) {
			case package_0000_00.DEFAULT: {
				pb_err_str = "INTERNAL_SERVER_ERROR";
				break;
			}
			case package_0000_00.CLIENT: {
				pb_err_str = "CLIENT_ERROR";
				break;
			}
            case package_0000_00.TO_STORE: {
                pb_err_str = "available_update";
                errorAction = ErrorAction.OpenStore;
                break;
            }
            case package_0000_00.WAIT_CLIENT: {
                pb_err_str = "wait_new_client";
                errorAction = ErrorAction.WaitNewClient;
                break;
            }
            case package_0000_00.SOCIAL: {
				pb_err_str = "SOCIAL_ERROR";
				break;
			}
			default: {
				pb_err_str = "UNKNOWN ERROR TYPE";
				break;
			}
		}
    	string inner_err_message = (string)packet.value;
    	if (!string.IsNullOrEmpty(inner_err_message)) {
			// For example, a CLIENT error with text "bad id" reports "CLIENT_ERROR: bad id"; null
			// or empty text leaves the message unchanged.
			pb_err_str += ": " + inner_err_message;
		}
		errorHandler.handleResponseError(new Error(0, pb_err_str, errorAction));
    }
}
