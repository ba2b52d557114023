/*
 * Sends a QUEST_STORY action with the quest model's id; StoryReadResponse receives the reply.
 */
using proto.game.family_0010;
using package_0010_01 = proto.game.family_0010.packet_0010_01.PAction;
using Models;

public class StoryReadRequest : PrinceProtoGameRequest<Packet_0010_01, StoryReadResponse> {

    public void run(QuestGeneralModel questGeneralModel) {
        run(
            new Packet_0010_01(
                package_0010_01.Create(package_0010_01.QUEST_STORY, questGeneralModel.Id)));
    }
}
