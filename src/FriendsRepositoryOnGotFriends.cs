/*
 * Handler for IFriendsRepository.OnGotFriends, which hands over the list of friends.
 */
using System.Collections.Generic;

public delegate void FriendsRepositoryOnGotFriends(List<Friend> friends);
