/// <summary>
/// Takes an Error from the request stage or from the response stage.
/// </summary>
public interface IProtoErrorHandler {
	void handleRequestError(Error requestError);
	void handleResponseError(Error responseError);
}
