/*
 * Tracks progress toward one quest target. Count comes from the protocol: an open target takes its
 * value, and a done target takes NeededCount. Action, kind, id, required count and force-complete
 * price are read from the general model, which must be assigned before any of them is used.
 */
using Models;

namespace Models {
public class QuestTargetModel : AbstractModel {
	public QuestTargetGeneralModel GeneralModel {
		private get;
		set;
	}

	public int Count {
		get;
		private set;
	}

	public IQuestModelBase Quest;

	/// <summary>
	/// Any other variance leaves Count unchanged.
	/// </summary>
	public void initialize(proto.model.PQuestTarget source) {
		switch (source.variance) {
		case proto.model.PQuestTarget.QTOPEN:
			Count = (int)source.value;
			break;
		case proto.model.PQuestTarget.QTDONE:
			Count = NeededCount;
			break;
		}
	}

	public QuestTargetAction Action {
		get {
			return GeneralModel.Action;
		}
	}

	/// <summary>
	/// Turns the enum name into snake case: the first character is lowered, and every character
	/// that is not lowercase becomes "_" plus its lowercase form. Example: "AbCd" becomes "ab_cd",
	/// and "Level2" becomes "level_2".
	/// </summary>
	public string ActionString {
		get {
			string intermediateResult = Action.ToString();
			string result = intermediateResult[0].ToString().ToLower();
			for (int i = 1; i < intermediateResult.Length; ++i) {
				if (char.IsLower(intermediateResult[i]))
					result += intermediateResult[i];
				else
					result = result + "_" + intermediateResult[i].ToString().ToLower();
			}
			return result;
		}
	}

	public string Kind {
		get {
			return GeneralModel.Kind;
		}
	}

	public int NeededCount {
		get {
			return GeneralModel.Count;
		}
	}

	public string Id {
		get {
			return GeneralModel.Id;
		}
	}

	public bool IsComplete {
		get {
			return Count == NeededCount;
		}
	}

	/// <summary>
	/// GeneralModel is assigned before initialize because the done case reads NeededCount from it.
	/// </summary>
	public static QuestTargetModel ofPQuestTarget(proto.model.PQuestTarget source, QuestTargetGeneralModel generalModel) {
		QuestTargetModel target = new QuestTargetModel();
		target.GeneralModel = generalModel;
		target.initialize(source);
		return target;
	}

	public IResource ForceCompletePrice {
		get {
			return GeneralModel.ForceCompletePrice;
		}
	}
}
}
