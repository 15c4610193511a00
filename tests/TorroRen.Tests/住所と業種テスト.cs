/*
 * Covers address and industry lookups: splitting a leading prefecture name off an address, finding
 * the municipality code with or without that prefix, null for unknown or blank input, and the
 * two-level industry classification.
 */
using System.Collections.Generic;
using TorroRen;
using Xunit;

namespace TorroRen.Tests
{
	public class 住所と業種テスト
	{
		[Fact]
		public void 都道府県名を除いた残りは前後の空白も除く()
		{
			var 都道府県 = JIS都道府県.都道府県名検索("愛知県 名古屋市昭和区○○", out var 残り);
			Assert.Equal("23", 都道府県.都道府県コード);
			Assert.Equal("名古屋市昭和区○○", 残り);

			// Without a prefecture name the result is null and the remainder is the whole input.
			Assert.Null(JIS都道府県.都道府県名検索("千代田区丸の内", out 残り));
			Assert.Equal("千代田区丸の内", 残り);
		}

		[Theory]
		[InlineData("東京都 千代田区", "丸の内1-1", "13101")]
		[InlineData("千代田区", "丸の内1-1", "13101")]
		public void 住所変換は都道府県の後の市区町村を探す(string 住所1, string 住所2, string 市区町村コード)
		{
			Assert.Equal(市区町村コード, FW経理連携.住所変換(住所1, 住所2).市区町村コード);
		}

		[Fact]
		public void 住所が無いか市区町村が見つからなければnull()
		{
			Assert.Null(FW経理連携.住所変換(null, " "));
			Assert.Null(FW経理連携.住所変換("東京都", "どこか"));
			Assert.Null(JIS都道府県.市区町村コード検索("13999"));
			Assert.Null(JIS都道府県.都道府県コード検索("1"));
		}

		[Fact]
		public void 業種は大分類と中分類のコードで引ける()
		{
			Assert.Equal("建設業", 日本標準産業分類.大分類検索("D").大分類名);
			var 中分類 = 日本標準産業分類.中分類検索("06");
			Assert.Equal("D", 中分類.大分類コード);
			// Both lookups return the same instance, while a middle class under the wrong major
			// code gives null.
			Assert.Same(中分類, 日本標準産業分類.中分類検索("D", "06"));
			Assert.Null(日本標準産業分類.中分類検索("A", "06"));
			Assert.Equal(99, 日本標準産業分類.中分類一覧().Count);
			// Unlike the search methods, 中分類一覧 throws for an unknown major code.
			Assert.Throws<KeyNotFoundException>(() => 日本標準産業分類.中分類一覧("Z"));
		}
	}
}
