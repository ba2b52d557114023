/// <summary>
/// Creates an IRequest for the address given by a URL factory.
/// </summary>
public interface IRequestFactory {
	IRequest createRequest(IRequestUrlFactory urlFactory);
}
