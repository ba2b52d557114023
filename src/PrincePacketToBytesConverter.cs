/*
 * Frames a request for sending: the packet writes itself into a buffer, and the output is a
 * little-endian 16-bit family, an 8-bit subfamily and then the buffer's bytes.
 */
using System.IO;
using proto;

public class PrincePacketToBytesConverter {
	public static readonly PrincePacketToBytesConverter instance = new PrincePacketToBytesConverter();

	public byte[] convert(IRequestPacket packet) {
		BinaryBuffer buf = new BinaryBuffer();
		packet.Write(buf);
		return convert(buf);
	}

	public byte[] convert(BinaryBuffer buf) {
		MemoryStream stream = new MemoryStream();
		System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);
		writer.Write((ushort)buf.family);
		writer.Write((byte)buf.subfamily);
		writer.Write(buf.bytes);
		return stream.ToArray();
	}
}
