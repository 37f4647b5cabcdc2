/// <summary>
/// The event shapes of the kit's plugin interfaces; PMActions.cs declares the same shapes under other names.
/// </summary>
public delegate void AdAction();
public delegate void AdAction<T>(T t);
public delegate void AdAction<T, K>(T t, K k);
public delegate void AdActionInt(int value);
public delegate void AdActionString(string value);
public delegate void AdActionStrings(string[] value);
public delegate void AdActionDoubleString(string s1, string s2);
public delegate void AdActionTripleString(string s1, string s2, string s3);
