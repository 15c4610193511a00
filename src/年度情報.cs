/*
 * One fiscal year from its folder. Journal entries between the start and end dates become 残高試算表
 * only when company data was read; otherwise that stays null.
 */
using System;

namespace TorroRen
{
	/// <summary>
	/// 会計年度フォルダーごとの会社情報と残高試算表
	/// </summary>
	public class 年度情報
	{
		public string 年度フォルダー { get; }
		public 会社情報 会社情報 { get; }
		public DateTime 期首日付 { get; }
		public DateTime 期末日付 { get; }
		public 残高試算表 残高試算表 { get; }

		public 年度情報(string 会計年度フォルダー, 会社情報 最新会社情報, 設定情報 最新設定情報)
		{
			this.年度フォルダー = 会計年度フォルダー;
			this.会社情報 = FW経理連携.会社情報読み取り(会計年度フォルダー, 最新設定情報?.会社情報 ?? 最新会社情報);
			if (this.会社情報 != null)
			{
				this.期末日付 = this.会社情報.決算日;
				// For example, a year-end of 29 February gives 28 February one year back, then 1
				// March as the start.
				this.期首日付 = this.期末日付.AddYears(-1).AddDays(1);
				this.残高試算表 = new 残高試算表(this.期末日付, FW経理連携.仕訳読み取り(会計年度フォルダー, this.期首日付, this.期末日付));
			}
		}
	}
}
