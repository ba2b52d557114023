/*
 * Defines the base of every numeric resource, which keeps its quantity as a double. In-place
 * operations (inc, dec, multAssign) change this object. Copying operations (add, sub, mult) leave
 * it unchanged and return a new instance built by internalClone. When the other operand is a
 * resource, the code passes it through cast and reads its amount. sameTypeAs treats any exception
 * from cast as "different type". Subclasses supply Kind and the conversions to gold and to the
 * protocol cost and reserve types.
 */
using System;
using UnityEngine;
using proto.model;
using IoC;
using UnityDI;

namespace Models {
	/// <summary>
	/// Thrown by the resource models for an invalid subtraction, an impossible split, or a
	/// conversion or kind change the concrete type does not support.
	/// </summary>
	public class ResourceException : Exception {
		public ResourceException(string message) : base(message) { }
	}

	public abstract partial class AbstractResource<TSelf> : ScriptableObject, IResource where TSelf:AbstractResource<TSelf>, IResource {

		/// <summary>
		/// Stored as a double, so multiplying by a double keeps fractions. Amount exposes it
		/// truncated toward zero, so 2.7 reads as 2.
		/// </summary>
		protected double amount;

		public abstract string Kind {
			get;
			protected set;
		}

		/// <summary>
		/// Creates a fresh instance of the concrete type with only the amount set. Subclasses with
		/// more state, such as a settable Kind, override this to copy that state as well.
		/// </summary>
		protected virtual TSelf internalClone(double amount) {
			var newInstance = ScriptableObject.CreateInstance<TSelf>();
			newInstance.amount = amount;
			return newInstance;
		}

		/// <summary>
		/// Returns a copy with the given amount in place of the current one. Every other copying
		/// operation also goes through internalClone.
		/// </summary>
		public IResource clone(int amount) {
			return internalClone(amount);
		}

		public IResource clone() {
			return internalClone(amount);
		}

		public void inc(IResource increment) {
			amount += ((AbstractResource<TSelf>)cast(increment)).amount;
		}

		public void inc(double increment) {
			amount += increment;
		}

		public void inc(int increment) {
			amount += increment;
		}

		public void inc(uint increment) {
			amount += (int)increment;
		}

		/// <summary>
		/// Unlike sub, the dec overloads do no lower-bound check, so the amount can drop below
		/// zero.
		/// </summary>
		public void dec(IResource decrement) {
			amount -= ((AbstractResource<TSelf>)cast(decrement)).amount;
		}

		public void dec(double decrement) {
			amount -= decrement;
		}

		public void dec(int decrement) {
			amount -= decrement;
		}

		public void dec(uint decrement) {
			amount -= decrement;
		}

		public void multAssign(IResource multiplier) {
			amount *= ((AbstractResource<TSelf>)cast(multiplier)).amount;
		}

		public void multAssign(double multiplier) {
			amount *= multiplier;
		}

		public void multAssign(int multiplier) {
			amount *= multiplier;
		}

		public void multAssign(uint multiplier) {
			amount *= (int)multiplier;
		}

		public IResource add(IResource addend) {
			return internalClone(amount + ((AbstractResource<TSelf>)cast(addend)).amount);
		}

		public IResource add(double addend) {
			return internalClone(amount + addend);
		}

		public IResource add(int addend) {
			return internalClone(amount + addend);
		}

		public IResource add(uint addend) {
			return internalClone(amount + (int)addend);
		}

		/// <summary>
		/// Checks first that this amount is not below the subtrahend, so the copy it returns is
		/// never negative. The scalar overloads below apply the same rule to the raw number.
		/// </summary>
		public IResource sub(IResource subtrahend) {
			if (less(subtrahend)) {
				throw new ResourceException("Minuend should be greater than or equal to subtrahend");
			}
			return internalClone(amount - ((AbstractResource<TSelf>)cast(subtrahend)).amount);
		}

		public IResource sub(double subtrahend) {
			if (amount < subtrahend) {
				throw new ResourceException("Minuend should be greater than or equal to subtrahend");
			}
			return internalClone(amount - subtrahend);
		}

		public IResource sub(int subtrahend) {
			if (amount < subtrahend) {
				throw new ResourceException("Minuend should be greater than or equal to subtrahend");
			}
			return internalClone(amount - subtrahend);
		}

		public IResource sub(uint subtrahend) {
			if (amount < subtrahend) {
				throw new ResourceException("Minuend should be greater than or equal to subtrahend");
			}
			return internalClone(amount - subtrahend);
		}

		public IResource mult(IResource multiplier) {
			return internalClone(amount * ((AbstractResource<TSelf>)cast(multiplier)).amount);
		}

		public IResource mult(double multiplier) {
			return internalClone(amount * multiplier);
		}

		public IResource mult(int multiplier) {
			return internalClone(amount * multiplier);
		}

		public IResource mult(uint multiplier) {
			return internalClone(amount * (int)multiplier);
		}

		/// <summary>
		/// The cast truncates the stored double toward zero.
		/// </summary>
		public int Amount {
			get {
				return (int)amount;
			}
		}

		public virtual string AmountString {
			get {
				return amount.ToString();
			}
		}

		public bool equal(IResource compareTo) {
			return amount == ((AbstractResource<TSelf>)cast(compareTo)).amount;
		}

		public bool greater(IResource compareTo) {
			return amount > ((AbstractResource<TSelf>)cast(compareTo)).amount;
		}

		public bool less(IResource compareTo) {
			return amount < ((AbstractResource<TSelf>)cast(compareTo)).amount;
		}

		public bool greaterOrEqual(IResource compareTo) {
			return amount >= ((AbstractResource<TSelf>)cast(compareTo)).amount;
		}

		public bool lessOrEqual(IResource compareTo) {
			return amount <= ((AbstractResource<TSelf>)cast(compareTo)).amount;
		}

		/// <summary>
		/// Returns true only when cast completes without throwing.
		/// </summary>
		public bool sameTypeAs(IResource compareTo) {
			try {
				cast(compareTo);
				return true;
			} catch {
				return false;
			}
		}

		/// <summary>
		/// Splits the truncated Amount as evenly as possible; the first remainder groups get one
		/// extra unit. Example: 7 into 3 gives delta 2 and remainder 1, so Clamp yields 1, 0, 0 and
		/// the groups are 3, 2, 2. It throws when Amount is smaller than groupsNumber, and integer
		/// division throws when groupsNumber is zero.
		/// </summary>
		public IResources split(int groupsNumber) {
			int deltaAmount = Amount / groupsNumber;
			int remainder = Amount % groupsNumber;
			if (deltaAmount == 0) {
				throw new ResourceException(String.Format("Cannot split {0} of {1} into {2} groups", Amount, Kind, groupsNumber));
			}
			var resources = new Resources();
			for (int i = 0; i < groupsNumber; i++) {
				IResource newResource = internalClone(deltaAmount + Mathf.Clamp(remainder--, 0, 1));
				resources.Add(newResource);
			}
			return resources;
		}

		public abstract IResource ToGold {
			get;
		}

		public abstract PCost ToPCost {
			get;
		}

		public abstract PReserve ToPReserve {
			get;
		}

	}
}
