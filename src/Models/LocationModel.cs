using System.Collections.Generic;
using proto.model;

namespace Models
{
    /// <summary>
    /// A location of the map; a locked one is bought with UnlockPrice. Its blocked cells stay
    /// unusable.
    /// </summary>
    public class LocationModel
    {
        private List<PPos> inactiveCells;

        private LocationModel(int index)
        {
            Index = index;
        }

        public LocationModel(PExpansionInfo source, PInactiveExpansion inactiveExpansion) : this(source.ex_id)
        {
            UnlockPrice = ResourcesFactory.ResourcesOfPCost(source.ex_unlock_price);
            if (inactiveExpansion != null)
            {
                inactiveCells = inactiveExpansion.iex_block_pos;
            }
        }

        public int Index { get; private set; }
        public bool Locked { get; set; }
        public IResources UnlockPrice { get; private set; }

        public bool isCellInactive(int x, int y)
        {
            return inactiveCells != null && inactiveCells.Exists(cell => cell.field_0 == x && cell.field_1 == y);
        }

        /// <summary>
        /// A location known only by its index: never locked, with no blocked cells.
        /// </summary>
        public static LocationModel create(int index)
        {
            return new LocationModel(index);
        }
    }
}
