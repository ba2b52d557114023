/*
 * Request packets serialize themselves into a BinaryBuffer.
 */
namespace proto
{
  public interface IRequestPacket
  {
    void Write(BinaryBuffer buf);
  }
}
