/*
 * Pairs a player level with a purchasable quantity, built either from two ints or from a two-int
 * protocol tuple whose first field is the level and whose second is the quantity.
 */
using proto.tuples;

namespace Models
{
    public class LevelQuantityLimitModel
    {
        public int Level;
        public int Quantity; // -- Количество доступных для покупки объектов

        public LevelQuantityLimitModel(int level, int quantity)
        {
            Level = level;
            Quantity = quantity;
        }

        public LevelQuantityLimitModel(i_i source)
        {
            Level = source.field_0;
            Quantity = source.field_1;
        }

        public override string ToString()
        {
            return string.Format("[LevelQuantityLimitModel Level: {0}, Quantity: {1}]", Level, Quantity);
        }

        /// <summary>
        /// Each read returns a new instance, so changing one Zero never affects another.
        /// </summary>
        public static LevelQuantityLimitModel Zero
        {
            get
            {
                return new LevelQuantityLimitModel (0, 0);
            }
        }
    }
}
