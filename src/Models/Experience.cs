/*
 * Experience has the fixed kind "experience" and can only convert to a protocol cost with the EXP
 * variance. Conversion to gold or to a reserve throws, and so does setting its kind.
 */
using UnityEngine;
using UnityDI;
using proto.model;

namespace Models {
	public class Experience : AbstractResource<Experience> {

		/// <summary>
		/// Rejects any cost whose variance is not EXP before reading the value as an integer.
		/// </summary>
		public Experience(PCost source) {
			if (source.variance != PCost.EXP) {
				throw new ResourceException("Wrong PCost variance");
			}
			amount = (int)source.value;
		}

		public override IResource ToGold {
			get {
				throw new ResourceException("Cannot convert experience to gold");
			}
		}

		public override string Kind {
			get {
				return "experience";
			}
			protected set {
				throw new ResourceException("Cannot set Experience Kind");
			}
		}

		public override PCost ToPCost {
			get {
				return PCost.Create(PCost.EXP, Amount);
			}
		}

		public override PReserve ToPReserve {
			get {
				throw new ResourceException("Cannot convert experience to PReserve");
			}
		}

		public static Experience create(int amount) {
			Experience result = ScriptableObject.CreateInstance<Experience>();
			result.amount = amount;
			return result;
		}

		/// <summary>
		/// This is the path ResourcesFactory takes for the EXP variance; it casts the cost value to
		/// int.
		/// </summary>
		public static Experience create(PCost source) {
			Experience result = ScriptableObject.CreateInstance<Experience>();
			result.amount = (int)source.value;
			return result;
		}

	}
}
