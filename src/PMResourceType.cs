/*
 * Two resource kinds, bubbles and resources, with implicit values 0 and 1.
 */
using UnityEngine;

public enum PMResourceType
{
	bubbles,
	resources
}
