using UnityEngine;

//Table of reward IDs for given daily bonus. If you even created a new Interactive Icon type, let programmers know you added it
public enum SGEDailyBonusPlacement { 
	/// <summary>
	/// The trailing comment names the screen linked to this placement.
	/// </summary>
	AppLaunchOrBackground, //MainMenu
	GameOver
}
