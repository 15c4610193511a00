/*
 * Process-wide static state: launch values set by the caller, the company read from the latest
 * year, and a lazily loaded 設定情報 paired with a copy of what was last written. Code edits 設定情報
 * freely, then calls 設定情報保存, which writes only when the JSON of the two differs.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using TorroRen.Properties;

namespace TorroRen
{
	/// <summary>
	/// 起動パラメーター、読み取った会社情報、保存される設定情報など、実行中に共有する情報
	/// </summary>
	public static class 実行環境情報
	{
		private static 設定情報 現在の設定情報;
		private static 設定情報 保存済み設定情報;
		private static string 設定ファイルパス;

		public static 動作モード 動作モード { get; set; } = 動作モード.正規;
		public static string 起動パス { get; set; }
		public static string 対象年度フォルダー { get; set; }
		public static string ワンタイムパスワード { get; set; }
		public static string 会計データフォルダー { get; set; }
		public static string 最新年度フォルダー { get; set; }
		public static 会社情報 最新会社情報 { get; set; }

		/// <summary>
		/// リソースの設定値。デモでは「キー_Demo」があればそちらを返す
		/// </summary>
		public static string 設定取得(string キー)
		{
			// GetString gives null for a missing key, so the result is null when neither key
			// exists.
			if (動作モード == 動作モード.デモ)
			{
				var デモ設定 = Resources.ResourceManager.GetString(キー + "_Demo");
				if (デモ設定 != null)
				{
					return デモ設定;
				}
			}
			return Resources.ResourceManager.GetString(キー);
		}

		/// <summary>
		/// フォルダー直下のフォルダーのフルパスを名前の順で列挙する
		/// </summary>
		public static IEnumerable<string> フォルダー検索(string フォルダー, SortOrder 並び順)
		{
			var フォルダー一覧 = Directory.GetDirectories(フォルダー);
			// Ordinal comparison of names only. For example, "NEN10" sorts before "NEN9", because
			// '1' is lower than '9'.
			return (並び順 == SortOrder.Descending)
				? フォルダー一覧.OrderByDescending(Path.GetFileName, StringComparer.Ordinal)
				: フォルダー一覧.OrderBy(Path.GetFileName, StringComparer.Ordinal);
		}

		/// <summary>
		/// FW経理の連携Exeは、このアプリと同じフォルダーに置かれる
		/// </summary>
		public static string FW連携Exeパス => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Resources.FW連携Exeファイル名);

		/// <summary>
		/// 最初に使うときに年度フォルダーの設定ファイルを読む。無ければ新しい設定情報
		/// </summary>
		public static 設定情報 設定情報
		{
			get
			{
				if (現在の設定情報 == null)
				{
					現在の設定情報 = 設定情報.取得(out 設定ファイルパス) ?? new 設定情報();
					保存済み設定情報 = 現在の設定情報.クローン生成();
				}
				return 現在の設定情報;
			}
		}

		/// <summary>
		/// 前回の保存から設定情報が変わっていれば書き込む
		/// </summary>
		public static void 設定情報保存()
		{
			if (JsonConvert.SerializeObject(設定情報) != JsonConvert.SerializeObject(保存済み設定情報))
			{
				// With no path from 取得, the file goes to 最新年度フォルダー. If 書き込み returns false, the
				// copy is kept and the next call tries again. A file deleted while running is not
				// rewritten until something changes.
				if (設定情報.書き込み(設定ファイルパス ?? Path.Combine(最新年度フォルダー, Resources.設定ファイル名)))
				{
					保存済み設定情報 = 設定情報.クローン生成();
				}
			}
		}

		public static アプリ設定.有効無効コード アプリ状態
		{
			get => 設定情報.アプリ状態;
			set => 設定情報.アプリ状態 = value;
		}

		public static DateTime? アプリ有効化日時UTC
		{
			get => 設定情報.アプリ有効化日時UTC;
			set => 設定情報.アプリ有効化日時UTC = value;
		}
	}
}
