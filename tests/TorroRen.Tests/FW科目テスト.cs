/*
 * Table of account IDs against their 区分, debit-side placement, standard aggregation and sheet. IDs
 * 0 and 1850 both fall to 諸口 with NoTable, while the nearby 8050 and 8150 land in different PL 区分.
 */
using TorroRen;
using Xunit;

namespace TorroRen.Tests
{
	public class FW科目テスト
	{
		[Theory]
		[InlineData("1110", FW科目区分.BS借方正, true, true, FW集計表区分.BS)]
		[InlineData("1900", FW科目区分.BS借方負, true, false, FW集計表区分.BS)]
		[InlineData("4110", FW科目区分.BS貸方正, false, true, FW集計表区分.BS)]
		[InlineData("8050", FW科目区分.PL貸方負, false, false, FW集計表区分.PL)]
		[InlineData("8150", FW科目区分.PL借方正, true, true, FW集計表区分.PL)]
		[InlineData("8220", FW科目区分.PL借方正, true, true, FW集計表区分.PL)]
		[InlineData("0", FW科目区分.諸口, false, false, FW集計表区分.NoTable)]
		[InlineData("1850", FW科目区分.諸口, false, false, FW集計表区分.NoTable)]
		public void 科目コードの範囲で区分が決まる(string 内部科目ID, FW科目区分 区分, bool 借方配置, bool 標準集計, FW集計表区分 集計表)
		{
			var 判別 = FW科目.科目区分判別(内部科目ID);
			Assert.Equal(区分, 判別);
			Assert.Equal(借方配置, FW科目.Is借方配置(判別));
			Assert.Equal(標準集計, FW科目.Is標準集計(判別));
			Assert.Equal(集計表, FW科目.集計表区分判別(判別));
		}
	}
}
