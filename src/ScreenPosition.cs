/*
 * Nine screen positions numbered 0 to 8 row by row, upper, middle then lower, each from left to
 * right.
 */
using UnityEngine;

public enum ScreenPosition : int
{
	UpperLeft = 0,
	UpperMiddle = 1,
	UpperRight = 2,
	Left = 3,
	Middle = 4,
	Right = 5,
	LowerLeft = 6,
	LowerMiddle = 7,
	LowerRight = 8
}
