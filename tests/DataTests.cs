/*
 * Checks player data, the economy and saved progress through their public calls. Each test except
 * the last starts from TestGame.boot, or from TestGame.restart followed by GameData.load when data
 * is read. The tests then drive a Player through Economy, Job, Spaceship, DailyRewarder, SaleItem
 * and LeaderboardManager, and assert on credits, premium, counters and lists. Saves are tested in
 * two ways: by persisting and rebooting, or by a toJSON and fromJSON round trip. Time rules are
 * driven with Player.timeWarp, not by waiting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Game data, economy and saved progress: the save, objectives, daily rewards, the hangar, rewards and
// the leaderboard data, on a player booted the way the game starts.
public class DataTests
{
	[Fact]
	public void progressIsSavedAndRestoredAcrossARestart()
	{
		// The starting player has 500 credits. The 2000 added here pay exactly for the hauler: in
		// the hangar test, 500 + 1500 drops to 0 once the hauler is bought.
		TestGame.boot();
		Player p = Player.getCurrent();
		Economy.addCredits(p, 2000, "test", "test");
		Assert.True(Spaceship.get("hauler").playerUnlock(p));
		p.setSelectedShip("hauler");
		p.setHighScore(1234);
		p.markLastFlightTime();
		// persist writes the save and reboot builds a new Player from it. Every assertion below
		// therefore reads loaded data, and NotSame proves it is a different object.
		User.getCurrent().persist();

		TestGame.reboot();
		Player q = Player.getCurrent();
		Assert.NotSame(p, q);
		// 500 + 2000 - 2000 for the hauler leaves the starting 500.
		Assert.Equal(500, q.getCredits());
		Assert.True(Spaceship.get("hauler").playerHasShip(q));
		Assert.Equal("hauler", q.getSelectedShip());
		Assert.Equal(1234, q.getHighScore());
		Assert.Equal(p.getActiveJobs(), q.getActiveJobs());
		Assert.Equal(p.getNPCData().Keys, q.getNPCData().Keys);
		// The times are compared as strings, so precision finer than ToString prints does not have
		// to survive the save.
		Assert.Equal(p.getLastFlightTime().ToString(), q.getLastFlightTime().ToString());
	}

	[Fact]
	public void everySavedFieldComesBackTheSame()
	{
		TestGame.restart();
		// A bare Player is given one value of every kind the save holds, so the round trip below
		// covers each field.
		Player p = new Player();
		p.setUnlock("x", true);
		p.setCounter("c", 7);
		p.setDailyCounter("d", 2);
		p.setLookup("color_primary_scout", "red");
		p.addCrew("gunner", 0);
		p.addActiveJob("fly_1000");
		p.setObjectiveProgress("job_fly_1000", 12.5f);
		p.completeObjective("job_first_flight");
		p.addTutorial("tutorial_cargo");
		p.addDistance(3.25f);
		p.getNPCData()["rex"] = new NPCScoreData("rex") { score = 9, distance = 8, previousScore = 7 };
		p.setTimeStamp("t", new DateTime(2020, 5, 6, 7, 8, 9));
		string save = p.toJSON();

		Player q = new Player();
		q.fromJSON(save);
		// Re-serialising and comparing with the first save text checks that every field loaded
		// unchanged. The clean load must also leave the player not dirty.
		Assert.Equal(save, q.toJSON());
		Assert.False(q.isDirty());

		// A save from yesterday starts a new day as it loads, and a save written on a new day holds it.
		Player r = new Player();
		// Every copy of today's date string is rewritten to yesterday's, which ages the stored day
		// by one. Loading it must reset the daily counter from 2 to 0, count one consecutive day,
		// and flag the player dirty so the new day is written.
		r.fromJSON(save.Replace(DateTime.Today.ToString(), DateTime.Today.AddDays(-1).ToString()));
		Assert.Equal(0, r.getDailyCounter("d"));
		Assert.Equal(1, r.getConsecutiveDayCount());
		Assert.True(r.isDirty());
		// timeWarp moves stored times back by whole days, as the debug button test shows. After
		// the warp, the dayStart the player writes must read as today.
		p.timeWarp(1);
		Assert.Equal(DateTime.Today, JSONUtils.getDateTime(new JSONObject(p.toJSON()), "dayStart", DateTime.MinValue));
	}

	[Fact]
	public void aSaveMissingFieldsLoadsDefaults()
	{
		TestGame.restart();
		// The test reads Constants and Job data, so it loads GameData after restart.
		GameData.load();
		Player p = new Player();
		// Only credits are present in this save, so every other field must take its default.
		p.fromJSON("{\"credits\": 3}");
		Assert.Equal(3, p.getCredits());
		Assert.Equal(0, p.getPremium());
		Assert.Equal(Constants.getString("startingShip"), p.getSelectedShip());
		// A missing job list reads as one blank slot, which filling reuses.
		Assert.Equal(new[] { "" }, p.getActiveJobs());
		// The blank slot counts as free, so filling raises the active count to Job.MAX_JOBS.
		Job.playerFillJobs(p);
		Assert.Equal(Job.MAX_JOBS, Job.playerActiveJobCount(p));
	}

	[Fact]
	public void aDamagedSaveStartsTheGameOnDefaults()
	{
		TestGame.boot();
		string save = Player.getCurrent().toJSON();
		// Two kinds of damage are tried: text that is not JSON at all, and a valid save cut off in
		// the middle.
		foreach (string damaged in new[] { "this is not json {{{", save.Substring(0, save.Length / 2) })
		{
			// The damaged text replaces the stored save that reboot reads next.
			DiskIO.write(damaged);
			TestGame.reboot();
			Assert.Equal(Constants.getString("startingShip"), Player.getCurrent().getSelectedShip());
		}
	}

	[Fact]
	public void objectivesFillProgressWithAFlightCompleteAndSkip()
	{
		TestGame.boot();
		Player p = Player.getCurrent();
		Assert.Equal(new[] { "first_flight", "fly_1000", "upgrade_ship_2" }, p.getActiveJobs());

		// reset clears the run state first, so only the 1200 set here count toward fly_1000.
		GameState.reset();
		GameState.distance = 1200;
		Job fly = Job.get("fly_1000");
		fly.playerUpdate(p);
		Assert.True(fly.playerTryComplete(p));
		Assert.Equal(fly.rewardStars, p.getCounter(Job.STARS));
		// The completed job's middle slot is refilled in place by credits_500. The next job is not
		// appended at the end.
		Assert.Equal(new[] { "first_flight", "credits_500", "upgrade_ship_2" }, p.getActiveJobs());

		// Upgrading is credited to the metagame job.
		Spaceship scout = Spaceship.get("scout");
		// Two upgrades on the scout meet upgrade_ship_2 without any flight.
		Assert.True(scout.playerUpgradeStat(p, Spaceship.StatType.Hull));
		Assert.True(scout.playerUpgradeStat(p, Spaceship.StatType.Cargo));
		Assert.True(Job.get("upgrade_ship_2").playerTryComplete(p));

		Job credits = Job.get("credits_500");
		int premium = p.getPremium();
		Assert.True(credits.playerSkip(p));
		// Skipping credits_500 here costs 10 premium. The skipped job counts as completed and
		// leaves the active list.
		Assert.Equal(premium - 10, p.getPremium());
		Assert.True(credits.playerHasCompleted(p));
		Assert.DoesNotContain("credits_500", p.getActiveJobs());
	}

	[Fact]
	public void skipCostFallsWithProgressAndCannotBeFree()
	{
		TestGame.restart();
		GameData.load();
		Player p = Player.getCurrent();
		Job job = Job.get("credits_500");
		// 175 counts toward credits_500, and the skip cost comes out at 7.
		job.playerSetProgress(p, 175);
		Assert.Equal(7, job.playerSkipCost(p));
		// 6 premium is one short of the cost of 7, so the skip is refused and nothing is taken.
		p.setPremium(6);
		Assert.False(job.playerSkip(p));
		Assert.Equal(6, p.getPremium());

		// 900 is above the goal, so progress is capped at job.amount and the cost falls to 0. A
		// zero-cost skip is still refused and does not complete the job.
		job.playerSetProgress(p, 900);
		Assert.Equal(job.amount, job.playerGetProgress(p));
		Assert.Equal(0, job.playerSkipCost(p));
		Assert.False(job.playerSkip(p));
		Assert.False(job.playerHasCompleted(p));
	}

	[Fact]
	public void aMetagameJobWithNothingLeftToBuyCompletesItself()
	{
		TestGame.restart();
		GameData.load();
		Player p = Player.getCurrent();
		p.addActiveJob("buy_ship");
		// While ships are left to buy, buy_ship is not complete.
		Assert.False(Job.get("buy_ship").playerTryComplete(p));
		foreach (string ship in Spaceship.getAllKeys())
		{
			// Granting every ship leaves nothing to buy, which completes the job and pays its
			// stars.
			Spaceship.get(ship).playerGrantShip(p);
		}
		Assert.True(Job.get("buy_ship").playerTryComplete(p));
		Assert.Equal(Job.get("buy_ship").rewardStars, p.getCounter(Job.STARS));
	}

	[Fact]
	public void dailyRewardsFollowTheStreakRoundTheSevenSlots()
	{
		TestGame.boot();
		Player p = Player.getCurrent();
		p.markLastFlightTime();
		DailyRewarder.updateRewards();
		// Eight days run past the seven slots: day % 7 + 1 gives daily1 to daily7 for days 0 to 6,
		// then wraps to daily1 on day 7.
		for (int day = 0; day < 8; day++)
		{
			Assert.True(DailyRewarder.rewardAvailable());
			SpecialReward next = DailyRewarder.getNextReward();
			Assert.Equal("daily" + (day % 7 + 1), next.id);
			int credits = p.getCredits();
			DailyRewarder.claimReward();
			Assert.Equal(credits + next.reward.getAmount(Reward.Type.credits), p.getCredits());
			Assert.False(DailyRewarder.rewardAvailable());
			// After a claim nothing is available, until a one-day warp and an update offer the
			// next slot.
			p.timeWarp(1);
			DailyRewarder.updateRewards();
		}
	}

	[Fact]
	public void aMissedDayPaysThePendingRewardAndRestartsTheStreak()
	{
		TestGame.restart();
		GameData.load();
		Player p = Player.getCurrent();
		p.markLastFlightTime();
		DailyRewarder.updateRewards();
		DailyRewarder.claimReward();
		p.timeWarp(1);
		DailyRewarder.updateRewards();
		// One day on, the streak has reached daily2.
		Assert.Equal("daily2", DailyRewarder.getNextReward().id);

		int credits = p.getCredits();
		// A two-day warp misses a day. The update pays the pending 150 credits itself and restarts
		// the streak at daily1, which can still be claimed.
		p.timeWarp(2);
		DailyRewarder.updateRewards();
		Assert.Equal(credits + 150, p.getCredits());
		Assert.True(DailyRewarder.rewardAvailable());
		Assert.Equal("daily1", DailyRewarder.getNextReward().id);
	}

	[Fact]
	public void hangarBuysShipsUpgradesToTheFleetBonusAndPaints()
	{
		TestGame.boot();
		Player p = Player.getCurrent();
		Spaceship scout = Spaceship.get("scout"), hauler = Spaceship.get("hauler"), striker = Spaceship.get("striker");
		// The starting 500 credits fall short of the hauler. Adding 1500 buys it and leaves 0.
		Assert.False(hauler.playerUnlock(p));
		Assert.Equal(500, p.getCredits());
		Economy.addCredits(p, 1500, "test", "test");
		Assert.True(hauler.playerUnlock(p));
		Assert.Equal(0, p.getCredits());
		Assert.False(striker.playerUnlock(p));
		Economy.addPremium(p, 35, "test", "test");
		// The striker is bought with premium, and 5 are left afterwards.
		Assert.True(striker.playerUnlock(p));
		Assert.Equal(5, p.getPremium());

		// The loop ends on 0 credits, so 750 is exactly the cost of every scout stat to its
		// maximum. With all stats maxed, the scout earns its fleet bonus.
		Economy.addCredits(p, 750, "test", "test");
		foreach (Spaceship.StatType stat in Enum.GetValues(typeof(Spaceship.StatType)))
		{
			while (scout.playerUpgradeStat(p, stat)) { }
			Assert.Equal(scout.statMaxLevel(stat), scout.playerStatLevel(p, stat));
		}
		Assert.Equal(0, p.getCredits());
		Assert.True(scout.playerHasFleetBonus(p));

		// Flying the hauler: its own ship bonus and the scout's fleet bonus.
		p.setSelectedShip("hauler");
		GameState.reset();
		// The base cargo value, plus 10 from the hauler's own bonus, plus 5 from the scout's fleet
		// bonus.
		Assert.Equal(Constants.getFloat("baseCargoValue") + 10 + 5, GameState.cargoValue);
		Assert.Equal(Constants.getFloat("baseCargoCapacity") + hauler.playerStatTotal(p, Spaceship.StatType.Cargo), GameState.maxCargo);

		ShipColor red = ShipColor.get("red");
		red.playerPurchase(p);
		// Buying red twice leaves 0 of the 5 premium.
		red.playerPurchase(p);
		Assert.True(red.playerHasPurchased(p));
		Assert.Equal(0, p.getPremium());
		hauler.setPrimaryColor(p, red);
		Assert.Equal(red.toColor(), ShipPainter.getPrimaryColor(p, hauler));
		// Only the primary colour is set, so the secondary stays the hauler's default.
		Assert.Equal(hauler.getDefaultSecondaryColor(), ShipPainter.getSecondaryColor(p, hauler));
		Assert.False(ShipColor.get("gold").playerHasPurchased(p));
	}

	[Fact]
	public void rewardsOfEveryKindArePaidOut()
	{
		TestGame.boot();
		Player p = Player.getCurrent();
		int credits = p.getCredits(), premium = p.getPremium();
		SaleItem pack = SaleItem.get("starter_pack");
		// The starter pack pays everything at once: 1000 credits, 20 premium, the striker
		// (selected), the inferno zone, gold paint and double credits and XP. It can be bought
		// only once, and its Android SKU maps back to its id.
		pack.rewardPlayer(p);
		Assert.Equal(credits + 1000, p.getCredits());
		Assert.Equal(premium + 20, p.getPremium());
		Assert.True(Spaceship.get("striker").playerHasShip(p));
		Assert.Equal("striker", p.getSelectedShip());
		Assert.Equal("inferno", p.getCurrentZone());
		Assert.True(ShipColor.get("gold").playerHasPurchased(p));
		Assert.Equal(2f, Reward.getPremiumCreditMultiplier(p));
		Assert.Equal(2f, Reward.getPremiumXPMultiplier(p));
		Assert.False(pack.playerCanPurchaseMore(p));
		Assert.Equal(1, SaleItem.playerTotalPurchases(p));
		Assert.Equal("starter_pack", SaleItem.getFromAndroidSKU(pack.android_sku));

		// The facebook reward adds 10 premium on top of the pack's 20.
		SpecialReward.get("facebook").reward.doRewards(p, "facebook_login", "facebook");
		Assert.Equal(premium + 30, p.getPremium());
	}

	[Fact]
	public void multipliersAndCrewShapeTheRun()
	{
		TestGame.restart();
		GameData.load();
		Player p = Player.getCurrent();
		GameState.reset();
		Assert.Equal(1f, GameState.scoreMultiplier);
		// The damage powerup cannot be used until the gunner is in the crew.
		Assert.False(Powerup.get("damage").canUse());

		p.setCreditMultiplier("credits2x");
		p.addCrew("gunner", 0);
		p.setCounter("powerup_level_score", 2);
		GameState.reset();
		GameState.addCoins(7);
		// credits2x doubles 7 coins to 14.
		Assert.Equal(14, GameState.getCoinsMultiplied());
		Assert.True(Powerup.get("damage").canUse());
		// The score powerup lasts 8, plus 2 for each of its 2 levels, so 12.
		Assert.Equal(8f + 2 * 2f, Powerup.get("score").getPlayerDuration(p));
	}

	[Fact]
	public void leaderboardRanksNPCsAndThePlayerAndKeepsLastWeeksPlaces()
	{
		TestGame.boot();
		Player p = Player.getCurrent();
		LeaderboardManager board = GlobalState.leaderboardManager;
		board.setData(new DebugLeaderboardData());
		// The debug data gives three NPCs, and the player comes last of the four.
		List<SocialUser> list = board.getSortedScoreList(LeaderboardManager.Type.Score);
		Assert.Equal(4, list.Count);
		Assert.Equal("current_user_id", list[3].id);
		for (int i = 1; i < list.Count; i++)
		{
			Assert.True(list[i - 1].highScore >= list[i].highScore);
		}
		// The top NPC's high score on the board is the score stored in the player's NPC data.
		Assert.Equal(p.getNPCData()[list[0].id].score, list[0].highScore);

		board.logScore(100000);
		board.logDistance(50000);
		Assert.Equal("current_user_id", board.getSortedScoreList(LeaderboardManager.Type.ScoreWeekly)[0].id);
		Assert.Equal(50000, SocialUser.getCurrent().distance);

		// A new week: last week's scores are kept for the places.
		p.setThisWeekHighScore(100000);
		p.resetWeeklyHighScore();
		NPCManager.resetSocialNPCs();
		// The player's week is reset, then the NPCs, then the board; the board then shows a weekly
		// score of 0. loadHistoricalData keeps last week with the player first and no friends.
		board.reset();
		Assert.Equal(0, SocialUser.getCurrent().getScore(LeaderboardManager.Type.ScoreWeekly));
		board.loadHistoricalData();
		LeaderboardSnapshot last = board.getHistoricalData(LeaderboardManager.Type.ScoreWeekly);
		Assert.Equal(4, last.getSortedList().Count);
		Assert.Equal(1, last.getPlayerPlace());
		Assert.Equal(0, last.getNumFriends());
	}

	[Fact]
	public void snapshotsCountRealFriendsOnceAndPlaceAMissingPlayerLast()
	{
		LeaderboardSnapshot s = new LeaderboardSnapshot(LeaderboardManager.Type.ScoreWeekly, DateTime.Today, DateTime.Today);
		s.addScore("a", 5, true);
		// The duplicate id keeps one entry, at its higher score of 8.
		s.addScore("a", 8, true);
		s.addScore("b", 0, true);
		s.addScore("c", 3, false);
		// Only a is counted as a friend: b has a score of 0 and c is not a friend.
		Assert.Equal(1, s.getNumFriends());
		Assert.Equal(new[] { "a", "c", "b" }, s.getSortedList());
		// The sorted list is a (8), c (3), b (0). The player is not in it, so the player's place
		// is 3, the size of the list.
		Assert.Equal(3, s.getPlayerPlace());
	}
}
