/*
 * Simulates ads with in-game OK dialogs. Each show method creates a dialog, displays it and sets
 * showing. Update then reports the hide to AdManager once the dialog object is gone. Both
 * availability checks always return true. The reward is credited as soon as the dialog opens, not
 * when it closes.
 */
using UnityEngine;

public class DebugAdNetwork : MonoBehaviour, IAdNetwork
{
    OkDialog dialog;
    bool showing;

    void Update()
    {
        // A destroyed Unity object compares equal to null, so this branch runs on the first Update
        // after the dialog is destroyed.
        if (showing && dialog == null)
        {
            showing = false;
            AdManager.instance.onAdHide();
        }
    }

    public void showAd()
    {
        dialog = Instantiate(PrefabDefines.instance.okDialog) as OkDialog;
        dialog.setText("[Advertisement]\n\nTry SuperNova Noodles!\n\nThey are out of this world!", "Yum!");
        GenericDialog.show(dialog);
        showing = true;
    }

    public void moreApps()
    {
        dialog = Instantiate(PrefabDefines.instance.okDialog) as OkDialog;
        dialog.setText("[Advertisement]\n\nPlay Violence Guy and the Fortress of Explosions!", "Ker-blam!");
        GenericDialog.show(dialog);
        showing = true;
    }
    
    public bool adAvailable()
    {
        return true;
    }

    public void showRewardVideo()
    {
		dialog = Instantiate(PrefabDefines.instance.okDialog) as OkDialog;
       dialog.setText("[Advertisement]\n\nEnjoy Grobulous brand Gibblemirt!\n\nAccept no substitute!", "Yum!");
        GenericDialog.show(dialog);
        showing = true;
        AdManager.instance.creditVideoReward(this);
    }

    public bool rewardVideoAvailable()
    {
        return true;
    }

    public static DebugAdNetwork initialize(GameObject parent)
    {
        GameObject go = new GameObject();
        go.transform.parent = parent.transform;
        go.name = "Debug Ad Network";
        
        go.AddComponent<DebugAdNetwork>();
        
        GameObject.DontDestroyOnLoad(go);

        return go.GetComponent<DebugAdNetwork>();
    }
}
