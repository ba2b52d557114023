/*
 * Animal is a warehouse resource with reserve variance 2. It is always worth 1 gold, whatever its
 * amount. Its GeneralModelsList throws, so reading its general model fails. The factories build it
 * from a kind and amount, or from a protocol reserve taken directly or out of a cost.
 */
using System.Collections.Generic;
using UnityEngine;
using proto.model;
using UnityDI;
using Models;

namespace Models {
	public class Animal : WarehouseResource<Animal, AnimalGeneralModel> {

		protected override uint PReserveVariance {
			get {
				return 2;
			}
		}

		public override IResource ToGold {
			get {
				return Gold.create(1);
			}
		}

		protected override List<AnimalGeneralModel> GeneralModelsList {
			get {
				throw new ResourceException("Animals have no order price");
			}
		}

		public static Animal create(string kind, int amount) {
			Animal result = ScriptableObject.CreateInstance<Animal>();
			result.Kind = kind;
			result.amount = amount;
			return result;
		}

		/// <summary>
		/// Expects the cost value to be a PReserve; any other value gives null and the next call
		/// fails when it reads from it.
		/// </summary>
		public static Animal create(PCost source) {
			return create(source.value as PReserve);
		}

		public static Animal create(PReserve reserve) {
			return create(reserve.reserve_kind, reserve.reserve_count);
		}
	}
}
