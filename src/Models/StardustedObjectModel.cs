/*
 * Reads a protocol pair into an object reference with a stardust amount. The variance of field_0
 * selects the object type: 0 building, 1 animal, 2 seedbed, 3 garbage, 4 decor. Its value becomes
 * the id, and field_1 becomes the stardust amount. Any other variance throws
 * StardustedObjectModelException before the id or stardust amount is set.
 */
using System;

namespace Models {
	public class StardustedObjectModelException : Exception {
		public StardustedObjectModelException(string message) : base(message) { }
	}

	public class StardustedObjectModel {

		public ObjectType ObjectType {
			get;
			private set;
		}

		public int ObjectId {
			get;
			private set;
		}

		public int Stardust {
			get;
			private set;
		}

		public static StardustedObjectModel create(proto.model.PObjId_i source) {
			StardustedObjectModel stardusted = new StardustedObjectModel();
			switch (source.field_0.variance) {
			case 1:
				stardusted.ObjectType = ObjectType.Animal;
				break;
			case 0:
				stardusted.ObjectType = ObjectType.Building;
				break;
			case 4:
				stardusted.ObjectType = ObjectType.Decor;
				break;
			case 3:
				stardusted.ObjectType = ObjectType.Garbage;
				break;
			case 2:
				stardusted.ObjectType = ObjectType.Seedbed;
				break;
			default:
				throw new StardustedObjectModelException("Unknown PObjId variance");
			}
			stardusted.ObjectId = (int)source.field_0.value;
			stardusted.Stardust = source.field_1;
			return stardusted;
		}

	}
}
