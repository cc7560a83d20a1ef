/*
 * Plays "level_up" on the main character's AnimationHandler, found through the MainController
 * tagged main_control, and does nothing if that controller is missing.
 */
using UnityEngine;

public class Testing {
    public static void PlayLevelUp() {
        GameObject goMainController = GameObject.FindGameObjectWithTag("main_control");
		MainController main_control = null;

    	if (goMainController)
        	main_control = goMainController.GetComponent<MainController>();
        if (main_control == null)
            return;

        AnimationHandler mainCharAnim = main_control.GetMainPC().GetComponent<AnimationHandler>();
        mainCharAnim.PlayMySFX("level_up", 3f, true);
	}
}
