using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The start: the first scene's GameLoad runs the load tasks one after another up to the main menu.
public class StartTests
{
	[Fact]
	public void startingTheGameRunsGameLoadsTasksInOrderToTheMainMenu()
	{
		TestGame.restart();
		List<string> log = TestGame.log();
		TestGame.start();
		Assert.IsType<FlurryClient>(GlobalState.track);
		Assert.True(User.getCurrent().isLoggedIn());
		Assert.Equal(3, Player.getCurrent().getNPCData().Count);
		Assert.NotNull(GlobalState.leaderboardManager);
		Assert.IsType<GooglePlayServicesClient>(GlobalState.cheevos);
		Assert.IsType<GoogleGameClient>(GlobalState.platformClient);
		Assert.True(AdManager.instance.canShowAd());
		Assert.True(GlobalState.storeManager.isLoaded());
		Assert.True(LoadFlight.generatorComplete && LoadFlight.segmentComplete);
		Assert.NotNull(GameSceneController.find());
		// The user, the platform clients, the flight scene, and the menu no sooner than the splash's three seconds.
		int user = log.IndexOf("Logging In"), platform = log.IndexOf("GPLAY - start");
		Assert.True(0 <= user && user < platform && platform < log.IndexOf("Resetting Game State"));
		Assert.True(Time.realtimeSinceStartup > 3);
		Assert.Equal("MainMenu", Menu.loadedMenuName);
		Assert.Empty(Engine.errors);
	}
}
