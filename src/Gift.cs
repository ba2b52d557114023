/*
 * A received gift. Its id and sender id are fixed, and resources starts null, which
 * GiftsController treats as an unopened gift.
 */
using Models;

public class Gift {
    public readonly int id;
    public readonly string senderId;
    public IResources resources;

    public Gift(int id, string senderId) {
        this.id = id;
        this.senderId = senderId;
        resources = null;
    }
}
