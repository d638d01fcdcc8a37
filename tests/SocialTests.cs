/*
 * Checks the social layer against test doubles for Facebook, the App42 score service, Google Play
 * Games and Flurry. Most tests seed those services between TestGame.restart() and
 * TestGame.start(), so the game finds the data as it boots; tests needing no seed data use
 * TestGame.boot() alone. TestGame.log() captures the lines the game writes, for the tests that
 * check calls to outside services.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The leaderboard over Facebook friends and the score service, its weekly history, Google Play Games,
// the Facebook login reward and analytics, on a game booted the way the player starts it.
public class SocialTests
{
	static FriendShip friendShip()
	{
		// Creates a bare FriendShip, whose getNextSpawn gives the distance of the next one to
		// spawn, or float.MaxValue when there is none.
		return new GameObject("FriendShip").AddComponent<FriendShip>();
	}

	static PlayStoreLeaderboardButton playButton(PlayStoreLeaderboardButton.ButtonAction action)
	{
		// Each button is a new object, and its action decides what its click does.
		PlayStoreLeaderboardButton button = new GameObject("PlayButton").AddComponent<PlayStoreLeaderboardButton>();
		button.action = action;
		return button;
	}

	[Fact]
	public void theLeaderboardInPlayHoldsFriendsNPCsAndThePlayerAndSchedulesFriendShips()
	{
		TestGame.restart();
		Facebook.logIn("fb_me");
		Facebook.addFriend("fb_ann", "Ann");
		App42ScoreBoard.saveScore("score", "fb_ann", 700);
		// This score is dated the day before the week starts, so it counts towards Ann's all-time
		// best but not towards this week.
		App42ScoreBoard.saveScore("score", "fb_ann", 900, LeaderboardManager.getWeekStart().AddDays(-1));
		App42ScoreBoard.saveScore("distance", "fb_ann", 1000);
		PlayGameServices.setDeviceAccount("player_1");
		TestGame.start();

		LeaderboardManager board = GlobalState.leaderboardManager;
		Assert.True(board.isAvailable());
		Assert.True(board.isReady());
		List<SocialUser> list = board.getSortedScoreList(LeaderboardManager.Type.Score);
		// The five entries are the player, Ann and the NPCs that are listed, sorted with the
		// highest score first.
		Assert.Equal(5, list.Count);
		Assert.Contains(list, u => u.id == "current_user_id");
		// The weekly column counts only this week's scores.
		SocialUser ann = SocialUser.get("fb_ann");
		Assert.True(ann.friend);
		Assert.Equal(900, ann.highScore);
		Assert.Equal(700, ann.getScore(LeaderboardManager.Type.ScoreWeekly));
		Assert.Contains(ann, list);
		for (int i = 1; i < list.Count; i++)
		{
			Assert.True(list[i - 1].highScore >= list[i].highScore);
		}

		// The NPCs' distances are 300, 800, 1500 or 3000: Ann's 1000 is the next one past 900.
		FriendShip ship = friendShip();
		Assert.Equal(1000f, ship.getNextSpawn(0, 900));
		Assert.StartsWith("Next friend: Ann", FriendShip.getDebugText());

		// The log is captured before the calls, so it records the lines they write.
		List<string> log = TestGame.log();
		board.logScore(2500);
		board.logDistance(1800);
		// Scores go to App42 under the player's Facebook id.
		Assert.Contains(App42ScoreBoard.getScores("score"), s => s.user == "fb_me" && s.value == 2500);
		Assert.Contains(App42ScoreBoard.getScores("distance"), s => s.user == "fb_me" && s.value == 1800);
		Assert.Contains("GPLAY: Log Score 2500", log);
		Assert.Contains("GPLAY: Log Distance 1800", log);
		Assert.Equal(1800, SocialUser.getCurrent().distance);
	}

	[Fact]
	public void lastWeeksSnapshotIsLoadedWithPlacesAndFriendsCounted()
	{
		TestGame.restart();
		DateTime lastWeek = LeaderboardManager.getWeekStart().AddDays(-1);
		Facebook.logIn("fb_me");
		Facebook.addFriend("fb_ann", "Ann");
		Facebook.addFriend("fb_bob", "Bob");
		Facebook.addFriend("fb_cy", "Cy");
		App42ScoreBoard.saveScore("score", "fb_me", 5000, lastWeek);
		App42ScoreBoard.saveScore("score", "fb_ann", 9000, lastWeek);
		App42ScoreBoard.saveScore("score", "fb_bob", 4000, lastWeek);
		App42ScoreBoard.saveScore("score", "fb_cy", 8000);
		TestGame.start();
		LeaderboardManager board = GlobalState.leaderboardManager;
		// Before the main menu has run, last week's history is not loaded.
		Assert.False(board.historicalDataReady(LeaderboardManager.Type.ScoreWeekly));

		// The reward stamp from an earlier week: the main menu's task loads the history.
		Player.getCurrent().setTimeStamp(LeaderboardManager.LEADERBOARD_REWARD, LeaderboardManager.getWeekStart().AddDays(-3));
		TestGame.backToMainMenu();
		LeaderboardSnapshot last = board.getHistoricalData(LeaderboardManager.Type.ScoreWeekly);
		// Only Ann and Bob scored last week; Cy's 8000 is from this week, so Cy is not counted.
		Assert.Equal(2, last.getNumFriends());
		// Last week's scores rank Ann's 9000 first, the player's 5000 second and Bob's 4000 third.
		Assert.Equal(2, last.getPlayerPlace());
		Assert.Equal(new[] { "fb_ann", "current_user_id", "fb_bob" }, last.getSortedList().GetRange(0, 3));
		Assert.Equal(7, last.getSortedList().Count);
	}

	[Fact]
	public void playGamesSignsInAndItsButtonsShowTheBoardsAchievementsAndSignOut()
	{
		TestGame.restart();
		List<string> log = TestGame.log();
		PlayGameServices.setDeviceAccount("player_1");
		TestGame.start();
		Assert.True(GooglePlayServicesClient.isConnected());
		Assert.True(Player.getCurrent().checkUnlock("playservices_connected"));
		// The test expects this line to be logged when Play Games connects.
		Assert.Contains("Other Err", log);

		playButton(PlayStoreLeaderboardButton.ButtonAction.Leaderboard).SendMessage("OnClick");
		playButton(PlayStoreLeaderboardButton.ButtonAction.Cheevos).SendMessage("OnClick");
		Assert.Contains("Play Games: leaderboards shown", log);
		Assert.Contains("Play Games: achievements shown", log);

		PlayStoreLeaderboardButton signOut = playButton(PlayStoreLeaderboardButton.ButtonAction.SignOut);
		signOut.SendMessage("OnClick");
		Assert.False(GooglePlayServicesClient.isConnected());
		// A second click on the same button signs in again, and the connection is back two steps
		// later.
		signOut.SendMessage("OnClick");
		Engine.step();
		Engine.step();
		Assert.True(GooglePlayServicesClient.isConnected());
	}

	[Fact]
	public void aRefusedPlayGamesSignInIsRememberedAndNoScoreIsSent()
	{
		// Booting without a device account makes the sign-in fail, and the refusal is stored as an
		// unlock.
		TestGame.boot();
		Assert.False(GooglePlayServicesClient.isConnected());
		Assert.True(Player.getCurrent().checkUnlock("playservices_connection_refused"));
		List<string> log = TestGame.log();
		GlobalState.leaderboardManager.logScore(100);
		Assert.DoesNotContain("GPLAY: Log Score 100", log);

		PlayGameServices.setDeviceAccount("player_1");
		// With an account now present, a new client still does not connect, because the stored
		// refusal stops it.
		new GooglePlayServicesClient();
		Engine.step();
		Engine.step();
		Assert.False(GooglePlayServicesClient.isConnected());
	}

	[Fact]
	public void theFacebookPromptShowsOnceAfterTwoFlightsAndTheLoginPaysOnce()
	{
		TestGame.boot();
		TestGame.backToMainMenu();
		Player p = Player.getCurrent();
		p.setCounter("flight_count", 1);
		// The prompt needs two finished flights, and once shown it does not show again.
		Assert.False(FacebookRewardDialog.tryShow());
		p.setCounter("flight_count", 2);
		Assert.True(FacebookRewardDialog.tryShow());
		Assert.Single(UnityEngine.Object.FindObjectsOfType<FacebookRewardDialog>());
		Assert.False(FacebookRewardDialog.tryShow());

		int premium = p.getPremium();
		// The dialog being open pays nothing; only the login does, two steps after it.
		Engine.step();
		Assert.Equal(premium, p.getPremium());
		Facebook.logIn("fb_me");
		Engine.step();
		Engine.step();
		Assert.Equal(premium + 10, p.getPremium());
		Assert.True(p.checkUnlock("facebook_login_reward"));
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<GenericDialog>(), d => d.name == "FacebookAwardDialog(Clone)");
	}

	[Fact]
	public void theGamesEventsReachFlurry()
	{
		TestGame.boot();
		Assert.IsType<FlurryClient>(Track.instance);
		FlurryEvent visit = Flurry.events.Find(e => e.name == "visitMenu");
		Assert.Equal("MainMenu", visit.parameters["menuName"]);

		Player p = Player.getCurrent();
		// Gives enough credits for the hauler to be bought.
		Economy.addCredits(p, 5000, "test", "test");
		Spaceship.get("hauler").playerUnlock(p);
		Assert.Contains(Flurry.events, e => e.name == "buyShip" && e.parameters["ship"] == "hauler");
	}

	[Fact]
	public void signedOutTheLeaderboardIsUnavailableSendsNothingAndSchedulesNoFriendShip()
	{
		TestGame.restart();
		Facebook.addFriend("fb_ann", "Ann");
		TestGame.start();
		LeaderboardManager board = GlobalState.leaderboardManager;
		Assert.False(board.isAvailable());
		Assert.False(board.isReady());
		// With no Facebook login no friend ship is scheduled, even though Ann is a friend.
		Assert.Equal(float.MaxValue, friendShip().getNextSpawn(0, 0));
		board.logScore(2500);
		Assert.Empty(App42ScoreBoard.getScores("score"));
		// The score is not sent to App42, but the local user's high score still takes it.
		Assert.Equal(2500, SocialUser.getCurrent().highScore);
	}

	[Fact]
	public void friendShipsSkipThePlayerAndDistancesUnderTheMinimum()
	{
		TestGame.restart();
		Facebook.logIn("fb_me");
		Facebook.addFriend("fb_ann", "Ann");
		App42ScoreBoard.saveScore("distance", "fb_ann", 350);
		TestGame.start();
		// Puts the player's own distance at 5000, beyond every NPC.
		GlobalState.leaderboardManager.logDistance(5000);
		// Past every NPC (at most 3000) only the player is ahead.
		Assert.Equal(float.MaxValue, friendShip().getNextSpawn(0, 3000));
		// Ann's 350 and the rookie NPC's 300 are under the minimum of 400: the next is an NPC's 800 or 1500.
		Assert.InRange(friendShip().getNextSpawn(0, 0), 800f, 1500f);
	}

	[Fact]
	public void weeksAreFixedSlicesFromTheEpochAndRewardStampsCountWithinThem()
	{
		TestGame.boot();
		DateTime start = LeaderboardManager.getWeekStart();
		// Week starts fall on exact multiples of seven days counted from DateTime's tick zero.
		Assert.Equal(0, start.Ticks % TimeSpan.FromDays(7).Ticks);
		Assert.True(start <= DateTime.Today && DateTime.Today < LeaderboardManager.getWeekEnd());
		Assert.Equal(start.AddDays(7), LeaderboardManager.getWeekEnd());

		LeaderboardManager board = GlobalState.leaderboardManager;
		// Right after boot the rewards count as complete; a reward stamp inside the current week
		// makes them not complete.
		Assert.True(board.timeRewardsComplete());
		Player.getCurrent().setTimeStamp(LeaderboardManager.LEADERBOARD_REWARD, start);
		Assert.False(board.timeRewardsComplete());
	}
}
