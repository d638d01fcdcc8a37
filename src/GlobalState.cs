/*
 * Holds process-wide settings and service clients as statics. loadSettings copies the current
 * player's preferences into the flags, and saveSettings writes them back and persists the user.
 */
using UnityEngine;

public class GlobalState {

	public static bool leftyMode = false;
	public static bool audioEnabled = true;
	public static bool musicEnabled = true;
	public static bool playIntroTutorial = true;
    public static bool closeCamera = false;
    public static bool enableTutorials = false;

    /// <summary>
    /// Filled in during startup loading by LoadStore, LoadFacebook, LoadPlatform and LoadTracking.
    /// </summary>
    public static IStoreManager storeManager;
    public static LeaderboardManager leaderboardManager;
    public static INativeClient platformClient;
    public static FBSocialClient fb;
    public static IAnalyticsClient track;
    public static IAchievementsClient cheevos;

	public static void loadSettings(){
		Player player = Player.getCurrent ();
		audioEnabled = player.getAudioEnabled ();
		musicEnabled = player.getMusicEnabled ();
        closeCamera = player.getCloseCamera();
		leftyMode = player.isLefty ();
	}
	
	public static void saveSettings(){
		Player player = Player.getCurrent ();
		player.setAudioEnabled (audioEnabled);
		player.setMusicEnabled (musicEnabled);
		player.setLefty (leftyMode);
        player.setCloseCamera(closeCamera);
		User.getCurrent ().persist ();
	}
}
