/*
 * Loads an animal either from a kind or from the server's object. The kind path makes a hungry
 * animal whose producer turns Food into Reward over FoodTime, and the server path then sets
 * stardust and state.
 */
using System.Collections.Generic;
using proto.model;

namespace Models
{
    /// <summary>
    /// An animal: fed with its food, it eats for the food time and then gives its reward.
    /// </summary>
    public class AnimalModel : ProducerWrapperModel<AnimalGeneralModel, AnimalState>
    {
        /// <summary>
        /// General infos come from the directory's animals, read after buildUp is forced.
        /// </summary>
        protected override List<AnimalGeneralModel> GeneralInfos
        {
            get
            {
                buildUp.force();
                return Directory.Animals;
            }
        }

        public override void initialize(string kind, string kindToDisplay = null)
        {
            base.initialize(kind, kindToDisplay);
            State = AnimalState.Hungry;
            Producer = new ProducerModel(Kind, GeneralModel.FoodTime, GeneralModel.Food, GeneralModel.Reward);
        }

        public override void initialize(PObj source, bool inactive = false, string kindToDisplay = null)
        {
            base.initialize(source, inactive, kindToDisplay);
            PAnimal spec = source.obj_spec.value as PAnimal;
            Stardust = spec.a_stardust;
            // Only EATING carries a start time; the other states leave StartTime as it was.
            switch (spec.a_state.variance)
            {
                case PAnimalState.HUNGRY:
                    State = AnimalState.Hungry;
                    break;
                case PAnimalState.EATING:
                    State = AnimalState.Eating;
                    StartTime = (double)spec.a_state.value;
                    break;
                case PAnimalState.WELL_FED:
                    State = AnimalState.Full;
                    break;
            }
        }
    }
}
