/*
 * A value type with a kind tag plus bool, string, nested array and object fields.
 */
using UnityEngine;

public struct PlistValue
{
	public PlistValueType type;
	public bool bValue;
	public string sValue;
	public PlistValue[] array;
	public object dict;
}
