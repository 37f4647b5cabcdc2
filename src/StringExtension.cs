using System;

namespace ValvitixExtension
{
	/// <summary>
	/// String helpers of the kit.
	/// </summary>
	public static class StringExtension
	{
		/// <summary>
		/// Splits at the separator and drops the empty parts (blank lines of a CSV text).
		/// </summary>
		public static string[] SplitWithoutEmpty(this string s, char separator)
		{
			return s.Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries);
		}
	}
}
