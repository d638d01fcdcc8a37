/*
 * Button tied to Google Play Games. Each frame it shows the active or inactive object to match the
 * sign-in state. A click runs the configured action when signed in and starts sign-in otherwise.
 */
using UnityEngine;

public class PlayStoreLeaderboardButton : MonoBehaviour{
	public ButtonAction action;
	public GameObject active;
	public GameObject inactive;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		bool connected = GooglePlayServicesClient.isConnected();
		if(active != null){
			active.SetActive(connected);
		}
		if(inactive != null){
			inactive.SetActive(!connected);
		}
	}

	void OnClick(){
		// While signed out, every action only connects, so the first click signs in and a later
		// click runs the action.
		if(GooglePlayServicesClient.isConnected()){
			switch(action){
				case ButtonAction.SignOut:
					GooglePlayServicesClient.logOut();
				break;
				case ButtonAction.Leaderboard:
					GooglePlayServicesClient.showLeaderboards();
					break;
				case ButtonAction.Cheevos:
					GooglePlayServicesClient.showCheevos();
					break;
			}
		}else{
			GooglePlayServicesClient.connect();
		}
	}
	
	void updateDisplay(){
	}

	public enum ButtonAction:int{ SignOut, Leaderboard, Cheevos };
}
