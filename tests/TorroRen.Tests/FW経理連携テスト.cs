/*
 * Exercises FW経理連携 on the copied sample year: reading company data, the null and empty results
 * when nothing can be read, and how year folders are found and ordered.
 */
using System;
using System.IO;
using System.Linq;
using TorroRen;
using Xunit;

namespace TorroRen.Tests
{
	public class FW経理連携テスト
	{
		[Fact]
		public void 年度フォルダーの会社情報を連携Exeから読む()
		{
			テスト環境.準備();
			var 会社情報 = FW経理連携.会社情報読み取り(テスト環境.年度フォルダー, null);

			Assert.Equal("株式会社サンプル", 会社情報.会社名);
			Assert.Equal(new DateTime(2000, 1, 1), 会社情報.創業日);
			Assert.Equal(new DateTime(2025, 3, 31), 会社情報.決算日);
			Assert.Equal("千代田区", 会社情報.都道府県と市区町村.市区町村名);
			// The prefecture code is derived from 市区町村コード through 都道府県と市区町村.
			Assert.Equal("13", 会社情報.都道府県コード);
			Assert.Equal(FW業種.法人, 会社情報.FW業種);
			Assert.Equal("03-1234-5678", 会社情報.FWK会社情報.tel);
		}

		[Fact]
		public void 連携Exeが読めなければnull()
		{
			テスト環境.準備();
			var 空の年度 = Path.Combine(テスト環境.会計データフォルダー, "空", "NEN05");
			Directory.CreateDirectory(空の年度);
			Assert.Null(FW経理連携.会社情報読み取り(空の年度, null));

			var パスワード = 実行環境情報.ワンタイムパスワード;
			try
			{
				// A blank password gives an empty 仕訳リスト rather than an exception. The finally
				// restores the value because it is static and shared by every test.
				実行環境情報.ワンタイムパスワード = "";
				Assert.Empty(FW経理連携.仕訳読み取り(テスト環境.年度フォルダー, new DateTime(2024, 4, 1), new DateTime(2025, 3, 31)).仕訳リスト);
			}
			finally
			{
				実行環境情報.ワンタイムパスワード = パスワード;
			}
		}

		[Fact]
		public void 最新年度フォルダーはNEN数字2桁の名前の最後()
		{
			var 会計データ = Path.Combine(Path.GetTempPath(), "TorroRenTest_" + Guid.NewGuid().ToString("N"));
			Assert.Empty(Directory.CreateDirectory(会計データ).GetDirectories());
			Assert.Null(FW経理連携.最新年度フォルダー取得(会計データ));
			// Only NEN plus exactly two digits counts, so NEN1, NEN08X and ZNEN09 are ignored, and
			// NEN07 is the latest.
			foreach (var 名前 in new[] { "NEN05", "NEN07", "NEN1", "NEN08X", "ZNEN09" })
			{
				Directory.CreateDirectory(Path.Combine(会計データ, 名前));
			}
			Assert.Equal(Path.Combine(会計データ, "NEN07"), FW経理連携.最新年度フォルダー取得(会計データ));
			Assert.Equal(new[] { "NEN05", "NEN07" }, FW経理連携.会計年度フォルダーリスト(会計データ, System.Data.SqlClient.SortOrder.Ascending).Select(Path.GetFileName));
		}
	}
}
