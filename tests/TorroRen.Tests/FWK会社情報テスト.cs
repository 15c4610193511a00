/*
 * Pins how 差分検出 classes changed fields. A different tel counts as no difference. Address or
 * business type needs confirmation, which is the dialog path in MainWindow. Name and closing date
 * do not need it, which is the silent copy.
 */
using TorroRen;
using Xunit;

namespace TorroRen.Tests
{
	public class FWK会社情報テスト
	{
		/// <summary>
		/// Each call builds a new object, so edits in one test never reach the baseline.
		/// </summary>
		private static FWK会社情報 サンプル() => new FWK会社情報
		{
			company_name = "株式会社サンプル",
			found_date = "H12/01/01",
			closing_date = "R07/03/31",
			company_type = FW業種.法人,
			address1 = "東京都千代田区",
			address2 = "丸の内1-1",
			tel = "03-1234-5678",
		};

		[Fact]
		public void 電話番号だけの違いは差異なし()
		{
			var 変更 = サンプル();
			変更.tel = "03-9999-9999";
			Assert.Equal(FWK会社情報.差分区分.差異なし, サンプル().差分検出(変更));
		}

		[Fact]
		public void 住所か業種の違いは確認が必要()
		{
			var 住所変更 = サンプル();
			住所変更.address2 = "大手町1-1";
			Assert.Equal(FWK会社情報.差分区分.確認必要差異, サンプル().差分検出(住所変更));
			var 業種変更 = サンプル();
			業種変更.company_type = FW業種.建設;
			Assert.Equal(FWK会社情報.差分区分.確認必要差異, サンプル().差分検出(業種変更));
		}

		[Fact]
		public void 会社名や日付の違いは確認不要()
		{
			var 変更 = サンプル();
			変更.company_name = "株式会社サンプル改";
			変更.closing_date = "R08/03/31";
			Assert.Equal(FWK会社情報.差分区分.確認不要差異, サンプル().差分検出(変更));
		}
	}
}
