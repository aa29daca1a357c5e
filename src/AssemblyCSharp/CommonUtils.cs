using System;
using System.Collections;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public static class CommonUtils
	{
		/// <summary>Indian digit grouping: the last three digits, then pairs (1,00,000).</summary>
		static readonly NumberFormatInfo Grouping = new NumberFormatInfo { NumberGroupSizes = new[] { 3, 2 } };

		const string ScoreFormat = "#,##0.##";

		/// <summary>
		/// A numeric string in Indian digit grouping, e.g. "1250000" gives "12,50,000".
		/// </summary>
		public static string FormatScore(string Score)
		{
			return Convert.ToDecimal(Score, CultureInfo.InvariantCulture).ToString(ScoreFormat, Grouping);
		}

		public static string FormatScore(long Score)
		{
			return Score.ToString(ScoreFormat, Grouping);
		}

		/// <summary>
		/// Chips as the table shows them: below a thousand the amount itself, then thousands (K),
		/// lakhs (L) and crores (Cr) with at most two decimals cut, not rounded: 1500 gives "1.5K",
		/// 250000 gives "2.5L", 12345678 gives "1.23Cr".
		/// </summary>
		public static string getCoinsInWord(decimal Coins)
		{
			decimal Size = Math.Abs(Coins);
			if (Size >= 10000000)
				return Cut(Coins / 10000000) + "Cr";
			if (Size >= 100000)
				return Cut(Coins / 100000) + "L";
			if (Size >= 1000)
				return Cut(Coins / 1000) + "K";
			return Cut(Coins);
		}

		static string Cut(decimal Value)
		{
			return (decimal.Truncate(Value * 100) / 100).ToString("0.##", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Downloads a picture and puts it on the image once the download is done; an empty URL or a
		/// failed download leaves the image as it is. The owner is the script that runs the coroutine.
		/// </summary>
		public static IEnumerator SetImageFromURL(MonoBehaviour owner, string url, Image target)
		{
			if (string.IsNullOrEmpty(url))
				yield break;
			WWW www = new WWW(url);
			yield return www;
			if (string.IsNullOrEmpty(www.error))
				target.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
		}
	}
}
