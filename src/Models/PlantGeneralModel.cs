/*
 * Builds a plant description from its protocol info: kind, grow time, one harvest resource and a
 * list of requirements. The requirement list decides both the level at which the plant reports
 * itself as unlocked and which level condition it exposes.
 */
using proto.game.family_0005.packet_0005_02;
using proto.model;

namespace Models
{
    public class PlantGeneralModel : AbstractGeneralModel, ILevelUnlockedModel
    {
        public PlantGeneralModel(PPlantInfo source)
        {
            Kind = source.pl_kind;
            GrowTime = source.pl_grow_time;
            Harvest = ResourcesFactory.ResourceOfPCost(source.pl_harvest);
            Conditions = new ConditionsModel(source.pl_requirements);
        }

        public ConditionsModel Conditions { get; private set; }

        public double GrowTime { get; private set; }

        public IResource Harvest { get; private set; }

        /// <summary>
        /// Returns an unlock entry with quantity 0 and true as its third argument when any level
        /// condition in Conditions equals the given level; otherwise it returns null. For example,
        /// a level 5 condition with levelModel.Level 5 gives (Kind, 0, true).
        /// </summary>
        public LevelUnlockedModel castToLevelUnlockedModel(LevelModel levelModel)
        {
            for (int i = 0; i < Conditions.Count; i++)
            {
                LevelConditionModel levelConditionModel = Conditions[i] as LevelConditionModel;
                if (levelConditionModel != null && levelConditionModel.Level == levelModel.Level)
                {
                    return new LevelUnlockedModel(Kind, 0, true);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first level condition in list order, or null if there is none.
        /// </summary>
        public LevelConditionModel getLevelConditionModel()
        {
            for (int i = 0; i < Conditions.Count; i++)
            {
                LevelConditionModel levelConditionModel = Conditions[i] as LevelConditionModel;
                if (levelConditionModel != null)
                {
                    return levelConditionModel;
                }
            }
            return null;    
        }

        public override string ToString()
        {
            return string.Format("[PlantGeneralModel: Kind={0}]", Kind);
        }
    }
}
