/*
 * Sends QUEST_EXECUTE with the quest's id, while QuestCompleteRequest sends QUEST_REWARD for the
 * same id.
 */
using proto.game.family_0010;
using package_0010_01 = proto.game.family_0010.packet_0010_01.PAction;
using Models;

public class QuestCompleteForceRequest : PrinceProtoGameRequest<Packet_0010_01, QuestCompleteForceResponse> {

	public void run(IQuestModelBase quest) {
		base.run(
			new Packet_0010_01(
				package_0010_01.Create(package_0010_01.QUEST_EXECUTE, quest.Id))
			);
	}
}
