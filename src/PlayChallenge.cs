/*
 * A callback type that needs only isChallenged and category; its five trailing arguments default
 * to null.
 */
using UnityEngine;

public delegate void PlayChallenge(bool isChallenged, string category, string primaryData = null, string additionalData = null, float? score = null, string opponentName = null, Sprite profilePicture = null);
