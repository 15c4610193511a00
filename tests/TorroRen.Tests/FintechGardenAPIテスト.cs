/*
 * Runs the client flow against an in-process 模擬サーバー on its default prefix: register, save and
 * reload the settings, confirm, update, then send every year's trial balance and inspect what the
 * server kept.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MockServer;
using TorroRen;
using Xunit;

namespace TorroRen.Tests
{
	public class FintechGardenAPIテスト
	{
		/// <summary>
		/// Starts from the company read from the sample folder and adds the fields a user types
		/// into the input dialog.
		/// </summary>
		private static 会社情報 入力済み会社情報() => new 会社情報(FW経理連携.会社情報読み取り(テスト環境.年度フォルダー, null))
		{
			業種コード = "06",
			業種名 = "総合工事業",
			社員数 = 12,
			郵便番号1 = "100",
			郵便番号2 = "0005",
			町名 = "丸の内1-1",
		};

		[Fact]
		public async Task 会社を登録し確認と更新をして試算表を送る()
		{
			テスト環境.準備();
			using (var サーバー = new 模擬サーバー())
			{
				サーバー.開始();
				var 設定 = 実行環境情報.設定情報;
				// Clears credentials an earlier test may have left in the shared static 設定情報.
				// Otherwise 会社情報登録 throws ArgumentException, as the second test shows.
				設定.未登録状態にする();
				設定.会社情報 = 入力済み会社情報();
				var 登録結果 = await FintechGardenAPI.会社情報登録(設定);
				Assert.Equal(0, 登録結果.ステータス);
				設定.FTG企業ID = 登録結果.企業ID;
				設定.FTG認証コード = 登録結果.認証コード;
				実行環境情報.設定情報保存();

				var 保存内容 = 設定情報.取得(out var ファイル名);
				Assert.Equal(Path.Combine(テスト環境.年度フォルダー, "RgInfo.json"), ファイル名);
				Assert.Equal(登録結果.企業ID, 保存内容.FTG企業ID);
				var 企業 = サーバー.企業一覧[登録結果.企業ID];
				Assert.Equal("13101", (string)企業.会社["address2"]);
				// The stored body shows 市区町村コード sent as address2, and the two postal code halves
				// joined as zip_code.
				Assert.Equal("1000005", (string)企業.会社["zip_code"]);

				Assert.Equal(0, (await FintechGardenAPI.会社情報登録確認(保存内容)).ステータス);

				保存内容.会社情報.会社名 = "株式会社サンプル改";
				Assert.Equal(0, (await FintechGardenAPI.会社情報更新(保存内容)).ステータス);
				Assert.Equal("株式会社サンプル改", (string)企業.会社["company_name"]);

				foreach (var 年度 in FW経理連携.情報読み取り(実行環境情報.会計データフォルダー, 実行環境情報.最新会社情報, 保存内容))
				{
					Assert.Equal(0, (await FintechGardenAPI.試算表登録(保存内容, 年度.残高試算表)).ステータス);
				}
				// 模擬サーバー keeps only the last trial balance per closing-date-and-term key, so 13
				// counts distinct keys, not requests.
				Assert.Equal(13, 企業.試算表.Count);
				var 現金預金 = 企業.試算表["2025-03-31 annual"]["balances"].Single(科目 => (string)科目["code"] == "1100");
				// The figures agree: carryover 520000 + debit 50000 − credit 30000 = balance
				// 540000.
				Assert.Equal(new[] { 520000, 50000, 30000, 540000 }, new[] { "carryover", "debit", "credit", "balance" }.Select(項目 => (int)現金預金[項目]));
				Assert.Equal(300000, (int)企業.試算表["2024-11-30 monthly"]["balances"].Single(科目 => (string)科目["code"] == "1300")["debit"]);
			}
		}

		[Fact]
		public async Task 認証コードが違えばinvalid_company_idと返る()
		{
			テスト環境.準備();
			using (var サーバー = new 模擬サーバー())
			{
				サーバー.開始();
				var 設定 = new 設定情報 { 会社情報 = 入力済み会社情報() };
				var 登録結果 = await FintechGardenAPI.会社情報登録(設定);
				設定.FTG企業ID = 登録結果.企業ID;
				設定.FTG認証コード = "wrong-auth-code";

				var 確認結果 = await FintechGardenAPI.会社情報登録確認(設定);
				Assert.Equal(FintechGardenAPI.Error_invalid_company_id, 確認結果.エラー.Single().コード);
				await Assert.ThrowsAsync<ArgumentException>(() => FintechGardenAPI.会社情報登録(new 設定情報 { FTG企業ID = "ID", FTG認証コード = "コード" }));
			}
		}
	}
}
