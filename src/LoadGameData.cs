/*
 * Load step that copies the current player's settings into GlobalState and finishes on its first
 * call.
 */
using UnityEngine;

public class LoadGameData : LoadTask {

    public LoadGameData() { }

    public override void process()
    {
        GlobalState.loadSettings();
        complete = true;
    }
}
