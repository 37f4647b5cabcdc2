/*
 * Four frequency options: once_per_specified_time is -1, and the others run from 1 to 3.
 */
using UnityEngine;

public enum PMCrossPromoFrequention
{
	once_per_specified_time = -1,
	everytime = 1,
	once_per_hour = 2,
	once_per_day = 3
}
