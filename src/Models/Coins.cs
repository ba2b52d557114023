/*
 * Coins is a currency encoded as cost variance 0 with the fixed kind "coins". Its kind cannot be
 * reassigned.
 */
using System;
using UnityEngine;
using UnityDI;
using proto.model;

namespace Models {
	public class Coins : Currency<Coins> {
		public static string KIND = "coins";

		protected override uint PCostVariance {
			get {
				return 0;
			}
		}

		public override IResource ToGold {
			get {
				// The gold value grows less than proportionally and is never below 1. Example:
				// 1000 coins gives 50 / 10^0.595 ≈ 50 / 3.94 ≈ 12.7, which rounds to 13.
				return Gold.create(Math.Max(1, (int)Math.Round((amount / 20 / Math.Pow(amount / 100, 0.595)))));
			}
		}

		public override string Kind {
			get {
				return KIND;
			}
			protected set {
				throw new ResourceException("Cannot set kind for Coins");
			}
		}

		public static Coins create(int amount) {
			var result = ScriptableObject.CreateInstance<Coins>();
			result.amount = amount;
			return result;
		}

		public static Coins create(uint amount) {
			return create((int)amount);
		}

		public static Coins create(PCost source) {
			var result = ScriptableObject.CreateInstance<Coins>();
			result.amount = (int)source.value;
			return result;
		}

	}
}
