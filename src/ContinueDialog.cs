/*
 * Runs a timed offer to continue a run. Each frame, Update drains the timer, except while the
 * tutorial shows or after stopCounting, then redraws the bar and label and picks one of three
 * content panels. When the timer reaches zero, close ends the game, while doContinue resumes it;
 * both first record the tutorial as complete.
 */
using UnityEngine;

public class ContinueDialog : GenericDialog {
	private const string CONTINUE_TUTORIAL = "continue_tutorial";
	
	private GameSceneController gameController;
	public float timeLimit = 11;
	private float timeLeft;
	public UISprite countdownBar;
	public UILabel countdownLabel;
	public GameObject canWatchContent;
	public GameObject noWatchContent;
	public GameObject hasWatchedContent;
	public GameObject bigCloseButton;
	public GameObject tutorialContainer;
	public Color barColor1;
	public Color barColor2;
	private bool tutorialEnabled;
	
	private bool counting = true;
	
	private void Start() {
		gameController = GameSceneController.find();
		timeLeft = timeLimit;
		tutorialEnabled = isTutorialEnabled();
		tutorialContainer.SetActive(tutorialEnabled);
		if (tutorialEnabled) {
			Track.instance.tutorialStart("continue_dialog");
		}
	}
	
	private void Update() {
		Player player = Player.getCurrent();
		// Rechecked every frame, so once the unlock is set the countdown starts and the label
		// appears.
		tutorialEnabled = isTutorialEnabled();
		if (!tutorialEnabled && counting) {
			timeLeft -= Time.deltaTime;
		}
		if (timeLeft < 0) {
			timeLeft = 0;
		}
		// With timeLimit 11 and timeLeft 5.5, the bar is half full, its color is halfway between
		// the two colors, and the label reads 5.
		float percentLeft = timeLeft/timeLimit;
		countdownBar.fillAmount = percentLeft;
		countdownBar.color = Color.Lerp(barColor1, barColor2, percentLeft);
		countdownLabel.text = Mathf.FloorToInt(timeLeft).ToString();
		countdownLabel.gameObject.SetActive(!tutorialEnabled);
		if (timeLeft <= 0) {
			close();
		}
		
		bool demandedVideo = GameState.freeContinuesUsed < 1 &&
			AdManager.instance != null &&
			AdManager.instance.canWatchContinueVideo() &&
			!tutorialEnabled;
		
		// A free continue takes priority over offering the video.
		if (GameState.canFreeContinue()) {
			canWatchContent.SetActive(false);
			noWatchContent.SetActive(false);
			hasWatchedContent.SetActive(true);
		} else if (demandedVideo) {
			canWatchContent.SetActive(true);
			noWatchContent.SetActive(false);
			hasWatchedContent.SetActive(false);
		} else {
			canWatchContent.SetActive(false);
			noWatchContent.SetActive(true);
			hasWatchedContent.SetActive(false);
		}
	}
	
	public override void close() {
		completeTutorial();
		gameController.endGame(false);
		base.close();
	}
	
	public void doContinue() {
		completeTutorial();
		gameController.doContinue();
		base.close();
	}
	
	public void stopCounting() {
		counting = false;
		bigCloseButton.SetActive(false);
		// Lifts an expired timer above zero, so Update does not call close while the video plays.
		if (timeLeft <= 0) {
			timeLeft = 0.1f;
		}
	}
	
	private void completeTutorial() {
		if (tutorialEnabled) {
			Track.instance.tutorialComplete("continue_dialog");
			Player player = Player.getCurrent();
			player.setUnlock(CONTINUE_TUTORIAL, true);
		}
	}
	
	private bool isTutorialEnabled() {
		Player player = Player.getCurrent();
		// The tutorial shows only while tutorials are enabled globally and this player has not yet
		// unlocked it.
		return (!player.checkUnlock(CONTINUE_TUTORIAL)) && GlobalState.enableTutorials;
	}
	
	public static bool canContinue() {
		Player player = Player.getCurrent();
		// With tutorials disabled, a continue is allowed without the cargo, shields and crew
		// tutorials.
		if (!GlobalState.enableTutorials) {
			return true;
		}
		return
			Tutorials.tutorialComplete(player, Tutorials.Hook.cargo) &&
			Tutorials.tutorialComplete(player, Tutorials.Hook.shields) &&
			Tutorials.tutorialComplete(player, Tutorials.Hook.crew);
	}
}
