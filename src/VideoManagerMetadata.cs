/*
 * Three metadata keys, level, level_name and score, with implicit values 0 to 2.
 */
using UnityEngine;
public enum VideoManagerMetadata{
	
	level,
	level_name,
	score

}
