/*
 * Static setup shared by all tests. It creates a unique temp data folder holding a copy of the
 * sample NEN06 files and registers it in 実行環境情報.
 */
using System;
using System.IO;
using TorroRen;
using Xunit;

// 実行環境情報は静的なので、テストを並行に走らせない
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TorroRen.Tests
{
	/// <summary>
	/// サンプルの年度フォルダーを一時フォルダーに写し、起動時と同じように実行環境情報に設定する
	/// </summary>
	internal static class テスト環境
	{
		public static readonly string 会計データフォルダー = Path.Combine(Path.GetTempPath(), "TorroRenTest_" + Guid.NewGuid().ToString("N"));
		public static readonly string 年度フォルダー = Path.Combine(会計データフォルダー, "NEN06");

		static テスト環境()
		{
			Directory.CreateDirectory(年度フォルダー);
			foreach (var ファイル in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "サンプル", "NEN06")))
			{
				File.Copy(ファイル, Path.Combine(年度フォルダー, Path.GetFileName(ファイル)));
			}
			実行環境情報.会計データフォルダー = 会計データフォルダー;
			実行環境情報.最新年度フォルダー = FW経理連携.最新年度フォルダー取得(会計データフォルダー);
			実行環境情報.ワンタイムパスワード = "test";
		}

		/// <summary>
		/// The empty body is enough: calling it runs the static constructor first, so each test has
		/// the folder ready before touching 実行環境情報.
		/// </summary>
		public static void 準備()
		{
		}
	}
}
