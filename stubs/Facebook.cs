// Stand-in for the Facebook SDK, as far as FBSocialClient and FBApp42Leaderboard call it. Signed out
// until a test's own call to logIn signs in; there are no friends until a test adds them. Init finishes
// on a later frame, as on the device.
using System.Collections.Generic;

public static class Facebook {
	private static bool initialized = false;
	private static string userId = null;
	private static List<FacebookFriend> friends = new List<FacebookFriend>();

	public static void init() {
		Later.run(() => initialized = true);
	}

	public static bool isInitialized() {
		return initialized;
	}

	public static bool isLoggedIn() {
		return userId != null;
	}

	//null while signed out
	public static string getUserId() {
		return userId;
	}

	//friends of the signed in user, none while signed out
	public static List<FacebookFriend> getFriends() {
		return isLoggedIn() ? new List<FacebookFriend>(friends) : new List<FacebookFriend>();
	}

	//the user signing in (a test's own call)
	public static void logIn(string id) {
		userId = id;
	}

	//a friend of the user (a test's own call)
	public static void addFriend(string id, string name) {
		FacebookFriend f = new FacebookFriend();
		f.id = id;
		f.name = name;
		friends.Add(f);
	}
}

public class FacebookFriend {
	public string id;
	public string name;
}
