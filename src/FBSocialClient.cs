using UnityEngine;

//the game's side of facebook
public class FBSocialClient {

	public void initialize(){
		Facebook.init();
	}

	public bool isInitialized(){
		return(Facebook.isInitialized());
	}

	public bool isLoggedIn(){
		return(Facebook.isLoggedIn());
	}
}
