/*
 * Time is a resource measured in seconds, as AmountString shows. It converts to gold with a damped
 * formula. Conversion to protocol costs or reserves throws, and so does setting its kind.
 */
using System;
using UnityEngine;
using proto.model;

namespace Models {
	public class Time : AbstractResource<Time> {
		public Time() { }

		public override IResource ToGold {
			get {
				// Unlike the currencies, the minimum here is 0. Example: 750 seconds gives 750 /
				// 85 / 10^0.35 ≈ 8.82 / 2.24 ≈ 3.94, which rounds to 4.
				return Gold.create(Math.Max(0, (int)Math.Round(amount / 85 / Math.Pow(amount / 75, 0.35))));
			}
		}

		/// <summary>
		/// Shows hours only when nonzero, and pads minutes to two digits only after hours.
		/// Examples: 3725 becomes "1:02:05" and 65 becomes "1:05". Whole days are dropped, so 90000
		/// seconds shows as "1:00:00".
		/// </summary>
		public override string AmountString {
			get {
				TimeSpan span = TimeSpan.FromSeconds(amount);
				string result = string.Empty;
				if (span.Hours > 0) {
					result += span.Hours;
				}
				result += (result.Length > 0) ? string.Format(":{0:D2}", span.Minutes) : span.Minutes.ToString();
				result += string.Format(":{0:D2}", span.Seconds);
				return result;
			}
		}

		public override string Kind {
			get {
				return "time";
			}
			protected set {
				throw new ResourceException("Cannot set kind for Time");
			}
		}

		public override PCost ToPCost {
			get {
				throw new ResourceException("Cannot convert Time to PCost");
			}
		}

		public override PReserve ToPReserve {
			get {
				throw new ResourceException("Cannot convert Time to PReserve");
			}
		}

		public static Time create(double amount) {
			Time result = ScriptableObject.CreateInstance<Time>();
			result.amount = amount;
			return result;
		}
	}
}
