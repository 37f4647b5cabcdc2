/*
 * XML load callbacks: one receives a dictionary from string keys to PMXmlValue, and the failure
 * one receives a path string.
 */
using System.Collections.Generic;

public delegate void XmlLoadDelegate(Dictionary<string, PMXmlValue> xmlParams);
public delegate void XmlLoadFailDelegate(string xmlPath);
