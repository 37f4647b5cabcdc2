/*
 * Shows the coin count from CoinsManager's update event as thousands-separated text on a sprite
 * font.
 */
using UnityEngine;

public class CoinsCounterScript : MonoBehaviour {
	exSpriteFont font;
	// Use this for initialization
	void Awake () {
		font = GetComponent<exSpriteFont>();
		CoinsManager.Instance.UpdateCoinsCounterEvent+=UpdateCounter;
	}
	
	void UpdateCounter(int count){
		if(font!=null) font.text=count.ToString("N0");
	}
}
