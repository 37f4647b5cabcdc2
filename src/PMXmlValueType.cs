/*
 * Five value kinds with explicit numbers 0 to 4, from standard to other.
 */
using UnityEngine;

public enum PMXmlValueType
{
	standard = 0,
	valvitix_prompt = 1,
	sequence = 2,
	more_games = 3,
	other = 4
}
