/*
 * Claims a collection's reward by sending a COLLECTION_REWARD action keyed by the collection's
 * kind; the reply is not acted on.
 */
using proto.game.family_0010;
using package_0010_01 = proto.game.family_0010.packet_0010_01.PAction;
using Models;

public class CollectCollectionRewardRequest : PrinceProtoGameRequest<Packet_0010_01, CollectCollectionRewardResponse> {

    public void run(CollectionGeneralModel collectionGeneralModel) {
        run(
            new Packet_0010_01(
                package_0010_01.Create(package_0010_01.COLLECTION_REWARD, collectionGeneralModel.Kind)));
    }
}
