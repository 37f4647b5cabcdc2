/*
 * Two creative kinds with explicit values, fullscreen as 1 and rect as 2.
 */
using UnityEngine;

public enum PMCrossPromoCreativeType
{
	fullscreen = 1,
	rect = 2
}
