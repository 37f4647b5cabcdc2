/*
 * Player characters with implicit values; LENGHT, the last member, is 49, the number of members
 * declared before it.
 */
using UnityEngine;

public enum PlayerType
{
	BadRobot, 
	Bear,
	Broccoli,
	Jumper3D, 
	GoodRobot, 
	Hamburger, 
	LondonBus, 
	Pig, 
	Rabbit, 
	Ship, 
	Afro, 
	BirdClimb, 
	Dino, 
	Dog, 
	Grandpa, 
	Irish, 
	Spider, 
	Turdzan,
	Alien, 
	Crab, 
	Fish, 
	French, 
	Zombie, 
	Flatline, 
	Robber, 
	/// <summary>
	/// RandomPlayer is an ordinary member at value 25, and the members after it continue from 26.
	/// </summary>
	RandomPlayer,
	BasketBall,
	BlackWidow,
	Dracula,
	Dragon,
	Evil,
	Indian,
	KungFuMaster,
	Lady,
	Legionaire,
	Lumberjack,
	OldPirat,
	Orc,
	Pinguin,
	Saint,
	Shark,
	Specter,
	SteampunkPilot,
	Welder,
	Wizard,
	YoungPirat,
	King,
	Prince,
	Princess,
	LENGHT
}
