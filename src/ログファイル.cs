/*
 * Appends one tab-separated line per call to TorroRen.log in the temp folder. Each line holds the
 * local time to milliseconds, the caller supplied by CallerMemberName, the heading and the content
 * as JSON.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace TorroRen
{
	/// <summary>
	/// 受信ログ（一時フォルダーの TorroRen.log）
	/// </summary>
	public static class ログファイル
	{
		/// <summary>
		/// Reference loops are skipped, so an object that refers back to itself still yields a
		/// line.
		/// </summary>
		private static readonly JsonSerializerSettings 直列化設定 = new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore };

		/// <summary>
		/// 設定 RxLogEnable が true のときだけ1行追記する。例外は投げない
		/// </summary>
		public static void 受信ログ記録(string 見出し = "", object 内容 = null, [CallerMemberName] string 呼出元 = "")
		{
			try
			{
				// Exact, case-sensitive comparison, so any other value turns logging off.
				if (実行環境情報.設定取得("RxLogEnable") != "true")
				{
					return;
				}
				var 行 = $"{DateTime.Now:yyyy/MM/dd HH:mm:ss.fff}\t{呼出元}\t{見出し}\t{JsonConvert.SerializeObject(内容, 直列化設定)}{Environment.NewLine}";
				File.AppendAllText(Path.Combine(Path.GetTempPath(), "TorroRen.log"), 行, Encoding.UTF8);
			}
			catch (Exception)
			{
			}
		}
	}
}
