/*
 * Sends one length-prefixed message over TCP to the host and port given by PrinceHostBase and
 * reads back one length-prefixed reply. All the blocking work runs inside a coroutine that yields
 * nothing, so the work is finished when the coroutine ends.
 */
using System;
using System.Collections;
using System.Net.Sockets;

public class SocketRequest : IRequest {
	private Lazy.LazyDependency<PrinceHostBase> _princeHostBase = new Lazy.LazyDependency<PrinceHostBase>();

	protected PrinceHostBase princeHostBase {get {return _princeHostBase.Force;}}

	public byte[] response {get; private set;}
	public string error {get; private set;}

	public static SocketRequest create() {
		return new SocketRequest();
	}

	public IEnumerator send(byte[] data) {
		try {
			using (TcpClient client = new TcpClient(princeHostBase.getHost(), princeHostBase.port)) {
				NetworkStream stream = client.GetStream();
				new System.IO.BinaryWriter(stream).Write(data.Length);
				stream.Write(data, 0, data.Length);
				System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
				// The four-byte reply length is read first, then exactly that many bytes. On any
				// exception, response keeps its earlier value and error holds the exception's
				// message.
				response = reader.ReadBytes(reader.ReadInt32());
			}
		} catch (Exception e) {
			error = e.Message;
		}
		yield break;
	}
}
