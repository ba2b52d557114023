/// <summary>
/// Code, message and the ErrorAction the client takes for a failure.
/// </summary>
public class Error {
	public int code;
	public string message;
	public ErrorAction action;

	public Error(int code, string message, ErrorAction action) {
		this.code = code;
		this.message = message;
		this.action = action;
	}
}
