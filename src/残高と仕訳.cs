/*
 * Gathers one year's opening balances and journal entries. The static parsers turn rows that are
 * already split into fields into 残高 or 仕訳, and give null for rows that do not parse.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace TorroRen
{
	/// <summary>
	/// FW経理の連携Exeから受け取った、会計年度の期首残高と仕訳
	/// </summary>
	public class 残高と仕訳
	{
		public DateTime 期首日付 { get; }
		public DateTime 期末日付 { get; }
		public List<仕訳> 仕訳リスト { get; } = new List<仕訳>();
		public Dictionary<string, 残高> 残高辞書 { get; } = new Dictionary<string, 残高>();

		public 残高と仕訳(DateTime 期首日付, DateTime 期末日付)
		{
			this.期首日付 = 期首日付;
			this.期末日付 = 期末日付;
		}

		public void 残高追加(残高 残高)
		{
			// A second balance for the same 内部科目ID replaces the first. IDs are compared as
			// strings, so "0100" and "100" are different keys.
			this.残高辞書[残高.内部科目ID] = 残高;
		}

		public void 仕訳追加(仕訳 仕訳)
		{
			this.仕訳リスト.Add(仕訳);
		}

		/// <summary>
		/// 残高行「,内部科目ID,科目名,期首残高,,,」を読む。読めなければnull
		/// </summary>
		public static 残高 残高解析(string[] 項目列)
		{
			// Needs at least 4 fields. The ID must be plain digits: NumberStyles.None rejects "-5"
			// and " 12". The amount accepts a sign, spaces, a decimal point and thousands
			// separators, for example "-1,200.5".
			if (!Is科目ID(項目列[1]) || !Is金額(項目列[3], out var 期首残高))
			{
				return null;
			}
			return new 残高(項目列[1]) { 期首残高 = 期首残高 };
		}

		/// <summary>
		/// 仕訳行「取引日付(yymmdd),伝票番号,借方科目ID,借方科目名,貸方科目ID,貸方科目名,金額」を読む。読めなければnull
		/// </summary>
		public static 仕訳 仕訳解析(string[] 項目列)
		{
			if (!Is科目ID(項目列[2]) || !Is科目ID(項目列[4]) || !Is金額(項目列[6], out var 金額))
			{
				return null;
			}
			// An impossible date such as month 13 throws ArgumentOutOfRangeException, a bad shape
			// throws FormatException, and both give null.
			try
			{
				return new 仕訳
				{
					取引日付 = 項目列[0].仕訳日付をJSTへ(),
					借方科目ID = 項目列[2],
					貸方科目ID = 項目列[4],
					金額 = 金額,
				};
			}
			catch (FormatException)
			{
			}
			catch (ArgumentOutOfRangeException)
			{
			}
			return null;
		}

		private static bool Is科目ID(string 項目) => int.TryParse(項目, NumberStyles.None, CultureInfo.InvariantCulture, out _);

		private static bool Is金額(string 項目, out decimal 金額) => decimal.TryParse(項目, NumberStyles.Number, CultureInfo.InvariantCulture, out 金額);

		public class 仕訳
		{
			public DateTime 取引日付 { get; set; }
			public string 借方科目ID { get; set; }
			public string 貸方科目ID { get; set; }
			public decimal 金額 { get; set; }
		}

		public class 残高
		{
			public 残高(string 内部科目ID)
			{
				this.内部科目ID = 内部科目ID;
			}

			public string 内部科目ID { get; }
			public decimal 期首残高 { get; set; }
			/// <summary>
			/// Recomputed from 内部科目ID on every read.
			/// </summary>
			public bool 標準集計 => FW科目.Is標準集計(FW科目.科目区分判別(this.内部科目ID));
			public bool Is借方配置 => FW科目.Is借方配置(FW科目.科目区分判別(this.内部科目ID));
			public FW集計表区分 集計表区分 => FW科目.集計表区分判別(FW科目.科目区分判別(this.内部科目ID));
		}
	}
}
