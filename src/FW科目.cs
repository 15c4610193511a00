/*
 * Maps a numeric internal account ID to a category: balance sheet or profit and loss, debit or
 * credit side, and positive or negative direction. It does this by scanning a table of inclusive
 * code ranges in order. Zero and codes in no range become 諸口. The other helpers derive from a
 * category its side, whether it counts in the normal direction, and which summary table it belongs
 * to.
 */
namespace TorroRen
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Net.Http;
    using System.Windows;
    using Microsoft.Win32;
    using Newtonsoft.Json;

	public enum FW科目区分 : int
	{
		未知,
		BS借方正,
		BS借方負,
		BS貸方正,
		BS貸方負,
		PL借方正,
		PL借方負,
		PL貸方正,
		PL貸方負,
		諸口,
	}

	public static class FW科目
	{
		public static FW科目区分 科目区分判別(string 内部科目ID)
		{
			return 科目区分判別(FW業種.法人, 内部科目ID);
		}
		private static FW科目区分 科目区分判別(FW業種 業種, string 内部科目ID)
		{
			// 業種 is not used here; every lookup goes through 法人分類表.
			return 科目区分判別(内部科目ID, 法人分類表);
		}
		private static FW科目区分 科目区分判別(string 内部科目ID, IEnumerable<科目コード分類> 分類表)
		{
			// Convert.ToInt32 returns 0 for a null string, so a null ID ends up as 諸口. Non-numeric
			// text throws FormatException.
			var 科目コード = Convert.ToInt32(内部科目ID);
			if (科目コード == 0)
			{
				return FW科目区分.諸口;
			}

			// The first range that matches wins. For example, 8150 matches only (8150, 8150) and
			// gives PL借方正, while 1850 falls in the gap after 1840 and drops to 諸口 below.
			foreach (var 分類 in 分類表)
			{
				if (分類.Is合致(科目コード))
				{
					return 分類.区分;
				}
			}

			return FW科目区分.諸口;
		}

		public static bool Is借方配置(FW科目区分 科目区分)
		{
			return (科目区分 == FW科目区分.BS借方正) || (科目区分 == FW科目区分.BS借方負)
				 || (科目区分 == FW科目区分.PL借方正) || (科目区分 == FW科目区分.PL借方負);
		}
		/// <summary>
		/// Only the four 正 categories return true. Every 負 category, 諸口 and 未知 return false.
		/// </summary>
		public static bool Is標準集計(FW科目区分 科目区分)
		{
			switch (科目区分)
			{
				case FW科目区分.BS借方正:
				case FW科目区分.BS貸方正:
				case FW科目区分.PL借方正:
				case FW科目区分.PL貸方正:
					return true;
				default:
					return false;
			}
		}
		public static FW集計表区分 集計表区分判別(FW科目区分 科目区分)
		{
			switch (科目区分)
			{
				case FW科目区分.BS借方正:
				case FW科目区分.BS借方負:
				case FW科目区分.BS貸方正:
				case FW科目区分.BS貸方負:
					return FW集計表区分.BS;
				case FW科目区分.PL借方正:
				case FW科目区分.PL借方負:
				case FW科目区分.PL貸方正:
				case FW科目区分.PL貸方負:
					return FW集計表区分.PL;
				default:
					return FW集計表区分.NoTable;
			}
		}

		private class 科目コード分類
		{
			public int 科目コード頭;
			public int 科目コード尾;
			public FW科目区分 区分;

			public 科目コード分類()
			{
			}
			public 科目コード分類(int 科目コード頭, int 科目コード尾, FW科目区分 区分)
			{
				this.科目コード頭 = 科目コード頭;
				this.科目コード尾 = 科目コード尾;
				this.区分 = 区分;
			}

			public bool Is合致(int 科目コード)
			{
				// Both ends are inclusive, so (8050, 8050) matches the single code 8050.
				return (科目コード頭 <= 科目コード) && (科目コード <= 科目コード尾);
			}
		}
		/// <summary>
		/// Ranges are listed in ascending order and do not overlap, so at most one entry can match
		/// any code. A new range must fit a gap to keep that true.
		/// </summary>
		private static 科目コード分類[] 法人分類表 = new 科目コード分類[]
		{
			new 科目コード分類(1100, 1840, 	 FW科目区分.BS借方正), ///////////////////////// 現金預金
			new 科目コード分類(1900, 1904, 	 FW科目区分.BS借方負), ///////////////////////// 貸倒引当金
			new 科目コード分類(2110, 2272, 	 FW科目区分.BS借方正), ///////////////////////// 建物
			new 科目コード分類(2280, 2290, 	 FW科目区分.BS借方負), ///////////////////////// 建物減価信却累計額
		new 科目コード分類(2310, 3180, 	 FW科目区分.BS借方正),
		new 科目コード分類(4110, 7999, 	 FW科目区分.BS貸方正), ///////////////////////// 負債　純資産
		new 科目コード分類(8000, 8009, 	 FW科目区分.PL貸方正), ///////////////////////// 有価証券売却益
			new 科目コード分類(8050, 8050, 	 FW科目区分.PL貸方負), ///////////////////////// 有価証券売却戻入
			new 科目コード分類(8100, 8120, 	 FW科目区分.PL借方正), ///////////////////////// 売上原価以上 
		new 科目コード分類(8150, 8150, 	 FW科目区分.PL借方正), ///////////////////////// 期首商品等棚卸＋
			new 科目コード分類(8190, 8190, 	 FW科目区分.PL借方負), ///////////////////////// 期末商品等棚卸―
			new 科目コード分類(8200, 8208, 	 FW科目区分.PL借方正), ///////////////////////// 販売費及び一般管理費 
		new 科目コード分類(8209, 8210, 	 FW科目区分.PL借方負),
		new 科目コード分類(8211, 8268, 	 FW科目区分.PL借方正),
		new 科目コード分類(8269, 8270, 	 FW科目区分.PL借方負),
		new 科目コード分類(8310, 8599, 	 FW科目区分.PL借方正),
		new 科目コード分類(8610, 8790, 	 FW科目区分.PL貸方正),
		new 科目コード分類(8810, 8990, 	 FW科目区分.PL借方正),
		new 科目コード分類(9110, 9170, 	 FW科目区分.PL貸方正),
		new 科目コード分類(9210, 9270, 	 FW科目区分.PL借方正),
		new 科目コード分類(9810, 9840, 	 FW科目区分.PL借方正),
		};
	}
}
