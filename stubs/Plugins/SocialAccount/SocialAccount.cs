// Stands in for the person signed in to the phone's social apps, as the Facebook and VK SDK stand-ins see it: sign-in is granted as uid (set by the Player's --social-uid option), refused while uid is null; friends is a small list.
using System.Collections.Generic;

public static class SocialAccount
{
	public class Friend
	{
		public string uid;
		public string firstName;
		public string lastName;
	}

	public static string uid;

	public static readonly List<Friend> friends = new List<Friend> {
		new Friend { uid = "1001", firstName = "Anna", lastName = "Orlova" },
		new Friend { uid = "1002", firstName = "Ivan", lastName = "Sokolov" },
		new Friend { uid = "1003", firstName = "Maria", lastName = "Volkova" }
	};

	public static string token
	{
		get { return uid == null ? null : "token-" + uid; }
	}
}
