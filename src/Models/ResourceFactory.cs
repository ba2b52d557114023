/*
 * Turns protocol costs and reserves, and kind strings, into concrete resource objects, and wraps
 * them in Resources collections. Costs dispatch on their variance, and reserve costs dispatch a
 * second time on the reserve type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using proto.model;
using proto.tuples;

namespace Models {
	public class ResourcesFactoryExpcetion : Exception {
		public ResourcesFactoryExpcetion(string message) : base(message) { }
	}

	public class ResourcesFactory {
		public static IResource ResourceOfPCost(PCost source) {
			// These cases mirror the ToPCost encodings of the concrete types, so a cost produced
			// by ToPCost parses back to its own type.
			switch (source.variance) {
			case PCost.COIN:
				return Coins.create(source);
			case PCost.GOLD:
				return Gold.create(source);
			case PCost.STARDUST:
				return Stardust.create(source);
			case PCost.EXP:
				return Experience.create(source);
			case PCost.RESERVES:
				return ResourceOfPReserve(source.value as PReserve);
			case PCost.COLLECTION_ELEMENT:
				return CollectionElement.create(source);
			default:
				throw new ResourcesFactoryExpcetion("Something wrong when making resource from pcost");
			}
		}

		/// <summary>
		/// The numbers match each type's PReserveVariance: Rare 0, Fruit 1, Animal 2. A reserve
		/// produced by ToPReserve therefore maps back to the type that made it.
		/// </summary>
		public static IResource ResourceOfPReserve(PReserve source) {
			switch (source.reserve_type_variance) {
			case 0:
				return Rare.create(source);
			case 2:
				return Animal.create(source);
			case 1:
				return Fruit.create(source);
			default:
				throw new ResourcesFactoryExpcetion("Something wrong when making resource from preserve");
			}
		}

		/// <summary>
		/// Warehouse kinds are recognised by prefix and currencies by exact kind. Any other kind,
		/// including "experience" and collection elements, returns null.
		/// </summary>
		public static IResource ResourceOfKind(string kind, int amount = 0) {
			IResource result = null;
			if (kind.StartsWith("an_")) {
				result = Animal.create(kind, amount);
			} else if (kind.StartsWith("ra_")) {
				result = Rare.create(kind, amount);
			} else if (kind.StartsWith("fr_")) {
				result = Fruit.create(kind, amount);
			} else if (kind == Stardust.KIND) {
				result = Stardust.create(amount);
			} else if (kind == Gold.KIND) {
				result = Gold.create(amount);
			} else if (kind == Coins.KIND) {
				result = Coins.create(amount);
			} 
			return result;
		}

		public static IResources ResourcesOfPCost(List<PCost> source) {
			return new Resources(source.ConvertAll<IResource>((PCost pcost) => {
				return ResourceOfPCost(pcost);
			}));
		}

		public static IResources ResourcesOfPCost(PCost source) {
			return ResourcesOfMultipleResource(ResourceOfPCost(source));
		}

		/// <summary>
		/// Each input is cloned, so later changes to the collection do not touch the caller's
		/// objects.
		/// </summary>
		public static IResources ResourcesOfMultipleResource(params IResource[] source) {
			return new Resources(Array.ConvertAll<IResource, IResource>(source, (IResource resource) => {
				return resource.clone();
			}));
		}

		public static IResources ResourcesOfMultiplePCost(params PCost[] source) {
			return new Resources(Array.ConvertAll<PCost, IResource>(source, (PCost pcost) => {
				return ResourceOfPCost(pcost);
			}));
		}

		/// <summary>
		/// Prefixes "few_" only to the three currency kinds and "experience"; every other kind is
		/// returned unchanged.
		/// </summary>
		public static string getResourceFewKind(string kind) {
			if (kind == Coins.KIND || kind == "experience" || kind == Gold.KIND || kind == Stardust.KIND) {
				return "few_" + kind;
			}
			return kind;
		}
	}
}
