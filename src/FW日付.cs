/*
 * Converts between Japanese era years and Western years, and parses yymmdd and era-prefixed
 * yy/mm/dd text into dates. The UTC variants pass the parsed date to 協定世界時に変換.
 */
using System;
using System.Text.RegularExpressions;

namespace TorroRen
{
	/// <summary>
	/// <para>
	/// 元号情報を取得する.
	/// 本来はDateDiffとかできるし、和暦から求められるのかもしれないが、
	/// 一瞬不要にしか見えないのでここでは実体化をはかる
	/// </para>
	/// </summary>
	public static class FW日付
	{
		/// <summary>
		/// Each offset is the Western year just before the era's first year, so era year plus
		/// offset gives the Western year, e.g. Heisei 1 + 1988 = 1989.
		/// </summary>
		public const int 西暦オフセット_明治 = 1867;
		public const int 西暦オフセット_大正 = 1911;
		public const int 西暦オフセット_昭和 = 1925;
		public const int 西暦オフセット_平成 = 1988;
		public const int 西暦オフセット_令和 = 2018;


		public static Int32 現在の令和年
		{
			get
			{
				// Nine hours are added to UTC, so the current year is Japan's year whatever the
				// machine's time zone.
				var jstNow = DateTime.UtcNow.AddHours( 9 );
				return jstNow.Year - FW日付.西暦オフセット_令和;
			}
		}




		/// <summary>
		/// A two-digit year names no era, so a year above the current Reiwa year is read as Heisei.
		/// With a current Reiwa year of 7, year 30 gives 30 + 1988 = 2018 and year 5 gives 5 + 2018
		/// = 2023.
		/// </summary>
		public static bool Is平成年( this Int32 和暦年 )
			=> 和暦年 > 現在の令和年;

		public static Int32 和暦年を西暦年へ( this Int32 和暦年 )
			=> 和暦年 + ( 和暦年.Is平成年() ? FW日付.西暦オフセット_平成 : FW日付.西暦オフセット_令和 );

		public static ( Int32 和暦年, String 元号 ) 西暦年を和暦年へ(  this Int32 西暦年 )
		{
			// A boundary year stays in the earlier era: 2018 gives Heisei 30, 2019 gives Reiwa 1.
			if( 西暦年 <= FW日付.西暦オフセット_大正 )
				return ( 西暦年 - FW日付.西暦オフセット_明治, "明治" );
			else if( 西暦年 <= FW日付.西暦オフセット_昭和 )
				return ( 西暦年 - FW日付.西暦オフセット_大正, "大正" );
			else if( 西暦年 <= FW日付.西暦オフセット_平成 )
				return ( 西暦年 - FW日付.西暦オフセット_昭和, "昭和" );
			else if( 西暦年 <= FW日付.西暦オフセット_令和 )
				return ( 西暦年 - FW日付.西暦オフセット_平成, "平成" );
			else
				return ( 西暦年 - FW日付.西暦オフセット_令和, "令和" );
		}



		public static DateTime 仕訳日付をJSTへ( this String fwDate )
		{
			// The pattern checks only for six digits, so an impossible month or day makes the
			// DateTime constructor throw.
			var m = Regex.Match( fwDate, @"^(\d{2})(\d{2})(\d{2})$" );
			if( m.Success == false ) throw new FormatException( "書式が「yymmdd」ではありません" );

			int 年 = Convert.ToInt32( m.Groups[1].Value ).和暦年を西暦年へ();
			int 月 = Convert.ToInt32( m.Groups[2].Value );
			int 日 = Convert.ToInt32( m.Groups[3].Value );

			return DateTime.SpecifyKind( new DateTime( 年, 月, 日 ), DateTimeKind.Unspecified ).Date;
		}
		public static DateTime 仕訳日付をUTCへ( this String fwDate ) => fwDate.仕訳日付をJSTへ().協定世界時に変換();

		public static DateTime 元号付き日付をJSTへ( this String fwDate )
		{
			// The prefix is one or two non-digits: a letter in either case, one kanji or the full
			// era name. For example, H30/03/31 gives 2018-03-31.
			var m = Regex.Match( fwDate, @"^([^\d]{1,2})(\d{2})/(\d{2})/(\d{2})$" );
			if( m.Success == false ) throw new FormatException( "書式が「ZZyy/mm/dd」ではありません" );

			int 和暦年 = Convert.ToInt32( m.Groups[2].Value );
			int 年;
			switch( m.Groups[1].Value )
			{
				case "M":
				case "m":
				case "明":
				case "明治":
					年 = 和暦年 + FW日付.西暦オフセット_明治;
					break;
				case "T":
				case "t":
				case "大":
				case "大正":
					年 = 和暦年 + FW日付.西暦オフセット_大正;
					break;
				case "S":
				case "s":
				case "昭":
				case "昭和":
					年 = 和暦年 + FW日付.西暦オフセット_昭和;
					break;
				case "H":
				case "h":
				case "平":
				case "平成":
					年 = 和暦年 + FW日付.西暦オフセット_平成;
					break;
				case "R":
				case "r":
				case "令":
				case "令和":
					年 = 和暦年 + FW日付.西暦オフセット_令和;
					break;
				default:
					throw new FormatException( "元号が不明です" );
			}
			int 月 = Convert.ToInt32( m.Groups[3].Value );
			int 日 = Convert.ToInt32( m.Groups[4].Value );

			return DateTime.SpecifyKind( new DateTime( 年, 月, 日 ), DateTimeKind.Unspecified ).Date;
		}
		public static DateTime 元号付き日付をUTCへ( this String fwDate ) => fwDate.元号付き日付をJSTへ().協定世界時に変換();

	}
}
