/*
 * Loads a building either as new ruins from its kind or from the server's object, whose state
 * variance chooses the BuildingState and, for a running construction or craft, the start time.
 * General info, crafts and flags are looked up through the models directory.
 */
using System.Collections.Generic;
using proto.model;

namespace Models
{
    /// <summary>
    /// A building: its producer is the construction until a craft replaces it.
    /// </summary>
    public class BuildingModel : ProducerWrapperModel<BuildingGeneralModel, BuildingState>
    {
        public int Level { get; private set; }

        /// <summary>
        /// General infos come from the directory's buildings, read after buildUp is forced.
        /// </summary>
        protected override List<BuildingGeneralModel> GeneralInfos
        {
            get
            {
                buildUp.force();
                return Directory.Buildings;
            }
        }

        public override bool CanMove
        {
            get { return GeneralModel.CanMove; }
        }

        public bool Available
        {
            get { return GeneralModel.Available; }
        }

        public ConditionsModel Conditions
        {
            get { return GeneralModel.Conditions; }
        }

        /// <summary>
        /// True when any craft in the directory names this building's kind as its building.
        /// </summary>
        public bool Crafter
        {
            get
            {
                buildUp.force();
                return Directory.Crafts.Exists(craft => craft.BuildingKind == Kind);
            }
        }

        public override void initialize(string kind, string kindToDisplay = null)
        {
            base.initialize(kind, kindToDisplay);
            // Defaults for a new building; the server overload below sets Level and State from the
            // spec.
            Level = 1;
            State = BuildingState.Ruins;
            // Construction producer: StartPrice and FinishReward fill the places that CraftModel
            // gives to ingredients and product.
            Producer = new ProducerModel(Kind, GeneralModel.BuildTime, GeneralModel.StartPrice, GeneralModel.FinishReward);
        }

        /// <summary>
        /// A construction in progress carries its start time; a finished crafter may carry the
        /// craft it runs and its start time.
        /// </summary>
        public override void initialize(PObj source, bool inactive = false, string kindToDisplay = null)
        {
            base.initialize(source, inactive, kindToDisplay);
            PBuilding spec = source.obj_spec.value as PBuilding;
            Level = spec.b_level;
            Stardust = spec.b_stardust;
            switch (spec.b_state.variance)
            {
                case PBuildingState.RUINS:
                    State = BuildingState.Ruins;
                    break;
                case PBuildingState.IN_PROGRESS:
                    State = BuildingState.Construction;
                    StartTime = (double)spec.b_state.value;
                    break;
                // A finished construction still waiting for its reward maps to Rewarded.
                case PBuildingState.NEED_FINISH:
                    State = BuildingState.Rewarded;
                    break;
                case PBuildingState.FINISHED:
                    State = BuildingState.Idle;
                    // Without a craft spec the building stays Idle; with one, the craft is the
                    // directory entry matching both the craft kind and this building's kind,
                    // started at the stored time.
                    PBuildingCraft craft = spec.b_spec.value as PBuildingCraft;
                    if (craft != null)
                    {
                        State = BuildingState.Craft;
                        Producer = new CraftModel(Directory.Crafts.Find(testedCraft => testedCraft.Kind == craft.kind && testedCraft.BuildingKind == Kind), craft.time);
                    }
                    break;
            }
        }
    }
}
