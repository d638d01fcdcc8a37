/*
 * Builds the menu scenes in code and registers them with Engine by name. Each builder starts from
 * root, which adds a Menu named after the scene, a UIRoot, a credits and premium HUD and a login
 * rewarder, and sets the root 10000 units up. Objects made by button carry a ChangeSceneButton
 * that loads the named scene additively when clicked. Dialogs, the store entry, the header and
 * promotions are separate Engine.prefab templates that the menus link to by reference, not as
 * children.
 */
using UnityEngine;

// The menu scenes the game loads by name. Each is a Menu root with its buttons and widgets, built from
// blank placeholders, that loads additively over the flight scene.
public static class MenuScenes
{
	public static void register()
	{
		Engine.registerScene("MainMenu", mainMenu);
		Engine.registerScene("StoreMenu", storeMenu);
		Engine.registerScene("DailyRewardMenu", dailyRewardMenu);
		Engine.registerScene("ShipsMenu", shipsMenu);
	}

	static void mainMenu()
	{
		GameObject menu = root("MainMenu");
		StartButton start = child(menu, "StartButton").AddComponent<StartButton>();
		// 0 is the only index into the flight scene's laneLayouts, which holds one layout.
		start.layout = 0;
		start.menuToDestroy = menu;
		// button returns the object, not the ChangeSceneButton, so further components stack on the
		// same object.
		DailyRewardsButton daily = button(menu, "DailyRewardsButton", "DailyRewardMenu").AddComponent<DailyRewardsButton>();
		daily.cta = child(daily.gameObject, "Badge");
		button(menu, "StoreButton", "StoreMenu");
		TutorialCTA tutorials = button(menu, "ShipsButton", "ShipsMenu").AddComponent<TutorialCTA>();
		// Three hooks are shown with a count, in a label inside the Badge.
		tutorials.tutorials = new Tutorials.Hook[] { Tutorials.Hook.shields, Tutorials.Hook.crew, Tutorials.Hook.cargo };
		tutorials.showCount = true;
		tutorials.container = child(tutorials.gameObject, "Badge");
		tutorials.text = label(tutorials.container, "Count");
		child(menu, "MoreAppsButton").AddComponent<MoreAppsButton>();
		WatchToEarnWidget watch = child(menu, "WatchToEarn").AddComponent<WatchToEarnWidget>();
		watch.content = child(watch.gameObject, "Content");
		// The dialog is a template outside the menu hierarchy; only its watch button is built
		// here.
		watch.dialog = Engine.prefab("WatchToEarnDialog").AddComponent<GenericDialog>();
		child(watch.dialog.gameObject, "WatchButton").AddComponent<ShowRewardVideoButton>();
		NoAdsPromotion noAds = child(menu, "NoAds").AddComponent<NoAdsPromotion>();
		// The promotion's container is itself a button that opens the store.
		noAds.container = button(noAds.gameObject, "StoreButton", "StoreMenu");
		MenuPromoManager promos = child(menu, "Promos").AddComponent<MenuPromoManager>();
		ShipMenuPromo shipPromo = child(promos.gameObject, "ShipPromo").AddComponent<ShipMenuPromo>();
		shipPromo.shipId = "hauler";
		StoreMenuPromo storePromo = child(promos.gameObject, "StorePromo").AddComponent<StoreMenuPromo>();
		storePromo.storePackage = "starter_pack";
		// The promos are listed in order, the ship promo first and the store promo second.
		promos.promos = new BaseMenuPromo[] { shipPromo, storePromo };
		menu.AddComponent<AutomatedMenuTaskManager>();
	}

	static void storeMenu()
	{
		GameObject menu = root("StoreMenu");
		button(menu, "BackButton", "MainMenu");
		// label returns the UILabel, so StoreName is added to the label's own object.
		label(menu, "StoreName").gameObject.AddComponent<StoreName>();
		ResponseModal modal = child(menu, "ResponseModal").AddComponent<ResponseModal>();
		modal.target = child(modal.gameObject, "Waiting");
		StoreList list = child(menu, "StoreList").AddComponent<StoreList>();
		list.grid = child(list.gameObject, "Grid").AddComponent<UIGrid>();
		// The collider sits on the grid's object.
		list.gridCollider = list.grid.gameObject.AddComponent<BoxCollider>();
		list.loading = child(list.gameObject, "Loading");
		list.header = Engine.prefab("StoreHeader").AddComponent<StoreHeader>();
		list.header.title = label(list.header.gameObject, "Title");
		list.entry = storeEntry();
		StorePromotion paint = Engine.prefab("PaintPromotion").AddComponent<StorePromotion>();
		paint.storeItemId = "paint_all";
		paint.price = label(paint.gameObject, "Price");
		paint.thanksDialog = Engine.prefab("PaintThanksDialog").AddComponent<GenericDialog>();
		// Uses the constant from StorePromotion, not a scene object.
		paint.thanksTarget = StorePromotion.PAINTING_SPECIAL_CASE;
		NoAdsPromotion noAds = Engine.prefab("NoAdsPromotion").AddComponent<NoAdsPromotion>();
		noAds.container = child(noAds.gameObject, "Container");
		// The paint promotion comes first, then no-ads.
		list.promotions = new BasePromotion[] { paint, noAds };
	}

	static StoreEntry storeEntry()
	{
		StoreEntry entry = Engine.prefab("StoreEntry").AddComponent<StoreEntry>();
		entry.name = label(entry.gameObject, "Name");
		entry.description = label(entry.gameObject, "Description");
		// The entry template has labels for name, description and price, and toggled objects for
		// banner, purchased and sale.
		entry.icon = child(entry.gameObject, "Icon").AddComponent<UISprite>();
		entry.buyButton = child(entry.gameObject, "BuyButton").AddComponent<StoreBuyButton>();
		entry.buyButton.text = label(entry.buyButton.gameObject, "Price");
		entry.buyButton.dialog = Prefabs.okDialog();
		entry.promoBanner = child(entry.gameObject, "PromoBanner");
		entry.purchased = child(entry.gameObject, "Purchased");
		entry.saleTag = child(entry.gameObject, "SaleTag");
		entry.saleText = label(entry.saleTag, "SaleText");
		return entry;
	}

	static void dailyRewardMenu()
	{
		GameObject menu = root("DailyRewardMenu");
		button(menu, "BackButton", "MainMenu");
		DailyRewardsDialog dialog = child(menu, "DailyRewardsDialog").AddComponent<DailyRewardsDialog>();
		dialog.unclaimed = child(dialog.gameObject, "Unclaimed");
		dialog.claimed = child(dialog.gameObject, "Claimed");
		dialog.premiumIcon = child(dialog.gameObject, "PremiumIcon");
		dialog.crystalIcon = child(dialog.gameObject, "CreditIcon");
		dialog.amount = label(dialog.gameObject, "Amount");
		// The collect button sits under Unclaimed, not beside it.
		child(dialog.unclaimed, "CollectButton").AddComponent<DailyRewardCollect>();
		// One display per entry of DailyRewarder.reward, named from 1 but numbered from 0: with
		// seven rewards, Day1 to Day7 hold rewardNum 0 to 6.
		for (int i = 0; i < DailyRewarder.reward.Length; i++)
		{
			DailyRewardDisplay day = child(menu, "Day" + (i + 1)).AddComponent<DailyRewardDisplay>();
			day.rewardNum = i;
			day.claimed = child(day.gameObject, "Claimed");
			day.unclaimed = child(day.gameObject, "Unclaimed");
		}
	}

	static void shipsMenu()
	{
		GameObject menu = root("ShipsMenu");
		button(menu, "BackButton", "MainMenu");
		child(menu, "Carousel").AddComponent<ShipCarousel>();
		UpgradeStatButton upgrade = child(menu, "UpgradeButton").AddComponent<UpgradeStatButton>();
		upgrade.costText = label(upgrade.gameObject, "Cost");
		upgrade.dialog = Prefabs.okDialog();
		upgrade.fleetBonusDialog = Prefabs.fleetBonusDialog();
		GameObject paint = child(menu, "PaintPanel");
		// The panel starts inactive; the switcher gets a reference to it.
		paint.SetActive(false);
		child(menu, "PaintSwitcher").AddComponent<PaintingAutoSwitcher>().paintPanel = paint;
	}

	// A menu's root with the UI root its dialogs go on, the currency HUD and the Facebook login reward,
	// paid in whichever menu is up. It sits apart from the flight, so its colliders never meet the ship's.
	static GameObject root(string name)
	{
		GameObject menu = new GameObject(name);
		menu.transform.position = new Vector3(0f, 10000f, 0f);
		// menuName is the scene name, and Program compares Menu.loadedMenuName with scene names,
		// so the two have to stay equal.
		menu.AddComponent<Menu>().menuName = name;
		menu.AddComponent<UIRoot>();
		GameHUD hud = child(menu, "HUD").AddComponent<GameHUD>();
		hud.credits = label(hud.gameObject, "Credits");
		hud.premium = label(hud.gameObject, "Premium");
		menu.AddComponent<FacebookLoginRewarder>().awardDialog = Engine.prefab("FacebookAwardDialog").AddComponent<GenericDialog>();
		return menu;
	}

	static GameObject button(GameObject parent, string name, string scene)
	{
		GameObject go = child(parent, name);
		// The scene name is stored as given; a name with no registered scene is not caught here.
		go.AddComponent<ChangeSceneButton>().scene = scene;
		return go;
	}

	static UILabel label(GameObject parent, string name)
	{
		return child(parent, name).AddComponent<UILabel>();
	}

	// A child of a scene object, or of a template when the parent is one.
	static GameObject child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		// Only the parent is set; no position is given.
		go.transform.parent = parent.transform;
		return go;
	}
}
