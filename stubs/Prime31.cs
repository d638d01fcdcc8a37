// Stand-in for the Prime31 Android plugins: Google Play billing (GoogleIAB, GoogleIABManager,
// GooglePurchase, GoogleSkuInfo), Google Play Games sign-in (PlayGameServices, GPGManager),
// notifications (EtceteraAndroid) and Prime31.Utils. There is no device or store here: billing
// answers unpaid, the licence check always refuses and sign-in finds no account, unless a test's
// own call (GoogleIAB.markBought, PlayGameServices.setDeviceAccount) says otherwise. Answers the
// device would send arrive on a later frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31 {
	public class Utils {
		public static void logObject(object obj) {
			if(obj is IEnumerable && !(obj is string)) {
				List<string> items = new List<string>();
				foreach(object item in (IEnumerable)obj) {
					items.Add("" + item);
				}
				obj = "[" + string.Join(", ", items.ToArray()) + "]";
			}
			Debug.Log("" + obj);
		}
	}
}

public class GooglePurchase {
	public string productId;
	
	public override string ToString() {
		return "GooglePurchase " + productId;
	}
}

public class GoogleSkuInfo {
	public string productId;
	public string price;
	
	public override string ToString() {
		return "GoogleSkuInfo " + productId + " " + price;
	}
}

/// <summary>
/// The billing answers; GoogleIAB raises them.
/// </summary>
public class GoogleIABManager {
	public static Action billingSupportedEvent;
	public static Action<string> billingNotSupportedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
	public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string> purchaseFailedEvent;
	public static Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static Action<string> consumePurchaseFailedEvent;
}

/// <summary>
/// An account that has paid for nothing: every product is offered at PRICE and every purchase fails,
/// except products a test marks bought, which the account then owns until they are consumed.
/// </summary>
public class GoogleIAB {
	public const string PRICE = "$0.99";
	private static List<string> owned = new List<string>();
	
	/// <summary>
	/// Test only: the account has paid for this product.
	/// </summary>
	public static void markBought(string sku) {
		owned.Add(sku);
	}
	
	public static void init(string publicKey) {
		Later.run(() => GoogleIABManager.billingSupportedEvent?.Invoke());
	}
	
	public static void queryInventory(string[] skus) {
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		foreach(string sku in owned) {
			purchases.Add(new GooglePurchase { productId = sku });
		}
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach(string sku in skus) {
			infos.Add(new GoogleSkuInfo { productId = sku, price = PRICE });
		}
		Later.run(() => GoogleIABManager.queryInventorySucceededEvent?.Invoke(purchases, infos));
	}
	
	public static void purchaseProduct(string sku) {
		if(owned.Contains(sku)) {
			Later.run(() => GoogleIABManager.purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku }));
		} else {
			Later.run(() => GoogleIABManager.purchaseFailedEvent?.Invoke("unpaid"));
		}
	}
	
	public static void consumeProduct(string sku) {
		if(owned.Remove(sku)) {
			Later.run(() => GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku }));
		} else {
			Later.run(() => GoogleIABManager.consumePurchaseFailedEvent?.Invoke("not owned"));
		}
	}
}

/// <summary>
/// The sign-in answers; PlayGameServices raises them.
/// </summary>
public class GPGManager {
	public static Action<string> authenticationSucceededEvent;
	public static Action<string> authenticationFailedEvent;
	public static Action licenseCheckFailedEvent;
}

/// <summary>
/// A device without a Google account, so signing in fails, unless a test sets one. The licence
/// check made at init always fails.
/// </summary>
public class PlayGameServices {
	private static string account;
	private static bool signedIn;
	
	/// <summary>
	/// Test only: the device has this account to sign in with.
	/// </summary>
	public static void setDeviceAccount(string playerId) {
		account = playerId;
	}
	
	public static void init(string clientId, params bool[] options) {
		Later.run(() => GPGManager.licenseCheckFailedEvent?.Invoke());
	}
	
	public static void enableDebugLog(bool enable) {
	}
	
	public static bool isSignedIn() {
		return signedIn;
	}
	
	public static void authenticate() {
		Later.run(() => {
			if(account == null) {
				GPGManager.authenticationFailedEvent?.Invoke("no account on this device");
			} else {
				signedIn = true;
				GPGManager.authenticationSucceededEvent?.Invoke(account);
			}
		});
	}
	
	public static void signOut() {
		signedIn = false;
	}
	
	public static void submitScore(string leaderboardId, long score) {
	}
	
	public static void showLeaderboards() {
		Debug.Log("Play Games: leaderboards shown");
	}
	
	public static void showAchievements() {
		Debug.Log("Play Games: achievements shown");
	}
	
	public static void unlockAchievement(string achievementId, bool showsCompletionNotification) {
	}
}

/// <summary>
/// Records the notifications cancelled: an id each, -1 for all of them.
/// </summary>
public class EtceteraAndroid {
	public static List<int> cancelled = new List<int>();
	
	public static void cancelAllNotifications() {
		cancelled.Add(-1);
	}
	
	public static void cancelNotification(int id) {
		cancelled.Add(id);
	}
}
