/*
 * Pins the date conversions: era-prefixed dates to JST, with FormatException for other shapes; the
 * 9-hour shift to UTC and back; and six-digit journal dates whose era depends on the current 令和年.
 */
using System;
using TorroRen;
using Xunit;

namespace TorroRen.Tests
{
	public class FW日付テスト
	{
		[Theory]
		[InlineData("H12/01/01", 2000, 1, 1)]
		[InlineData("平成12/01/01", 2000, 1, 1)]
		[InlineData("R07/03/31", 2025, 3, 31)]
		[InlineData("S64/01/07", 1989, 1, 7)]
		public void 元号付き日付は元号ごとに西暦になる(string FW日付, int 年, int 月, int 日)
		{
			Assert.Equal(new DateTime(年, 月, 日), FW日付.元号付き日付をJSTへ());
		}

		[Fact]
		public void UTCへは日本時間の9時間前()
		{
			var UTC = "R07/03/31".元号付き日付をUTCへ();
			Assert.Equal(new DateTime(2025, 3, 30, 15, 0, 0), UTC);
			Assert.Equal(DateTimeKind.Utc, UTC.Kind);
			Assert.Equal(new DateTime(2025, 3, 31), UTC.日本標準時に変換());
		}

		[Fact]
		public void 仕訳日付の年は今の令和年以下なら令和それより後は平成()
		{
			var 令和年 = FW日付.現在の令和年;
			// For example, with 令和年 7, yy 07 gives year 2018+7 and yy 08 gives 1988+8.
			Assert.Equal(new DateTime(2018 + 令和年, 4, 15), $"{令和年:D2}0415".仕訳日付をJSTへ());
			Assert.Equal(new DateTime(1988 + 令和年 + 1, 4, 15), $"{令和年 + 1:D2}0415".仕訳日付をJSTへ());
		}

		[Theory]
		[InlineData("X12/01/01")]
		[InlineData("2025/03/31")]
		[InlineData("R7/3/31")]
		public void 元号付き日付の書式違いはFormatException(string FW日付)
		{
			Assert.Throws<FormatException>(() => FW日付.元号付き日付をJSTへ());
		}

		[Fact]
		public void 仕訳日付の書式違いと存在しない日付は例外()
		{
			Assert.Throws<FormatException>(() => "06041".仕訳日付をJSTへ());
			Assert.Throws<FormatException>(() => "06/04/15".仕訳日付をJSTへ());
			// Month 13 has a valid shape but is no date, hence ArgumentOutOfRangeException.
			Assert.Throws<ArgumentOutOfRangeException>(() => "061315".仕訳日付をJSTへ());
		}
	}
}
