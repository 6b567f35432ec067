using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Helpers shared by the game's scripts: object placement, number formatting and hashing.
/// </summary>
public static class Util
{
	public enum DecimalFormat
	{
		NoDecimals
	}

	/// <summary>
	/// Makes a copy of the prefab under the parent, keeping the prefab's local position.
	/// </summary>
	public static GameObject InstantiateOnParent(GameObject prefab, Transform parent)
	{
		GameObject copy = UnityEngine.Object.Instantiate(prefab);
		copy.transform.SetParent(parent, false);
		return copy;
	}

	/// <summary>
	/// Credits with thousands separators, e.g. 5000 gives "5,000"; abbreviated, "5K"; with the plus
	/// sign, "+5,000".
	/// </summary>
	public static string CreditFormat(double credits, bool abbreviate, bool plusSign, DecimalFormat format)
	{
		string text = credits.ToString("N0", System.Globalization.CultureInfo.InvariantCulture);
		if (abbreviate && Math.Abs(credits) >= 1000)
		{
			text = Math.Abs(credits) >= 1000000 ? Math.Floor(credits / 1000000) + "M" : Math.Floor(credits / 1000) + "K";
		}
		return (plusSign && credits >= 0 ? "+" : string.Empty) + text;
	}

	public static string CreditFormat(this float credits)
	{
		return CreditFormat(credits, false, false, DecimalFormat.NoDecimals);
	}

	/// <summary>
	/// 1 gives "1st", 2 "2nd", 3 "3rd", 11 "11th".
	/// </summary>
	public static string Ordinal(this int number)
	{
		if (number % 100 / 10 != 1)
		{
			switch (number % 10)
			{
				case 1: return number + "st";
				case 2: return number + "nd";
				case 3: return number + "rd";
			}
		}
		return number + "th";
	}

	public static string EscapeURL(string text)
	{
		return Uri.EscapeDataString(text);
	}

	/// <summary>
	/// The MD5 bytes of the text's UTF-8 encoding.
	/// </summary>
	public static byte[] HashString(string text)
	{
		return MD5.HashData(Encoding.UTF8.GetBytes(text));
	}

	/// <summary>
	/// The bytes read as one big-endian number, modulo n.
	/// </summary>
	public static uint ModBytes(byte[] bytes, uint n)
	{
		return (uint)bytes.Aggregate(0UL, (rest, b) => (rest * 256 + b) % n);
	}
}
