/*
 * Rare is a warehouse resource with reserve variance 0. It finds its general model by kind in the
 * directory's rare list and exposes that model's Type. Its order price is the general model's
 * order price scaled by the truncated amount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityDI;
using proto.model;

namespace Models {
	public class Rare : WarehouseResource<Rare, RareGeneralModel>, IResource, ISellableResource {

		ISellableResource ISellableResource.clone(int amount) {
			return clone(amount) as ISellableResource;
		}

		protected override uint PReserveVariance {
			get {
				return 0;
			}
		}

		public IResources OrderPrice  {
			get {
				return GeneralModel.OrderPrice.mult(Amount);
			}
		}

		public RareType Type {
			get {
				return GeneralModel.Type;
			}
		}

		/// <summary>
		/// Price per pack unit times amount, rounded, with a minimum of 1. Example: price 5, pack
		/// size 1 and amount 0 give 0, which is raised to 1 gold.
		/// </summary>
		public override IResource ToGold {
			get {
				var impontactiness = GeneralModel.Price;
				var result = Gold.create(Mathf.Max(1, (int)Math.Round(impontactiness.Amount / (double)GeneralModel.PackSize * amount)));
				return result;
			}
		}

		protected override List<RareGeneralModel> GeneralModelsList {
			get {
				return ModelsDirectory.Force.Rares;
			}
		}

		public static Rare create(string kind, int amount) {
			Rare result = ScriptableObject.CreateInstance<Rare>();
			result.Kind = kind;
			result.amount = amount;
			return result;
		}

		public static Rare create(PCost source) {
			return create(source.value as PReserve);
		    }

		public static Rare create(PReserve reserve) {
			return create(reserve.reserve_kind, reserve.reserve_count);
		}
	}
}
