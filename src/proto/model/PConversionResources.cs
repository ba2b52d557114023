/*
 * Pairs a source cost and a target cost and serializes them back to back, source first. Read must
 * call PCost.Read in the same order, since the two records carry no marker between them.
 */
using proto;

namespace proto.model {
/// \~english
/// <summary>
/// Конвертация
/// </summary>
/// \~russian
/// <summary>
/// Конвертация
/// </summary>
public class PConversionResources : IRequestPacket
{
	public PCost cr_from;
	public PCost cr_to;

	public PConversionResources () {}

	public static PConversionResources Create(PCost cr_from, PCost cr_to)
	{
		return new PConversionResources
		{
			cr_from = cr_from,
			cr_to = cr_to,
		};
	}
	public void Write(BinaryBuffer buf)
	{
		cr_from.Write(buf);
		cr_to.Write(buf);
	}

	public static PConversionResources Read(BinaryReader buf)
	{
		var value = new PConversionResources();
		value.cr_from = PCost.Read(buf);
		value.cr_to = PCost.Read(buf);
		return value;
	}
}
}
