/*
 * Sends bytes through an enumerator and exposes the response bytes and error text.
 */
using System.Collections;

public interface IRequest {
	byte[] response {get;}
	string error {get;}
	IEnumerator send(byte[] data);
}
