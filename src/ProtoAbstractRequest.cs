/*
 * Base for a typed request. run converts a packet to bytes, builds a request for the subclass's
 * URL and queues it for sending. When sending ends, handleResult reports a transport error, or
 * else parses the bytes into a new response that shares this error handler.
 */
using proto;
using UnityEngine;

public abstract class ProtoAbstractRequest<TPacket, TResponse>
	where TPacket : IRequestPacket
	where TResponse : IProtoResponse, new() {
	private IRequestFactory requestFactory;
	private IRequestQueue requestQueue;
	private PrincePacketToBytesConverter converter;
	private IProtoErrorHandler errorHandler;

	public ProtoAbstractRequest(IRequestFactory requestFactory, IRequestQueue requestQueue, PrincePacketToBytesConverter converter, IProtoErrorHandler errorHandler) {
		this.requestFactory = requestFactory;
		this.requestQueue = requestQueue;
		this.converter = converter;
		this.errorHandler = errorHandler;
	}

	protected abstract IRequestUrlFactory getRequestUrlFactory();

	protected virtual TResponse createResponse() {
		return new TResponse();
	}

	protected void run(TPacket packet) {
		byte[] data = converter.convert(packet);
		IRequest request = requestFactory.createRequest(getRequestUrlFactory());
		// The lambda captures request, so its error and response can be read once the send
		// coroutine has finished.
		requestQueue.enqueue(request.send(data), () => handleResult(request));
	}

	private void handleResult(IRequest request) {
		if (request.error != null) {
			errorHandler.handleRequestError(new Error(0, request.error, ErrorAction.Reload));
			return;
		}
		Debug.Log(string.Format("--->>> {0}: {1} bytes", this, request.response.Length));
		TResponse response = createResponse();
		response.errorHandler = errorHandler;
		// A false result from handleData, meaning the response could not take the bytes, is
		// reported through handleResponseError, apart from transport errors.
		if (!response.handleData(request.response)) {
			errorHandler.handleResponseError(new Error(0, "unexpected response to " + this, ErrorAction.Reload));
		}
	}
}
