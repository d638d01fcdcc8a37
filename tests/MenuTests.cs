/*
 * Drives menus, dialogs, the HUD and the store and ad flows the way a player does. Each test
 * boots, loads a menu through TestGame, taps a button by sending it OnClick, then steps frames
 * until the result shows. Helpers find the first live object of a type, match a dialog by its
 * prefab clone name, and pick store grid entries by name. Store purchases go through the GoogleIAB
 * client, or through the debug store that sells at once after useTestStore. Ad checks read the
 * lines captured by TestGame.log.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Menus, dialogs and the HUD, and the store and ads flows they show, each started as the player starts
// it: a tap (OnClick) on a button of a menu the game loaded by name.
public class MenuTests
{
	/// <summary>
	/// Returns the first object of type T in the scene. It fails the test when there is none, so it
	/// never returns null.
	/// </summary>
	static T find<T>() where T : UnityEngine.Object
	{
		T[] all = UnityEngine.Object.FindObjectsOfType<T>();
		Assert.NotEmpty(all);
		return all[0];
	}

	/// <summary>
	/// Instantiated prefabs are named with a "(Clone)" suffix, so a dialog is matched by its prefab
	/// name plus that suffix. It returns null when the dialog is not open, which tests use to check
	/// that a dialog has closed.
	/// </summary>
	static GenericDialog dialog(string prefab)
	{
		foreach (GenericDialog d in UnityEngine.Object.FindObjectsOfType<GenericDialog>())
		{
			if (d.name == prefab + "(Clone)")
			{
				return d;
			}
		}
		return null;
	}

	/// <summary>
	/// A tap is the same OnClick message a UI button receives.
	/// </summary>
	static void tap(Component button)
	{
		button.SendMessage("OnClick");
	}

	static void frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.step();
		}
	}

	/// <summary>
	/// Store entries are children of the list's grid, named by their sort prefix and item id. An
	/// unknown name throws instead of returning null.
	/// </summary>
	static Transform gridItem(string name)
	{
		foreach (Transform t in find<StoreList>().grid.transform)
		{
			if (t.name == name)
			{
				return t;
			}
		}
		throw new Exception("no store item " + name);
	}

	/// <summary>
	/// The current store manager is cleared, then a DebugStoreManager is created.
	/// </summary>
	static void useTestStore()
	{
		GlobalState.storeManager = null;
		new GameObject("TestStore").AddComponent<DebugStoreManager>();
	}

	[Fact]
	public void theStoreListsItemsByCategoryAndGooglePlayRefusesAnUnpaidPurchase()
	{
		TestGame.boot();
		TestGame.backToMainMenu();
		TestGame.open("StoreMenu");
		StoreList list = find<StoreList>();
		Assert.False(list.loading.activeSelf);
		List<Transform> items = new List<Transform>();
		foreach (Transform t in list.grid.transform)
		{
			items.Add(t);
		}
		// The grid children are sorted by local y, highest first, to get their order on screen.
		// The names' hundreds digit groups them: promotions, packs, credits, premium.
		items.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		Assert.Equal(new[] { "000promotion", "001promotion", "101starter_pack", "102paint_all", "200Credits", "201credits_small",
			"300Crystals", "301premium_small" }, items.ConvertAll(t => t.name));
		// The collider covers exactly the eight rows.
		Assert.Equal(list.grid.cellHeight * 8, list.gridCollider.size.y);
		StoreEntry pouch = gridItem("201credits_small").GetComponent<StoreEntry>();
		Assert.Equal("Credit Pouch", pouch.name.text);
		Assert.Equal("[F2F20C]5,000 credits[-]", pouch.description.text);
		Assert.Equal(GoogleIAB.PRICE, pouch.buyButton.text.text);
		Assert.False(pouch.promoBanner.activeSelf);

		int credits = Player.getCurrent().getCredits();
		// Buying through Google Play with no paid purchase shows the failure dialog after two
		// frames. No credits are paid and the response modal stays hidden.
		tap(pouch.buyButton);
		frames(2);
		Assert.Equal(Loc.t("google_purchase_failed"), find<OkDialog>().text.text);
		Assert.Equal(credits, Player.getCurrent().getCredits());
		Assert.False(find<ResponseModal>().target.activeSelf);
	}

	[Fact]
	public void theTestStoreSellsAtOnceUpdatingTheHUDTheListAndTheAds()
	{
		TestGame.boot();
		TestGame.backToMainMenu();
		useTestStore();
		TestGame.open("StoreMenu");
		NoAdsPromotion noAds = gridItem("001promotion").GetComponent<NoAdsPromotion>();
		frames(1);
		Assert.True(noAds.container.activeSelf);

		// The debug store pays the pouch at once, so the HUD shows 500 + 5000 = 5500. The purchase
		// turns ads off, hiding the no-ads promotion, and the response modal shows for about a
		// second.
		tap(gridItem("201credits_small").GetComponent<StoreEntry>().buyButton);
		frames(1);
		Assert.Equal("5500", find<GameHUD>().credits.text);
		Assert.True(AdManager.instance.isPurchaseDisabled());
		Assert.False(noAds.container.activeSelf);
		Assert.True(find<ResponseModal>().target.activeSelf);
		Engine.run(1.1f);
		Assert.False(find<ResponseModal>().target.activeSelf);

		StoreEntry pack = gridItem("101starter_pack").GetComponent<StoreEntry>();
		// Once bought, the one-off pack shows as purchased and its buy button hides.
		tap(pack.buyButton);
		Assert.True(pack.purchased.activeSelf);
		Assert.False(pack.buyButton.gameObject.activeSelf);
		Assert.True(Spaceship.get("striker").playerHasShip(Player.getCurrent()));
	}

	[Fact]
	public void googlePlayDeliversWhatTheAccountOwnsAndRestoresItsUniqueItems()
	{
		TestGame.restart();
		// Both items are marked bought before start, so start finds them owned but not delivered.
		// The pouch is paid on start (5500) with a resume dialog. The pack counts as owned and
		// cannot be bought again, but its ship arrives only with restorePurchases.
		GoogleIAB.markBought("credits_small");
		GoogleIAB.markBought("starter_pack");
		TestGame.start();
		Player p = Player.getCurrent();
		Assert.Equal(5500, p.getCredits());
		Assert.Equal(Loc.t("google_purchase_resumed", new string[] { "NAME", "Credit Pouch" }), find<OkDialog>().text.text);
		Assert.False(GlobalState.storeManager.canBuy(SaleItem.get("starter_pack")));
		Assert.False(Spaceship.get("striker").playerHasShip(p));

		GlobalState.storeManager.restorePurchases();
		Assert.True(Spaceship.get("striker").playerHasShip(p));
	}

	[Fact]
	public void aSaveWithPurchasesIsPatchedToNoAdsAtLoad()
	{
		TestGame.boot();
		// Rewarding the pouch directly leaves ads on. Only when the save is loaded again is the
		// purchase seen and ads disabled.
		SaleItem.get("credits_small").rewardPlayer(Player.getCurrent());
		User.getCurrent().persist();
		Assert.False(AdManager.instance.isPurchaseDisabled());

		TestGame.reboot();
		Assert.True(AdManager.instance.isPurchaseDisabled());
	}

	[Fact]
	public void aPromotionBoughtThanksThePlayerInTheShipsPaintShop()
	{
		TestGame.boot();
		TestGame.backToMainMenu();
		useTestStore();
		TestGame.open("StoreMenu");
		// Three frames let the store close and ShipsMenu load as the only menu. The paint panel is
		// open, the thanks dialog shows and auto-switching is off.
		tap(gridItem("000promotion").GetComponent<StorePromotion>());
		frames(3);
		Assert.Equal("ShipsMenu", Menu.loadedMenuName);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<Menu>());
		Assert.NotNull(dialog("PaintThanksDialog"));
		Assert.True(find<PaintingAutoSwitcher>().paintPanel.activeSelf);
		Assert.False(PaintingAutoSwitcher.autoSwitch);
	}

	[Fact]
	public void theDailyRewardMenuOpensByItselfAndItsClaimButtonPays()
	{
		TestGame.boot();
		// The log is taken before the frames, so the interstitial shown on claiming is caught.
		List<string> lines = TestGame.log();
		frames(1);
		Assert.Equal("DailyRewardMenu", Menu.loadedMenuName);
		DailyRewardsDialog daily = find<DailyRewardsDialog>();
		// The first daily reward shows as 100, and claiming it takes the 500 start to 600.
		Assert.Equal("100", daily.amount.text);
		Assert.False(daily.claimed.activeSelf);

		tap(find<DailyRewardCollect>());
		frames(1);
		Assert.Equal(600, Player.getCurrent().getCredits());
		Assert.True(daily.claimed.activeSelf);
		Assert.True(find<DailyRewardDisplay>().claimed.activeSelf);
		Assert.Contains("Supersonic: interstitial shown", lines);
	}

	[Fact]
	public void interstitialsWaitForEnoughFlightsAndTheTimerAndStopAfterAPurchase()
	{
		TestGame.boot();
		List<string> lines = TestGame.log();
		AdManager ads = AdManager.instance;
		// With minimumFlights at 1, a player with no flights is refused. At flight_count 1 the ad
		// shows, and a second try straight after is refused by the timer. After
		// disableAdsForPurchase the manager reports not ready.
		ads.minimumFlights = 1;
		ads.tryShowAd();
		Assert.Contains("It is not time to show an ad.", lines);
		Player.getCurrent().setCounter("flight_count", 1);
		ads.tryShowAd();
		Assert.Contains("Supersonic: interstitial shown", lines);
		lines.Clear();
		ads.tryShowAd();
		Assert.Equal(new[] { "It is not time to show an ad." }, lines);
		frames(1);
		// A frame later, showAd shows an interstitial without those checks.
		ads.showAd();
		Assert.Contains("Supersonic: interstitial shown", lines);
		ads.disableAdsForPurchase();
		ads.tryShowAd();
		Assert.Contains("I am not ready to show an ad.", lines);
	}

	[Fact]
	public void moreAppsShowsTheNetworksPageUnderACover()
	{
		TestGame.boot();
		TestGame.backToMainMenu();
		Engine.run(4f);
		List<string> lines = TestGame.log();
		// More Apps opens the network's page and puts an AdCover dialog over the game, which is
		// gone two frames later.
		tap(find<MoreAppsButton>());
		Assert.Contains("Chartboost: more apps shown", lines);
		Assert.NotNull(dialog("AdCover"));
		frames(2);
		Assert.Null(dialog("AdCover"));
	}

	[Fact]
	public void watchToEarnPaysForAVideoOncePerCooldown()
	{
		TestGame.boot();
		TestGame.backToMainMenu();
		Player p = Player.getCurrent();
		// With all three tutorial hooks set, the watch-to-earn widget shows its content.
		foreach (Tutorials.Hook hook in new[] { Tutorials.Hook.shields, Tutorials.Hook.crew, Tutorials.Hook.cargo })
		{
			p.setUnlock(Tutorials.getCounterKey(hook), true);
		}
		frames(1);
		WatchToEarnWidget widget = find<WatchToEarnWidget>();
		Assert.True(widget.content.activeSelf);
		tap(widget);
		Assert.NotNull(dialog("WatchToEarnDialog"));
		bool muted = false;
		// The handler records whether music was off at the moment the video credited; the test
		// then checks music is back on.
		SupersonicEvents.onRVAdCreditedEvent += credits => muted = !GlobalState.musicEnabled;
		tap(find<ShowRewardVideoButton>());
		frames(3);
		// 600 - 500 means the video paid 100. After that the widget hides.
		Assert.Equal(600, p.getCredits());
		Assert.NotNull(dialog("VideoRewardDialog"));
		Assert.False(widget.content.activeSelf);
		Assert.True(muted);
		Assert.True(GlobalState.musicEnabled);

		// A video inside the cooldown still thanks the player, but pays nothing.
		UnityEngine.Object.Destroy(dialog("VideoRewardDialog").gameObject);
		List<string> lines = TestGame.log();
		tap(find<ShowRewardVideoButton>());
		frames(3);
		// Inside the cooldown, the video plays and thanks the player but credits stay at 600.
		Assert.Equal(600, p.getCredits());
		Assert.NotNull(dialog("VideoRewardDialog"));
		Assert.Contains("Supersonic: rewarded video shown", lines);
	}

	[Fact]
	public void theDebugAdNetworkShowsItsAdUntilTheDialogIsTapped()
	{
		TestGame.boot();
		DebugAdNetwork network = DebugAdNetwork.initialize(AdManager.instance.gameObject);
		network.showAd();
		OkDialog ad = find<OkDialog>();
		// The debug ad is an OkDialog with a "Yum!" button. A frame passes before the tap, and two
		// frames after it for the dialog to close.
		Assert.Equal("Yum!", ad.button.text);
		frames(1);
		tap(ad);
		frames(2);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<OkDialog>());
	}

	[Fact]
	public void theTripToTheDailyMenuWaitsForANewDayAndTheIntro()
	{
		TestGame.boot();
		TestGame.backToMainMenu();
		frames(2);
		Assert.Equal("MainMenu", Menu.loadedMenuName);
		Assert.True(find<DailyRewardsButton>().cta.activeSelf);

		// Skipped while the intro tutorial is unfinished, even on a new day. The player has never flown.
		Player p = Player.getCurrent();
		// A day later, with the intro tutorial pending, a pause and resume keeps MainMenu. Once
		// the tutorial is removed, the same pause and resume opens DailyRewardMenu.
		p.timeWarp(1);
		p.addTutorial(Constants.getString("introTutorialMission"));
		Engine.pause(true);
		Engine.pause(false);
		frames(2);
		Assert.Equal("MainMenu", Menu.loadedMenuName);
		p.removeTutorial(Constants.getString("introTutorialMission"));
		Engine.pause(true);
		Engine.pause(false);
		frames(2);
		Assert.Equal("DailyRewardMenu", Menu.loadedMenuName);
	}

	[Fact]
	public void menuPromosShowTheFirstViewableOneAndOpenItsMenu()
	{
		TestGame.boot();
		TestGame.backToMainMenu();
		ShipMenuPromo ship = find<ShipMenuPromo>();
		// At the start only the ship promo shows, and it opens ShipsMenu with empty cost text and
		// no carousel override.
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<StoreMenuPromo>());
		tap(ship);
		frames(2);
		Assert.Equal("ShipsMenu", Menu.loadedMenuName);
		Assert.Equal(string.Empty, find<UpgradeStatButton>().costText.text);
		Assert.Equal(string.Empty, ShipCarousel.selectedShipOverride);

		Economy.addCredits(Player.getCurrent(), 2000, "test", "test");
		Assert.True(Spaceship.get("hauler").playerUnlock(Player.getCurrent()));
		TestGame.open("MainMenu");
		// Once the hauler is bought, the ship promo is gone and the store promo shows and opens
		// the store instead.
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<ShipMenuPromo>());
		tap(find<StoreMenuPromo>());
		frames(2);
		Assert.Equal("StoreMenu", Menu.loadedMenuName);
	}

	[Fact]
	public void anUpgradeShortOfCreditsOffersTheImpulseBuyWhichOpensTheStore()
	{
		TestGame.boot();
		TestGame.backToMainMenu();
		// 50 credits are below the upgrade cost of 100. Tapping leaves Hull at level 0 and offers
		// the impulse buy, whose tap opens the store.
		Player.getCurrent().setCredits(50);
		TestGame.open("ShipsMenu");
		UpgradeStatButton upgrade = find<UpgradeStatButton>();
		Assert.Equal("100", upgrade.costText.text);
		tap(upgrade);
		Assert.Equal(0, Spaceship.get("scout").playerStatLevel(Player.getCurrent(), Spaceship.StatType.Hull));
		tap(find<ImpulseBuyDialog>());
		frames(2);
		Assert.Equal("StoreMenu", Menu.loadedMenuName);
	}

	[Fact]
	public void theLastStatUpgradeShowsTheFleetBonus()
	{
		TestGame.boot();
		TestGame.backToMainMenu();
		Player p = Player.getCurrent();
		Spaceship scout = Spaceship.get("scout");
		p.setCredits(10000);
		// Cargo twice, then Damage and Hull once each, leaves one upgrade costing 200. Buying it
		// completes the scout and shows the fleet bonus dialog.
		scout.playerUpgradeStat(p, Spaceship.StatType.Cargo);
		scout.playerUpgradeStat(p, Spaceship.StatType.Cargo);
		scout.playerUpgradeStat(p, Spaceship.StatType.Damage);
		scout.playerUpgradeStat(p, Spaceship.StatType.Hull);
		TestGame.open("ShipsMenu");
		UpgradeStatButton upgrade = find<UpgradeStatButton>();
		Assert.Equal("200", upgrade.costText.text);
		tap(upgrade);
		Assert.Equal("Trade Routes", find<FleetBonusUnlockedDialog>().title.text);
		Assert.False(upgrade.costText.gameObject.activeSelf);
	}

	[Fact]
	public void aTutorialHookQueuesItsMissionAndTheCrewDialogStartsIt()
	{
		TestGame.boot();
		TestGame.backToMainMenu();
		// With tutorials enabled, the call to action shows 3 unfinished. An upgrade hooked to
		// shields shows the lieutenant's dialog and queues the shield mission. Tapping the dialog
		// starts that mission in flight, with preflight over.
		GlobalState.enableTutorials = true;
		frames(1);
		Assert.Equal("3", find<TutorialCTA>().text.text);
		TestGame.open("ShipsMenu");
		UpgradeStatButton upgrade = find<UpgradeStatButton>();
		upgrade.tutorial = Tutorials.Hook.shields;
		tap(upgrade);
		CrewDialog crew = find<CrewDialog>();
		Assert.Equal(Character.get("lieutenant").sprite, crew.portrait.spriteName);
		Assert.Equal(Constants.getString("shieldTutorialMission"), Player.getCurrent().nextTutorial());

		tap(crew);
		Engine.run(5f);
		Assert.Equal(Constants.getString("shieldTutorialMission"), GameState.tutorial);
		Assert.False(GameState.preflight);
	}

	[Fact]
	public void theTutorialCallToActionCountsUnfinishedTutorials()
	{
		TestGame.boot();
		TestGame.backToMainMenu();
		Player p = Player.getCurrent();
		TutorialCTA cta = find<TutorialCTA>();
		// One hook done leaves 2. With showCount off the number gives way to the localised text,
		// and with all three done the call to action hides.
		p.setUnlock(Tutorials.getCounterKey(Tutorials.Hook.cargo), true);
		frames(1);
		Assert.Equal("2", cta.text.text);
		cta.showCount = false;
		frames(1);
		Assert.Equal(Loc.t("tutorial_cta"), cta.text.text);
		p.setUnlock(Tutorials.getCounterKey(Tutorials.Hook.crew), true);
		p.setUnlock(Tutorials.getCounterKey(Tutorials.Hook.shields), true);
		frames(1);
		Assert.False(cta.container.activeSelf);
	}

	[Fact]
	public void settingsAreSavedWithThePlayerAndLoadedAtTheNextStart()
	{
		TestGame.boot();
		GlobalState.musicEnabled = false;
		GlobalState.leftyMode = true;
		// The settings are saved with the player and reloaded at reboot. Audio was never changed
		// and stays on.
		GlobalState.saveSettings();

		TestGame.reboot();
		Assert.False(GlobalState.musicEnabled);
		Assert.True(GlobalState.leftyMode);
		Assert.True(GlobalState.audioEnabled);
	}

	[Fact]
	public void rateMeAndNotificationsGoThroughThePlatformClient()
	{
		TestGame.boot();
		List<string> lines = TestGame.log();
		RateUsDialog rate = UnityEngine.Object.Instantiate(PrefabDefines.instance.rateUsDialog) as RateUsDialog;
		GenericDialog.show(rate);
		tap(rate);
		// RateUs opens the store listing through OpenURL with the market: scheme.
		Assert.Contains(lines, l => l.StartsWith("OpenURL: market://details?id="));

		// Persisting a dirty player cancels notifications -1, 0 and 1, in that order.
		EtceteraAndroid.cancelled.Clear();
		Player.getCurrent().flagDirty();
		User.getCurrent().persist();
		Assert.Equal(new int[] { -1, 0, 1 }, EtceteraAndroid.cancelled);
	}

	[Fact]
	public void theDebugButtonsActOnWhatIsInTheScene()
	{
		TestGame.boot();
		TestGame.backToMainMenu();
		tap(find<StartButton>());
		// Half a second of flight gives the debug buttons a live scene to act on.
		Engine.run(0.5f);
		GameObject panel = new GameObject("DebugPanel");

		Destructable rock = new GameObject("Rock").AddComponent<Destructable>();
		// A rock with 3 health takes 1 from TestDamage, leaving 2.
		rock.health = new float[] { 3f };
		tap(panel.AddComponent<TestDamage>());
		Assert.Equal(2f, rock.getHealth());

		ZoneExclusive exclusive = new GameObject("InfernoOnly").AddComponent<ZoneExclusive>();
		// The lava is exclusive to zone 2. It is hidden after a frame in the current zone and
		// shown as soon as ChangeZone switches to inferno.
		exclusive.zone = 2;
		exclusive.target = new GameObject("Lava");
		exclusive.target.transform.parent = exclusive.transform;
		frames(1);
		Assert.False(exclusive.target.activeSelf);
		ChangeZone zone = new GameObject("ZoneButton").AddComponent<ChangeZone>();
		zone.zone = "inferno";
		tap(zone);
		Assert.True(exclusive.target.activeSelf);

		ShipMesh mesh = new GameObject("Mesh").AddComponent<ShipMesh>();
		mesh.engine = new GameObject("Engine");
		mesh.afterburner = new GameObject("Afterburner");
		EngineMode engine = new GameObject("EngineButton").AddComponent<EngineMode>();
		// Boost shows the afterburner and hides the engine.
		engine.mode = ShipMesh.EngineState.Boost;
		tap(engine);
		Assert.True(mesh.afterburner.activeSelf);
		Assert.False(mesh.engine.activeSelf);

		GameObject hull = new GameObject("Hull");
		hull.AddComponent<MeshRenderer>().materials = new Material[] { new Material(), new Material() };
		GameObject swatch = new GameObject("Swatch");
		swatch.AddComponent<MeshRenderer>().materials = new Material[] { new Material() };
		ColorSwap swap = swatch.AddComponent<ColorSwap>();
		swap.target = hull;
		swap.materialNumber = 1;
		// The swatch shows the colour with alpha raised from 0.5 to 1. The tap paints the hull's
		// material 1 with that opaque colour.
		swap.colour = new Color(0f, 1f, 0f, 0.5f);
		Color opaque = new Color(0f, 1f, 0f, 1f);
		frames(1);
		Assert.Equal(opaque, swatch.renderer.materials[0].color);
		tap(swap);
		Assert.Equal(opaque, hull.renderer.materials[1].color);

		Player p = Player.getCurrent();
		p.markLastFlightTime();
		DateTime flown = p.getLastFlightTime();
		TimeWarpDebugButton warp = panel.AddComponent<TimeWarpDebugButton>();
		// A warp of 2 days moves the last flight time back 2 days.
		warp.days = 2f;
		tap(warp);
		Assert.Equal(flown.AddDays(-2), p.getLastFlightTime());
	}
}
