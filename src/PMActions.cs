/// <summary>
/// Void callback types taking no argument, one or two generic arguments, or a single int, string or
/// string array.
/// </summary>
public delegate void PMAction();
public delegate void PMAction<T>(T t);
public delegate void PMAction<T,K>(T t, K k);
public delegate void PMActionInt(int value);
public delegate void PMActionString(string value);
public delegate void PMActionStrings(string[] value);
