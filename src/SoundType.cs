/*
 * Sound kinds with implicit values, from Music at 0 to None at 9.
 */
using UnityEngine;

public enum SoundType
{
	//Core sounds
    Music,
	BestScore,
	Coin,
	Gameover,
	InAppFail,
	InAppSucces,
	JumpDown,
	JumpUp,
    SwitchColor,
	None
}
