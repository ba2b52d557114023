/*
 * Sends a QUEST_REWARD action with the quest's id; QuestCompleteForceRequest sends QUEST_EXECUTE
 * for the same id instead.
 */
using proto.game.family_0010;
using package_0010_01 = proto.game.family_0010.packet_0010_01.PAction;
using Models;

public class QuestCompleteRequest : PrinceProtoGameRequest<Packet_0010_01, QuestCompleteResponse> {

    public void run(IQuestModelBase quest) {
        base.run(
            new Packet_0010_01(
                package_0010_01.Create(package_0010_01.QUEST_REWARD, quest.Id)
            )
        );
    }
}
