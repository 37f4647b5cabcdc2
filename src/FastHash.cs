using System.Text;

/// <summary>
/// A stable hash of a key, used as the PlayerPrefs key of an in-app flag.
/// </summary>
public static class FastHash
{
	public static string GenerateFastUniqueHash(string key)
	{
		// FNV-1a over the UTF-8 bytes: the same key gives the same string on every run.
		ulong hash = 14695981039346656037UL;
		foreach (byte b in Encoding.UTF8.GetBytes(key))
		{
			hash ^= b;
			hash *= 1099511628211UL;
		}
		return hash.ToString("x16");
	}
}
