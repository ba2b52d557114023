/// <summary>
/// Parses response bytes, returning a bool, and gets an error handler set.
/// </summary>
public interface IProtoResponse {
	bool handleData(byte[] data);
	IProtoErrorHandler errorHandler {set;}
}
