/*
 * Load step that records the menu visit and loads the named scene additively. It finishes once
 * Menu reports that name as loaded.
 */
using UnityEngine;

public class LoadMenu : LoadTask {

	private string menuName;
	private bool started;

	public LoadMenu(string menu){
		menuName = menu;
	}

	public override void process(){
		if (!started){
			Track.instance.visitMenu(menuName);
			Application.LoadLevelAdditiveAsync(menuName);
			started = true;
		}
		if (Menu.loadedMenuName == menuName){
			complete = true;
		}
	}
}
