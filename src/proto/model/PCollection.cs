/*
 * Serializes a resource kind and a list of collection elements to a binary buffer and rebuilds
 * them from a reader. Read consumes fields in exactly the order Write emits them: the kind string,
 * a 16-bit count, then each element's own record.
 */
using System;
using System.Collections.Generic;
using proto;

namespace proto.model {
/// \~english
/// <summary>
/// Временный сбор ресурсов
/// </summary>
/// \~russian
/// <summary>
/// Временный сбор ресурсов
/// </summary>
public class PCollection : IRequestPacket
{
	/// \~english
	/// Тип ресурса
	/// \~russian
	/// Тип ресурса
	public string kind;

	public List<PCollectionElement> elements;

	public PCollection () {}

	public static PCollection Create(string kind, List<PCollectionElement> elements)
	{
		return new PCollection
		{
			kind = kind,
			elements = elements,
		};
	}
	public void Write(BinaryBuffer buf)
	{
		buf.writer.Write(kind);
		// A null list is written as count 0, so it reads back as an empty list, not as null.
		if (elements != null)
		{
			buf.writer.Write((short)elements.Count);
			for (int i = 0; i < elements.Count; i++)
			{
				elements[i].Write(buf);
			}
		}
		else
		{
			buf.writer.Write((short)0);
		}
	}

	public static PCollection Read(BinaryReader buf)
	{
		var value = new PCollection();
		value.kind = buf.ReadString();
		{
			int count = buf.ReadUInt16();
			value.elements = new List<PCollectionElement>(count);
			for (int i = 0; i < count; i++)
			{
				value.elements.Add(PCollectionElement.Read(buf));
			}
		}
		return value;
	}
}
}
