/*
 * Quest hint for planting. Among SeedbedController objects it looks for one whose model state is
 * OutOfCrops. If none qualifies, it runs the base handler and then starts a QuestHintBuySeedbed
 * built from SeedbedController.Kind.
 */
using Models;

namespace Controllers {
	public class QuestHintPlantPlant : QuestHintFindObject<SeedbedController> {
		public QuestHintPlantPlant(QuestTargetModel questTargetModel) : base(questTargetModel) {
		}

		public QuestHintPlantPlant() {
		}

		protected override void addPredicates() {
			base.addPredicates();

			predicates.Add((candidate) => {
				return true;
			});
		}

		protected override bool isCandidateSuitable(SeedbedController candidate) {
			// Only seedbeds in the OutOfCrops state count; seedbeds in any other state are
			// skipped.
			return candidate.Model.State == SeedbedState.OutOfCrops;
		}

		public override string ShortDesc {
			get {
				return "plant_bt";
			}
		}

		public override bool CanPerform {
			get {
				return true;
			}
		}

		protected override void noSuitableCandidatesHandler(SeedbedController[] candidates) {
			base.noSuitableCandidatesHandler(candidates);

			new QuestHintBuySeedbed(SeedbedController.Kind).run();
		}
	}
}
