/*
 * Fills seedbed state from a protocol object after the base initialization. Variance 0 means
 * empty. Variance 1 means growing, with a plant built from a kind and time pair. Variance 2 means
 * ripe, with a plant built from a kind and time 0. Harvest is cleared on every initialize.
 * Producer is exposed as a PlantModel over the base producer.
 */
using System.Collections.Generic;
using proto.model;
using UnityEngine;
using proto.tuples;
using UnityDI;

namespace Models {
	public class SeedbedModel : ProducerWrapperModel<SeedbedGeneralModel, SeedbedState> {

		ModelsDirectory directory = null;
		public Fruit Harvest;

		public PlantModel Producer {
			get {
				return base.Producer as PlantModel;
			}
			set {
				base.Producer = value;
			}
		}

		public override void initialize(PObj source, bool inactive = false, string kindToDisplay = null) {
			base.initialize(source, inactive, kindToDisplay);
			Harvest = null;
			PSeedbed spec = source.obj_spec.value as PSeedbed;
			// Any other variance leaves State as the base initialization set it, and leaves the
			// producer unchanged.
			switch (spec.sb_state.variance) {
				case 0:
					State = SeedbedState.OutOfCrops;
					break;
				case 1:
					State = SeedbedState.UnderCrops;
					Producer = new PlantModel(spec.sb_state.value as str_time);
					break;
				case 2:
					State = SeedbedState.Ripe;
					Producer = new PlantModel((string)spec.sb_state.value, 0);
					break;
			}
		}

		protected override List<SeedbedGeneralModel> GeneralInfos {
			get {
				// Dependencies are built before Directory is read, so the seedbed list is
				// available.
				buildUp.force();
				return Directory.Seedbeds;
			}
		}

		public override bool CanMove {
			get {
				return true;
			}
		}
	}
}
