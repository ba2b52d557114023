/*
 * Handles the server's answer to an account-merge request. A merge answer either finishes
 * authorization, starts conflict resolution with a summary of the other account, or is only
 * logged. When the bytes don't parse as this packet, handleData tries them again as an
 * authorization reply that uses the same error handler, so one reply can be either kind.
 */
using UnityEngine;
using proto.game.family_0020;
using Lazy;
using proto.model;

public class AccountConflictResolveResponse : PrinceProtoBaseResponse<Packet_0020_06> {
    
	private LazyDependency<AuthorizationController> _authorizationController = new LazyDependency<AuthorizationController>();
	protected AuthorizationController authorizationController {
		get {
			return _authorizationController.Force;
		}
	}

    public override bool handleData(byte[] data) {
        // The fallback runs only when the base parse returns false; a successful parse returns
        // true at once.
        if (base.handleData(data) == false) {
			return new AuthorizationResponse {
				errorHandler = this.errorHandler,
			}.handleData(data);
		}
		else {
			return true;
		}
    }

    protected override void handlePacket(Packet_0020_06 packet) {
		PMergerAnswer pMergerAnswer = packet.value;
		switch (pMergerAnswer.variance) {
			case PMergerAnswer.OK: {
				Log("PMergerAnswer.OK");
				authorizationController.authorize();
				break;
			}
			case PMergerAnswer.SELECT: {
				Log("PMergerAnswer.SELECT");
				// A SELECT answer carries a PMergeUser, and the summary takes its base user fields
				// plus its coin and gold.
				PMergeUser pMergeUser = pMergerAnswer.value as PMergeUser;
				PUserBase pUserBase = pMergeUser.mu_base;
				authorizationController.initiateAccountConflictResolving(
					new AuthorizationAccountSummary(
						pUserBase.id,
						pUserBase.level,
						pUserBase.exp,
						(int)pMergeUser.mu_coin,
						(int)pMergeUser.mu_gold,
						pUserBase.last_visit_ts
					)
				);
				break;
			}
			case PMergerAnswer.UNKNOWN: {
				Log("PMergerAnswer.UNKNOWN");
				break;
			}
		}
    }

}
