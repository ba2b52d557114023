/*
 * Base for game responses: incoming data goes first to an ErrorResponse, and if that handles it
 * nothing else runs.
 */
using proto;

public abstract class PrinceProtoBaseResponse<T> : ProtoAbstractResponse<T>  where T : proto.IResponsePacket, new() {
	protected virtual IProtoResponse createUserEventsResponse() {
		return new UserEventsResponse();
	}

	public override bool handleData(byte[] data) {
		if (new ErrorResponse { errorHandler = errorHandler}.handleData(data)) {
			return true;
		}

		byte[] resultData;
		// Otherwise the base parse runs, and any leftover resultData goes to a user-events
		// response whose outcome does not change the returned result.
		bool result = handleData(data, out resultData);

		if (resultData != null) {
			var r = createUserEventsResponse();
			r.errorHandler = errorHandler;
			r.handleData(resultData);
		}

		return result;
	}
}
