/*
 * Base for warehouse goods with a settable kind. Weight equals the truncated amount. ToPCost wraps
 * ToPReserve, which encodes the subclass's reserve variance, the kind and the amount. The general
 * model is looked up by kind in the subclass's list on first access to GeneralModel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using IoC;
using UnityDI;
using proto.model;
using proto.tuples;

namespace Models {
	public abstract class WarehouseResource<TSelf, TGeneralModel> : AbstractResource<TSelf>, IWarehouseResource where TSelf:WarehouseResource<TSelf, TGeneralModel>, new() where TGeneralModel:AbstractGeneralModel {

		protected Lazy.SimpleLazy<TGeneralModel> generalModel;
		protected Lazy.LazyDependency<ModelsDirectory> ModelsDirectory = new Lazy.LazyDependency<ModelsDirectory>();

		protected abstract uint PReserveVariance {
			get;
		}

		protected abstract List<TGeneralModel> GeneralModelsList {
			get;
		}

		public WarehouseResource() : base() {
			// The lookup reads Kind only when the lazy value is forced, so a kind assigned after
			// construction, as the create methods do, is the one matched. When no model matches,
			// Find yields null.
			generalModel = new Lazy.SimpleLazy<TGeneralModel>(() => {
				return new Lazy.LazyInitializerResult<TGeneralModel>(GeneralModelsList.Find((TGeneralModel model) => {
					return model.Kind == Kind;
				}));
			});
		}

		/// <summary>
		/// The base clone sets only the amount, so Kind is copied here; the clone's general model
		/// is looked up again from that kind.
		/// </summary>
		protected override TSelf internalClone(double amount) {
			var result = base.internalClone(amount);
			result.Kind = Kind;
			return result;
		}

		protected TGeneralModel GeneralModel {
			get {
				return generalModel.Force;
			}
		}

		/// <summary>
		/// Default for warehouse goods; Fruit and Rare override it with a price-based value, and
		/// Animal with a flat 1 gold.
		/// </summary>
		public override IResource ToGold {
			get {
				throw new ResourceException("Cannot convert warehouse resource to gold");
			}
		}

		public override string Kind {
			get;
			protected set;
		}

		public int Weight {
			get {
				return Amount;
			}
		}

		public override PCost ToPCost {
			get {
				return PCost.Create(PCost.RESERVES, ToPReserve);
			}
		}

		public override PReserve ToPReserve {
			get {
				return PReserve.Create(PReserveVariance, Kind, Amount);
			}
		}
	}
}
