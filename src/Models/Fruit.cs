/*
 * Fruit is a warehouse resource with reserve variance 1. It finds its general model by kind in the
 * directory's fruit list. Its order price is the general model's order price scaled by the
 * truncated amount. Its gold value follows the general model's price per pack.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityDI;
using proto.model;

namespace Models {
	public class Fruit : WarehouseResource<Fruit, FruitGeneralModel>, IResource, ISellableResource {

		/// <summary>
		/// clone returns a Fruit, which implements ISellableResource, so this cast gives the same
		/// object.
		/// </summary>
		ISellableResource ISellableResource.clone(int amount) {
			return clone(amount) as ISellableResource;
		}

		protected override uint PReserveVariance {
			get {
				return 1;
			}
		}

		public IResources OrderPrice {
			get {
				return GeneralModel.OrderPrice.mult(Amount);
			}
		}


		/// <summary>
		/// Computes price per pack unit times amount, rounded, with a minimum of 1. Example: price
		/// 10, pack size 4 and amount 3 give 7.5, which Math.Round sends to the even value 8.
		/// </summary>
		public override IResource ToGold {
			get {
				var impontactiness = GeneralModel.Price;
				var result = Gold.create(Mathf.Max(1, (int)Math.Round(impontactiness.Amount / (double)GeneralModel.PackSize * amount)));
				return result;
			}
		}

		protected override List<FruitGeneralModel> GeneralModelsList {
			get {
				return ModelsDirectory.Force.Fruits;
			}
		}

		public static Fruit create(string kind, int amount) {
			Fruit result = ScriptableObject.CreateInstance<Fruit>();
			result.Kind = kind;
			result.amount = amount;
			return result;
		}
			
		public static Fruit create(PCost source) {
			return create(source.value as PReserve);
		}

		public static Fruit create(PReserve reserve) {
			return create(reserve.reserve_kind, reserve.reserve_count);
		}
	}
}
