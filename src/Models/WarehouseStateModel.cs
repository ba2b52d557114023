/*
 * Holds warehouse capacity figures. Overflowed and RestCapacity compare ReservedLoad, not Load,
 * with TotalCapacity; for example, 100 reserved out of 100 is overflowed, with 0 rest.
 */
namespace Models {
	using proto.tuples;

    public class WarehouseStateModel : Dependent {
		public int TotalCapacity;
		public int NextLevelCapacity;
		public IResources UpgradePrice;
		public int Load;
		public int ReservedLoad;

		public bool MaxCapacityReached {
			get {
				return TotalCapacity == NextLevelCapacity;
			}
		}

		public bool Overflowed {
			get {
				return ReservedLoad >= TotalCapacity;
			}
		}

		public int RestCapacity {
			get {
				return TotalCapacity - ReservedLoad;
			}
		}
    }
}
