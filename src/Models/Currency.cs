/*
 * Base for currencies. ToPCost encodes the subclass's variance with the truncated amount, and
 * conversion to a reserve always throws ResourceException.
 */
using UnityEngine;
using UnityDI;
using proto.model;

namespace Models {
	public abstract class Currency<TSelf> : AbstractResource<TSelf>, ICurrency where TSelf:Currency<TSelf> {
		protected abstract uint PCostVariance {
			get;
		}



		public override PCost ToPCost {
			get {
				return PCost.Create(PCostVariance, Amount);
			}
		}

		public override PReserve ToPReserve {
			get {
				throw new ResourceException("Cannot convert currency to PReserve");
			}
		}
	}
}
