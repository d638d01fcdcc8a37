/*
 * Drives one flight scene. Awake resets GameState and publishes the instance, and the first Update
 * starts the flight if autoStart is set. Later Updates run two countdowns. doDisable arms the
 * continue countdown, which ends by showing the continue dialog or by calling endGame. endGame
 * arms the restart timer, which loads the results scene when it runs out. Pause state is kept here
 * and applied through Time.timeScale.
 */
using UnityEngine;

public class GameSceneController : MonoBehaviour {

#region Singletonish
    /// <summary>
    /// LoadFlight clears this so the scene waits for an explicit doStart. Update also clears it
    /// after starting, so there is one automatic start per setting.
    /// </summary>
    public static bool autoStart = true;

    private void Awake()
    {
        // Rebuilds the shared static run state each time this scene object wakes, before doStart
        // reads the tutorial from it.
        GameState.reset();
        instance = this;
    }

    public static GameSceneController find()
    {
        return instance;
    }
#endregion

    // Initialization
	private void Start () {
        Application.targetFrameRate = 60;
        if (player == null)
        {
            // Falls back to the object tagged Player when the inspector field is empty.
            player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        }
        GameData.load();
        // Sets normal time speed, overriding any zero timeScale left by pause.
        Time.timeScale = 1.0f;
	}
    
    private void Update () {
        if (GameSceneController.autoStart)
        {
            autoStart = false;
            doStart();
        }

        if (restarting)
        {
            // Counts down in scaled time, so while paused (timeScale 0) doEnd is never reached.
            restartTimer -= Time.deltaTime;
            if (restartTimer < 0)
            {
                doEnd();
            }
        }

        // A positive value means doDisable armed the countdown. With continueDialogDelay 2, the
        // dialog check happens about 2 seconds of game time after the ship is disabled.
        if (continueCountdown > 0.0f)
        {
            continueCountdown -= Time.deltaTime;
            if (continueCountdown <= 0.0f)
            {
                if (ContinueDialog.canContinue())
                {
                    ContinueDialog dialog = Object.Instantiate(continueDialog) as ContinueDialog;
                    GenericDialog.show(dialog);
                }
                else
                {
                    // When no continue is possible, the non-instant ending runs: the ShipDestroyed
                    // broadcast, then a wait of restartDelay.
                    endGame(false);
                }
            }
        }
	}

    // End and kill the game
    public void endGame(bool instant = false)
    {
        // An instant end waits only 0.1 seconds and skips the ShipDestroyed broadcast. Otherwise
        // the ending waits restartDelay seconds, 3 by default.
        if (instant)
        {
            restartTimer = 0.1f;
        }
        else
        {
            player.BroadcastMessage("ShipDestroyed");
            restartTimer = restartDelay;
        }
        restarting = true;
    }



    // Ends the game. Disables player controls.
    public void doDisable()
    {
        GameState.alive = false;
        player.BroadcastMessage("ShipDisabled");
        continueCountdown = continueDialogDelay;
        if (!Tutorials.isIntroComplete(Player.getCurrent()))
        {
            Transmission.characterDialog("lieutenant", "tutorial_end", 20.0f);
        }
    }

    public void doContinue()
    {
        // Records the continue for CounterJob missions before the ship is restored.
        GameState.addToCounter(CounterJob.Type.use_continue, 1);
        player.BroadcastMessage("ShipRestored");
    }

    // Does the actual ending behavior
    private void doEnd()
    {
        Application.LoadLevel(resultsScreen);
    }

    public void doStart()
    {
        GameState.preflight = false;
        // Lanes come from the layout chosen by useLayout; currentLayout starts at index 0.
        player.setLanes(getCurrentLayout());
        Object.Instantiate(inGameMusic);
        player.BroadcastMessage("FlightStart");
        this.BroadcastMessage("FlightStart");
        Track.instance.flightStart(GameState.tutorial);
    }

    public void pause()
    {
        if (!paused)
        {
            Debug.Log("Game Paused.");
            paused = true;
            // A timeScale of 0 also freezes the restart and continue countdowns, since both
            // subtract Time.deltaTime.
            Time.timeScale = 0.0f;
        }
    }

    public void unpause()
    {
        if (paused)
        {
            Debug.Log("Game Unpaused.");
            paused = false;
            Time.timeScale = 1.0f;
        }
    }

    public bool isPaused()
    {
        return paused;
    }

    public void useLayout(int layoutNum)
    {
        currentLayout = layoutNum;
    }

    public LaneLayout getCurrentLayout()
    {
        // currentLayout must be a valid index into laneLayouts, as set through useLayout.
        return laneLayouts[currentLayout];
    }

    // Types
	public string resultsScreen = "ResultsScreen";
    public float restartDelay = 3.0f;
    public float continueDialogDelay = 2.0f;

    // Private vars
    private bool restarting;
    private float restartTimer;
    private bool paused;
    private float continueCountdown;

    // Unity properties
    public GameAudio inGameMusic;
    public ContinueDialog continueDialog;

    // Inspector set
	public SegmentController segmentController;
    public MissionController missionController;
    public SectorController sectorController;
    public LaneLayout[] laneLayouts;
    public PlayerController player;
    public ObstacleScheduler obstacleScheduler;
    public BackgroundController backgroundController;

    // Globals
    public static GameSceneController instance;
    int currentLayout;
}
