/*
 * Stardust is a currency encoded as cost variance 2 with the fixed kind "stardust". Its kind
 * cannot be reassigned.
 */
using System;
using UnityEngine;
using UnityDI;
using proto.model;

namespace Models {
	public class Stardust : Currency<Stardust> {
		public static string KIND = "stardust";

		protected override uint PCostVariance {
			get {
				return 2;
			}
		}

		public override IResource ToGold {
			get {
				// The gold value grows less than proportionally and is never below 1. Example: 100
				// stardust gives 200 / 20^0.3 ≈ 200 / 2.46 ≈ 81.4, which rounds to 81.
				return Gold.create(Math.Max(1, (int)Math.Round(amount * 2 / Math.Pow(amount / 5, 0.3))));
			}
		}

		public override string Kind {
			get {
				return KIND;
			}
			protected set {
				throw new ResourceException("Cannot set kind for Stardust");
			}
		}

		public static Stardust create(int amount) {
			var result = ScriptableObject.CreateInstance<Stardust>();
			result.amount = amount;
			return result;
		}

		public static Stardust create(uint amount) {
			return create((int)amount);
		}

		public static Stardust create(PCost source) {
			var result = ScriptableObject.CreateInstance<Stardust>();
			result.amount = (int)source.value;
			return result;
		}
	}
}
