/*
 * Logs, then sends an empty grown-garbage packet; its reply is passed to the growth-garbage
 * controller.
 */
using proto.game.family_0010;
using UnityEngine;

public class GrownGarbageRequest : PrinceProtoGameRequest<Packet_0010_04, GrownGarbageResponse> {

	public void run() {
        Debug.Log("GrownGarbageRequest run");
		base.run(
			new Packet_0010_04()
        );	
	}
}
