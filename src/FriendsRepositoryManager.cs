/*
 * Registers a new FriendsProtoRepository as IFriendsRepository each time this behaviour is
 * enabled.
 */
using Controllers;


using IoC;

using UnityEngine;

public class FriendsRepositoryManager : LoggableBehaviour {

    private void OnEnable() {
        IoCContainer.RegisterInstance<IFriendsRepository>(new FriendsProtoRepository());
    }

}
