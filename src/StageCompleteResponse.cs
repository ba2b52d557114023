/*
 * Reports every payload as handled and discards any error handler assigned to it.
 */
using proto;

public class StageCompleteResponse : IProtoResponse {
	public bool handleData(byte[] data) {
		return true;
	}

	public IProtoErrorHandler errorHandler {set {}}
}
