/*
 * Gold is a currency encoded as cost variance 1 with the fixed kind "gold". Converting it to gold
 * throws, so a collection holding gold cannot be totalled by Resources.ToGold.
 */
using UnityEngine;
using UnityDI;
using proto.model;

namespace Models {
	public class Gold : Currency<Gold> {
		public static string KIND = "gold";

		protected override uint PCostVariance {
			get {
				return 1;
			}
		}

		public override IResource ToGold {
			get {
				throw new ResourceException("Cannot convert gold to gold");
			}
		}

		public override string Kind {
			get {
				return KIND;
			}
			protected set {
				throw new ResourceException("Cannot set kind for Gold");
			}
		}

		public static Gold create(int amount) {
			Gold result = ScriptableObject.CreateInstance<Gold>();
			result.amount = amount;
			return result;
		}

		/// <summary>
		/// Casting the uint to int is unchecked by default, so values above int.MaxValue become
		/// negative.
		/// </summary>
		public static Gold create(uint amount) {
			return create((int)amount);
		}

		public static Gold create(PCost source) {
			var result = ScriptableObject.CreateInstance<Gold>();
			result.amount = (int)source.value;
			return result;
		}
	}
}
