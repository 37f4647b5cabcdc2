/// <summary>
/// Generic void callback types taking one or two arguments of caller-chosen types.
/// </summary>
public delegate void PMNAction<T>(T t);
public delegate void PMNAction<T, K>(T t, K k);
