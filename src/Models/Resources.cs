/*
 * A list of resources that applies integer operations to each element. inc, dec and multAssign
 * change the elements themselves. add, sub and mult build a new collection and leave this one
 * unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using proto.model;

namespace Models {
	public class Resources : List<IResource>, IResources, IWarehouseResource {

		public Resources() : base() { }

		public Resources(IEnumerable<IResource> collection) : base(collection) { }

		public void inc(int increment) {
			this.ForEach((IResource resource) => {
				resource.inc(increment);
			});
		}

		public void dec(int decrement) {
			this.ForEach((IResource resource) => {
				resource.dec(decrement);
			});
		}

		public void multAssign(int multiplier) {
			this.ForEach((IResource resource) => {
				resource.multAssign(multiplier);
			});
		}

		public IResources add(int addend) {
			return new Resources(this.ConvertAll<IResource>((IResource resource) => {
				return resource.add(addend);
			}));
		}

		/// <summary>
		/// If any element is smaller than the subtrahend, its ResourceException propagates and no
		/// collection is returned.
		/// </summary>
		public IResources sub(int subtrahend) {
			return new Resources(this.ConvertAll<IResource>((IResource resource) => {
				return resource.sub(subtrahend);
			}));
		}

		public IResources mult(int multiplier) {
			return new Resources(this.ConvertAll<IResource>((IResource resource) => {
				return resource.mult(multiplier);
			}));
		}

		/// <summary>
		/// Only elements that are warehouse resources count; currencies and others add nothing.
		/// </summary>
		public int Weight {
			get {
				int result = 0;
				foreach (var item in this) {
					var wareResource = item as IWarehouseResource;
					if (wareResource != null) {
						result += wareResource.Weight;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Sums each element's gold value into a new Gold starting at 0. An element whose ToGold
		/// throws, such as Gold, Experience or Animal's, makes the whole sum throw.
		/// </summary>
		public IResource ToGold {
			get {
				var result = Gold.create(0);
				foreach (var item in this) {
					result.inc(item.ToGold);
				}
				return result;
			}
		}
	}
}
