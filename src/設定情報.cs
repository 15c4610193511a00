/*
 * Holds the application settings as four JSON sections and reads and writes them as a UTF-8 file.
 * 取得 tries each candidate path found in the accounting data folder and returns the first one 読み取り
 * can parse. 書き込み serializes to a temporary file beside the target and then replaces the target
 * with it. The JsonIgnore properties pass through to the nested section objects.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Text;

namespace TorroRen
{
	public class 設定情報
	{
		/// <summary>
		/// These accessors read and write straight through to the nested section objects and need
		/// those sections to be non-null.
		/// </summary>
		[JsonIgnore]
		public アプリ設定.有効無効コード アプリ状態 { get => this.アプリ設定.アプリ状態; set => this.アプリ設定.アプリ状態 = value; }
		[JsonIgnore]
		public DateTime? アプリ有効化日時UTC { get => this.アプリ設定.有効化日時UTC; set => this.アプリ設定.有効化日時UTC = value; }
		[JsonIgnore]
		public DateTime? 次回確認日時UTC { get => this.アプリ設定.次回確認日時UTC; set => this.アプリ設定.次回確認日時UTC = value; }

		[JsonIgnore]
		public string FTG企業ID { get => this.フィンテックガーデン情報.企業ID; set => this.フィンテックガーデン情報.企業ID = value; }
		[JsonIgnore]
		public string FTG認証コード { get => this.フィンテックガーデン情報.企業認証コード; set => this.フィンテックガーデン情報.企業認証コード = value; }

		/// <summary>
		/// Null-safe: a missing section reads as not registered.
		/// </summary>
		[JsonIgnore]
		public bool Is企業登録済み => this.フィンテックガーデン情報?.Is登録済み ?? false;

		[JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Include, Order = 1, PropertyName = "jalvodex")]
		public フィンテックガーデン情報 フィンテックガーデン情報 { get; set; } = new フィンテックガーデン情報();
		[JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Include, Order = 2, PropertyName = "company_info")]
		public 会社情報 会社情報 { get; set; } = new 会社情報();
		[JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Include, Order = 3, PropertyName = "accounting_data_info")]
		public 会計データ情報 会計データ情報 { get; set; } = new 会計データ情報();
		[JsonProperty(Required = Required.Default, NullValueHandling = NullValueHandling.Include, Order = 4, PropertyName = "system")]
		public アプリ設定 アプリ設定 { get; set; } = new アプリ設定();

		public 設定情報()
		{
		}

		/// <summary>
		/// Shares the four section objects with src rather than copying them, so later changes
		/// through either instance are seen by both.
		/// </summary>
		public 設定情報(設定情報 src)
		{
			this.フィンテックガーデン情報 = src.フィンテックガーデン情報;
			this.会社情報 = src.会社情報;
			this.会計データ情報 = src.会計データ情報;
			this.アプリ設定 = src.アプリ設定;
		}

		public void 未登録状態にする()
		{
			this.フィンテックガーデン情報.未登録状態にする();
		}

		public static 設定情報 取得(out string ファイル名)
		{
			ファイル名 = null;
			
			foreach (var path in FW経理連携.ファイル検索(実行環境情報.会計データフォルダー, Properties.Resources.設定ファイル名))
			{
				var setting = 読み取り(path);
				if (setting != null)
				{
					ファイル名 = path;
					return setting;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns null both when the file is absent and when reading or parsing fails. Failures
		/// are logged, so 取得 simply moves on to the next candidate.
		/// </summary>
		public static 設定情報 読み取り(string 保存パス)
		{
			try
			{
				if (File.Exists(保存パス))
				{
					return JsonConvert.DeserializeObject<設定情報>(File.ReadAllText(保存パス, Encoding.UTF8));
				}
			}
			catch (Exception ex)
			{
				ログファイル.受信ログ記録(保存パス ?? "", ex);
			}
			return null;
		}

		public bool 書き込み(string 保存パス)
		{
			try
			{
				// The temporary name is unique per call and lives in the target's directory; the
				// target is only replaced after the full text has been written.
				var 一時ファイル = Path.Combine(Path.GetDirectoryName(保存パス), $"RgInfo_{Guid.NewGuid():N}.tmp");
				try
				{
					var serialized = JsonConvert.SerializeObject(this, Formatting.Indented);
					File.WriteAllText(一時ファイル, serialized, Encoding.UTF8);
					if (File.Exists(保存パス))
						File.Delete(保存パス);
					File.Move(一時ファイル, 保存パス);
					return true;
				}
				finally
				{
					// Removes the temporary file when serialization, writing or the move failed;
					// after a successful move it no longer exists.
					if (File.Exists(一時ファイル))
						File.Delete(一時ファイル);
				}
			}
			catch (Exception ex)
			{
				ログファイル.受信ログ記録(保存パス ?? "", ex);
			}
			return false;
		}

		/// <summary>
		/// 自身と同じ情報を持つクローンを生成する。
		/// </summary>
		/// <returns>自身のクローン</returns>
		public 設定情報 クローン生成()
		{
			// Unlike the copy constructor, each section is replaced by the result of its own
			// クローン生成.
			return new 設定情報()
			{
				フィンテックガーデン情報 = this.フィンテックガーデン情報.クローン生成(),
				会社情報 = this.会社情報.クローン生成(),
				会計データ情報 = this.会計データ情報.クローン生成(),
				アプリ設定 = this.アプリ設定.クローン生成()
			};
		}
	}
}
