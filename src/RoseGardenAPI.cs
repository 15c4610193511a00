/*
 * Builds page URLs on the RGServer resource and opens the manual with the program named by
 * Resources.起動ブラウザ名. If that process cannot start, the exception is logged and the method returns
 * normally.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using TorroRen.Properties;

namespace TorroRen
{
	/// <summary>
	/// RoseGardenのページ（サービス説明、マニュアル）
	/// </summary>
	public class RoseGardenAPI : ApiCommon
	{
		public static string UrlPrefix => 実行環境情報.設定取得("RGServer");

		public static string 接続先URL(string APIパス) => ApiCommon.接続先URL(ApiCommon.サーバ種別.ローズサーバー, APIパス);

		/// <summary>
		/// マニュアルのページをブラウザで開く
		/// </summary>
		public static void マニュアルの表示()
		{
			var URL = 接続先URL("/pages/manual.html");
			try
			{
				Process.Start(Resources.起動ブラウザ名, URL);
			}
			catch (InvalidOperationException e)
			{
				ログファイル.受信ログ記録($"{Resources.起動ブラウザ名} {URL}", e);
			}
			catch (Win32Exception e)
			{
				ログファイル.受信ログ記録($"{Resources.起動ブラウザ名} {URL}", e);
			}
		}
	}
}
