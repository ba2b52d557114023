/*
 * Parses a response. It checks the 16-bit family and 8-bit subfamily header against a fresh packet
 * of type T, reads the packet, keeps any leftover bytes in rest, and then hands the packet to the
 * subclass.
 */
using System.IO;
using proto;
using UnityEngine;

public abstract class ProtoAbstractResponse<T> : IProtoResponse where T : IResponsePacket, new() {
	public IProtoErrorHandler errorHandler {get; set;}

	public virtual bool handleData(byte[] data) {
		byte[] rest;
		return handleData(data, out rest);
	}

	public bool handleData(byte[] data, out byte[] rest) {
		rest = null;
		MemoryStream stream = new MemoryStream(data);
		proto.BinaryReader reader = new proto.BinaryReader(stream);
		T packet = new T();
		// Because || short-circuits, a family mismatch skips reading the subfamily byte. Either
		// mismatch returns false before handlePacket runs.
		if (reader.ReadUInt16() != packet.Family || reader.ReadByte() != packet.SubFamily) {
			return false;
		}
		packet.Read(reader);
		// rest stays null when the packet uses every byte.
		if (stream.Position < stream.Length) {
			rest = reader.ReadBytes((int)(stream.Length - stream.Position));
		}
		handlePacket(packet);
		return true;
	}

	protected abstract void handlePacket(T packet);

	protected void Log(string message) {
		Debug.Log(string.Format("{0}: {1}", GetType().Name, message));
	}
}
