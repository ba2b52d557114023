/*
 * Registers a social networks manager in the IoC container and defines the network and friend
 * types it uses. On Start, the MonoBehaviour creates the Android manager, which, like the iOS one,
 * adds an "fb" network backed by an FBService; the editor manager adds none. The friend structs
 * only carry id, name and avatar strings.
 */
using Controllers;
using IoC;
using UnityEngine;

public struct FBUser : ISocialNetworkFriend
{
    /// <summary>
    /// Chaining to this() zero-initializes the struct, so its auto-property setters may be called
    /// in the constructor.
    /// </summary>
    public FBUser(string uid, string prefixedUid, string firstName, string lastName, string avatar)
        : this()
    {
        this.uid = uid;
        this.prefixedUid = prefixedUid;
        this.firstName = firstName;
        this.lastName = lastName;
        this.avatar = avatar;


        // Every construction writes all fields to the Unity log.
        Debug.Log(this + ". uid:" + uid + " prefixedUid:" + prefixedUid + " firstName:" + firstName + " lastName:" + lastName + " avatar:" + avatar);
    }

    public string uid { get; private set; }

    public string prefixedUid { get; private set; }

    public string firstName { get; private set; }

    public string lastName { get; private set; }

    public string avatar { get; private set; }
}

public class SocialNetwork
{
    public readonly string id;

    public bool isConnected;

    public SocialNetwork(string id)
    {
        this.id = id;
        isConnected = false;
    }
}

public class SocialNetworksManager : LoggableBehaviour
{
    protected override void Start()
    {
        base.Start();

        // This code picks the Android manager on every platform.
        ISocialNetworksManager instance = new SocialNetworksManagerForAndroid();

        Debug.LogFormat("--->>> {0}, implementation:{1}", this, instance);
        // Consumers can resolve the manager only after this registration in Start.
        IoCContainer.RegisterInstance<ISocialNetworksManager>(instance);
    }
}

public class SocialNetworksManagerForAndroid : SocialNetworksManagerBase
{
    public SocialNetworksManagerForAndroid()
    {
        // The FBService takes the main-thread action runner, so the runner must already be in the
        // container when this constructor runs.
        addAvailableNetwork(new SocialNetwork("fb"), new FBService(IoCContainer.Resolve<IMainThreadActionRunner>()));
    }
}

public class SocialNetworksManagerForEditor : SocialNetworksManagerBase
{
    public SocialNetworksManagerForEditor()
    {
    }
}

public class SocialNetworksManagerForIOS : SocialNetworksManagerBase
{
    public SocialNetworksManagerForIOS()
    {
        addAvailableNetwork(new SocialNetwork("fb"), new FBService(IoCContainer.Resolve<IMainThreadActionRunner>()));
    }
}

public struct VKUser : ISocialNetworkFriend
{
    public VKUser(string uid, string prefixedUid, string firstName, string lastName, string avatar)
        : this()
    {
        this.uid = uid;
        this.prefixedUid = prefixedUid;
        this.firstName = firstName;
        this.lastName = lastName;
        this.avatar = avatar;
    }

    public string uid { get; private set; }

    public string prefixedUid { get; private set; }

    public string firstName { get; private set; }

    public string lastName { get; private set; }

    public string avatar { get; private set; }
}
