/*
 * Sends one COLLECT_STARDUST action that names a list of objects. Each controller becomes an
 * object id tagged by its type: animals, seedbeds, decor and garbage each have their own tag,
 * while buildings, crafters and ponds share the building tag. A controller of any other type
 * throws CollectStardustRequestException during the list conversion, before anything is sent. The
 * single-object overload wraps its argument in a one-item list.
 */
using System;
using System.Collections.Generic;
using proto.game.family_0010;
using package_0010_01 = proto.game.family_0010.packet_0010_01.PAction;
using Controllers;
using proto.model;

public class CollectStardustRequestException : Exception {
    public CollectStardustRequestException(string message) : base(message) { }
}

public class CollectStardustRequest : PrinceProtoGameRequest<Packet_0010_01, CollectStardustResponse> {

    /// <summary>
    /// The type checks run in order, so the first match chooses the tag. For example, a
    /// PondController with model id 7 becomes O_ID_BUILDING with id 7.
    /// </summary>
    private PObjId stardustHolderToPObjId(IAbstractObjectController stardustHolder) {
        PObjId pObjId = null;
        if (stardustHolder is AnimalController) {
            pObjId = PObjId.Create(PObjId.O_ID_ANIMAL, stardustHolder.Model.Id);
        } else if (stardustHolder is SeedbedController) {
            pObjId = PObjId.Create(PObjId.O_ID_SEEDBED, stardustHolder.Model.Id);
        } else if (stardustHolder is BuildingController || stardustHolder is CrafterController || stardustHolder is PondController) {
            pObjId = PObjId.Create(PObjId.O_ID_BUILDING, stardustHolder.Model.Id);
        }
        else if (stardustHolder is DecorController) {
            pObjId = PObjId.Create(PObjId.O_ID_DECOR, stardustHolder.Model.Id);
        }
        else if (stardustHolder is GarbageController) {
            pObjId = PObjId.Create(PObjId.O_ID_GARBAGE, stardustHolder.Model.Id);
        }
        else throw new CollectStardustRequestException("Cannot create PObjId");

        return pObjId;
    }


    public void run(List<IAbstractObjectController> stardustHolders) {
        run(
            new Packet_0010_01(
                    package_0010_01.Create(package_0010_01.COLLECT_STARDUST, 
                        stardustHolders.ConvertAll(stardustHolder => stardustHolderToPObjId(stardustHolder))
                    )
                )
        );
    }

    public void run(IAbstractObjectController stardustHolders) {
        var stardustHoldersList = new List<IAbstractObjectController>();
        stardustHoldersList.Add(stardustHolders);
        run(stardustHoldersList);
    }

}
