using System;
using System.Collections.Generic;
using proto;

namespace proto.model {
/// \~english
/// <summary>
/// Рецепт изготовления
/// </summary>
/// \~russian
/// <summary>
/// Рецепт изготовления
/// </summary>
public class PCraftInfo : IRequestPacket
{
	/// \~english
	/// Идентификатор типа предмета
	/// \~russian
	/// Идентификатор типа предмета
	public string cr_kind;

	/// \~english
	/// Тип здания, в котором курется изготовление
	/// \~russian
	/// Тип здания, в котором курется изготовление
	public string cr_building;

	/// \~english
	/// Требования для возможности изготовления 
	/// \~russian
	/// Требования для возможности изготовления 
	public List<PRequirements> cr_requirements;

	/// \~english
	/// Время изготовления предмета в секундах
	/// \~russian
	/// Время изготовления предмета в секундах
	public double cr_time;

	/// \~english
	/// Ингредиенты для изготовления
	/// \~russian
	/// Ингредиенты для изготовления
	public List<PCost> cr_ingredients;

	/// \~english
	/// Результат изготовления
	/// \~russian
	/// Результат изготовления
	public List<PCost> cr_result;

	/// \~english
	/// Доступен ли предмет для изготовления
	/// \~russian
	/// Доступен ли предмет для изготовления
	public bool cr_available;

	/// \~english
	/// Изготовление простое или с помощью определенного действия игрока
	/// \~russian
	/// Изготовление простое или с помощью определенного действия игрока
	public PCraftType cr_type;

	public PCraftInfo () {}

	public static PCraftInfo Create(string cr_kind, string cr_building, List<PRequirements> cr_requirements, double cr_time, List<PCost> cr_ingredients, List<PCost> cr_result, bool cr_available, PCraftType cr_type)
	{
		return new PCraftInfo
		{
			cr_kind = cr_kind,
			cr_building = cr_building,
			cr_requirements = cr_requirements,
			cr_time = cr_time,
			cr_ingredients = cr_ingredients,
			cr_result = cr_result,
			cr_available = cr_available,
			cr_type = cr_type,
		};
	}
	/// <summary>
	/// Wire order: kind, building, requirements, time, ingredients, result, available flag, craft
	/// type. Read must follow exactly this sequence.
	/// </summary>
	public void Write(BinaryBuffer buf)
	{
		buf.writer.Write(cr_kind);
		buf.writer.Write(cr_building);
		// Each list is written as a two-byte count and then its items. A null list becomes count
		// 0.
		if (cr_requirements != null)
		{
			buf.writer.Write((short)cr_requirements.Count);
			for (int i = 0; i < cr_requirements.Count; i++)
			{
				cr_requirements[i].Write(buf);
			}
		}
		else
		{
			buf.writer.Write((short)0);
		}
		// The time is an eight-byte double in seconds, sitting between requirements and
		// ingredients.
		buf.writer.Write(cr_time);
		if (cr_ingredients != null)
		{
			buf.writer.Write((short)cr_ingredients.Count);
			for (int i = 0; i < cr_ingredients.Count; i++)
			{
				cr_ingredients[i].Write(buf);
			}
		}
		else
		{
			buf.writer.Write((short)0);
		}
		if (cr_result != null)
		{
			buf.writer.Write((short)cr_result.Count);
			for (int i = 0; i < cr_result.Count; i++)
			{
				cr_result[i].Write(buf);
			}
		}
		else
		{
			buf.writer.Write((short)0);
		}
		// A boolean takes one byte. The craft type that follows is also one byte.
		buf.writer.Write(cr_available);
		// cr_type must not be null, since its Write is called without a check.
		cr_type.Write(buf);
	}

	/// <summary>
	/// Every list comes back non-null, possibly empty, even if the sender held null.
	/// </summary>
	public static PCraftInfo Read(BinaryReader buf)
	{
		var value = new PCraftInfo();
		value.cr_kind = buf.ReadString();
		value.cr_building = buf.ReadString();
		{
			int count = buf.ReadUInt16();
			value.cr_requirements = new List<PRequirements>(count);
			for (int i = 0; i < count; i++)
			{
				value.cr_requirements.Add(PRequirements.Read(buf));
			}
		}
		value.cr_time = buf.ReadDouble();
		{
			int count = buf.ReadUInt16();
			value.cr_ingredients = new List<PCost>(count);
			for (int i = 0; i < count; i++)
			{
				value.cr_ingredients.Add(PCost.Read(buf));
			}
		}
		{
			int count = buf.ReadUInt16();
			value.cr_result = new List<PCost>(count);
			for (int i = 0; i < count; i++)
			{
				value.cr_result.Add(PCost.Read(buf));
			}
		}
		value.cr_available = buf.ReadBoolean();
		value.cr_type = PCraftType.Read(buf);
		return value;
	}
}
}
