/*
 * Checks that logging follows the RxLogEnable setting, and that 設定情報保存 writes only on change, with
 * the file reading back through 設定情報.取得.
 */
using System;
using System.IO;
using TorroRen;
using Xunit;

namespace TorroRen.Tests
{
	public class 設定とログテスト
	{
		private static readonly string ログファイル名 = Path.Combine(Path.GetTempPath(), "TorroRen.log");

		[Fact]
		public void ログは有効なときだけ書く()
		{
			// GUID markers keep earlier lines in the shared log file from affecting the asserts.
			var 書く印 = Guid.NewGuid().ToString("N");
			var 書かない印 = Guid.NewGuid().ToString("N");
			try
			{
				実行環境情報.動作モード = 動作モード.デモ;
				// In デモ mode 設定取得 prefers the _Demo resource, which turns logging off here.
				ログファイル.受信ログ記録("見出し", 書かない印);
			}
			finally
			{
				実行環境情報.動作モード = 動作モード.正規;
			}
			ログファイル.受信ログ記録("見出し", new { 印 = 書く印 });

			var ログ = File.ReadAllText(ログファイル名);
			Assert.Contains($"ログは有効なときだけ書く\t見出し\t{{\"印\":\"{書く印}\"}}", ログ);
			Assert.DoesNotContain(書かない印, ログ);
		}

		[Fact]
		public void 設定情報は変わったときだけ保存され次の取得で読める()
		{
			テスト環境.準備();
			var 保存先 = Path.Combine(テスト環境.年度フォルダー, "RgInfo.json");
			// Up to 65535 random ticks make the time differ from earlier runs, so the first save
			// always sees a change.
			var 送信日時 = new DateTime(2025, 4, 1, 0, 0, 0, DateTimeKind.Utc).AddTicks(Guid.NewGuid().GetHashCode() & 0xffff);

			実行環境情報.設定情報.会計データ情報.試算表送信日時UTC = 送信日時;
			実行環境情報.アプリ状態 = アプリ設定.有効無効コード.有効;
			実行環境情報.設定情報保存();
			var 読込 = 設定情報.取得(out var ファイル名);
			Assert.Equal(保存先, ファイル名);
			Assert.Equal(送信日時, 読込.会計データ情報.試算表送信日時UTC);
			Assert.Equal(アプリ設定.有効無効コード.有効, 読込.アプリ状態);

			File.Delete(保存先);
			// Nothing changed since the last save, so the deleted file is not written again.
			実行環境情報.設定情報保存();
			Assert.False(File.Exists(保存先));

			実行環境情報.設定情報.アプリ設定.次回確認日時を設定();
			実行環境情報.設定情報保存();
			Assert.Equal(実行環境情報.設定情報.次回確認日時UTC, 設定情報.取得(out _).次回確認日時UTC);
		}
	}
}
