/*
 * CollectionElement is a resource whose kind is set freely. It converts only to a protocol cost,
 * as COLLECTION_ELEMENT carrying its kind and truncated amount. CollectionKind finds the
 * collection that lists this kind. On first use it fills in its dependencies if the directory is
 * not injected yet, then searches the directory's collections. A match is cached; when nothing
 * matches, the value stays null and the search runs again on the next read.
 */
using UnityEngine;
using UnityDI;
using IoC;
using proto.model;
using proto.tuples;

namespace Models {
	public class CollectionElement : AbstractResource<CollectionElement> {

		public override string Kind {
			get;
			protected set;
		}

		string collectionKind = null;

		[Dependency]
		public ModelsDirectory ModelsDirectory {
			get;
			private set;
		}

		/// <summary>
		/// The base clone sets only the amount, so Kind is copied here.
		/// </summary>
		protected override CollectionElement internalClone(double amount) {
			var result = base.internalClone(amount);
			result.Kind = Kind;
			return result;
		}

		public override IResource ToGold {
			get {
				throw new ResourceException("Cannot convert collection element to gold");
			}
		}

		public override PCost ToPCost {
			get {
				return PCost.Create(PCost.COLLECTION_ELEMENT, str_i.Create(Kind, Amount));
			}
		}

		public override PReserve ToPReserve {
			get {
				throw new ResourceException("Cannot convert collection element to reserve");
			}
		}

		public string CollectionKind {
			get {
				if (collectionKind == null) {
					if (ModelsDirectory == null) {
						IoCContainer.BuildUp(this);
					}
					foreach (var coll in ModelsDirectory.Collections) {
						if (coll.Value.Elements.Exists((string elementKind) => {
							return elementKind == Kind;
						})) {
							collectionKind = coll.Key;
							break;
						}
					}
				}
				return collectionKind;
			}
		}

		static CollectionElement create() {
			return ScriptableObject.CreateInstance<CollectionElement>();
		}

		/// <summary>
		/// Expects the cost value to be an str_i holding the kind in field_0 and the amount in
		/// field_1.
		/// </summary>
		public static CollectionElement create(PCost source) {
			str_i value = source.value as str_i;
			CollectionElement result = create();
			result.Kind = value.field_0;
			result.amount = value.field_1;
			return result;
		}

		public static CollectionElement create(PCollectionElement source) {
			CollectionElement result = create();
			result.Kind = source.kind;
			result.amount = source.amount;
			return result;
		}

		public static CollectionElement create(string kind, int amout = 0) {
			CollectionElement result = create();
			result.Kind = kind;
			result.amount = amout;
			return result;
		}
		
	}
}
