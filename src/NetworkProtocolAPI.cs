/*
 * Two authentication requests that build a device-bound payload, wrap it in a packet and hand it
 * to the inherited run. The merge request sends the device identifier with a preferred uid and the
 * uid and token. The authorization request first picks a market type from the runtime platform and
 * keeps it in a field. createResponse then copies that field onto each response, so run has to set
 * it before a response is built.
 */
using proto.game;
using proto.game.family_0020;
using proto.model;
using proto.tuples;

public class AccountConflictResolveRequest : PrinceProtoAuthRequest<proto.game.family_0020.Packet_0020_05, AccountConflictResolveResponse> {
	
	public AccountConflictResolveRequest ()
	{ }
	
	public void run(string uid = null, string token = null, string preferedUid = null){
		UnityEngine.Debug.Log("--->>>AccountConflictResolveRequest run "+preferedUid + " "+uid);
		var mobileAuth = PMergeAccount.Create(UnityEngine.SystemInfo.deviceUniqueIdentifier,  preferedUid, uid, token );
		run( new Packet_0020_05(mobileAuth) );
	}
}

public class AuthorizationRequest : PrinceProtoAuthRequest<proto.game.family_0020.Packet_0020_01, AuthorizationResponse> {
  
	private PMarketType marketType;
  
	public AuthorizationRequest ()
	{}
  
	/// <summary>
	/// The response carries whatever market type run last stored in the field.
	/// </summary>
	protected override AuthorizationResponse createResponse () {
		var response = base.createResponse ();
		response.marketType = this.marketType;
		return response;
	}
  
	public void run(string locale, string uid = null, string token = null){
		
		switch(UnityEngine.Application.platform){
		 case UnityEngine.RuntimePlatform.Android:
			marketType = PMarketType.Create(PMarketType.GOOGLE);
			break;
		 case UnityEngine.RuntimePlatform.IPhonePlayer:
			marketType = PMarketType.Create(PMarketType.IOS);
			break;
		 // Any platform other than Android and iPhone, the editor included, uses the iOS market
		 // type.
		 default:
			marketType = PMarketType.Create(PMarketType.IOS);
			break;
		}
		
		UnityEngine.Debug.LogFormat("--->>> {0}.run, marketType:{1}", this, this.marketType.variance);
		
		// The uid and token pair is only built when a uid is given; with no uid the token is
		// ignored and null is passed instead.
		var uidtoken = uid!=null ? str_str.Create(uid, token) : null;
		var mobileAuth = PMobileAuth.Create(UnityEngine.SystemInfo.deviceUniqueIdentifier,  null, uidtoken , this.marketType , locale);
		run( new Packet_0020_01(mobileAuth) );
	}
}
