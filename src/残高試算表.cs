/*
 * Builds a trial balance for one fiscal period from opening balances and a journal. 集計 seeds the
 * annual table with one row per opening balance and splits the period into month slices, walking
 * back from the end date. It posts each entry's debit and credit into the month that holds its
 * date. The months are then processed in ascending order, so each month's closing balance becomes
 * the next month's opening balance, and their totals are added into the annual table before the
 * annual closing balances are computed. 科目行.期末残高集計 holds the sign rule used at both levels.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace TorroRen
{
	public class 残高試算表
	{
		/// <summary>
		/// 会計年度の開始日
		/// </summary>
		public DateTime 期首日付 { get; set; }
		/// <summary>
		/// 会計年度の終了日
		/// </summary>
		public DateTime 期末日付 { get; set; }
		/// <summary>
		/// 年次集計。仕訳帳を集計して得られた、決算日時点の科目毎の残高情報
		/// </summary>
		public 年次残高試算表 年次試算表 { get; set; }
		/// <summary>
		/// 仕訳リストを期首日付から期末日付の月毎に分割し、分割した仕訳リストを集計して得られる、月次試算表のリスト
		/// </summary>
		public IEnumerable<月次残高試算表> 月次試算表リスト => this.月次試算表;
		/// <summary>
		/// 月初日の昇順でソートした月次試算表のリスト
		/// </summary>
		public List<月次残高試算表> 年月順試算表リスト
		{
			// Returns a sorted copy and leaves 月次試算表 in its build order, which runs from the last
			// month back to the first.
			get
			{
				var リスト = this.月次試算表リスト.ToList();
				リスト.Sort((p1, p2) => p1.集計月 - p2.集計月);
				return リスト;
			}
		}
		/// <summary>
		/// 仕訳リストを月次期間集計して得られる、集計年月と月次集計表のセットの集合
		/// </summary>
		public 月次試算表一覧 月次試算表 { get; set; } = new 月次試算表一覧();

		public 残高試算表() { }
		public 残高試算表(DateTime 決算日, 残高と仕訳 仕訳)
		{
			this.集計(決算日, 仕訳);
		}

		/// <summary>
		/// Sorts the caller's 仕訳リスト in place by date part only, ignoring time of day; the posted
		/// sums do not depend on this order.
		/// </summary>
		public void 集計(DateTime 決算日, 残高と仕訳 仕訳)
		{
			// 取引日付の昇順でソート
			仕訳.仕訳リスト.Sort((p1, p2) => (p1.取引日付.Date - p2.取引日付.Date).Days);

			this.期首日付 = 仕訳.期首日付;
			this.期末日付 = 仕訳.期末日付;
			this.年次試算表 = new 年次残高試算表(決算日);

			var 科目期首残高辞書 = new Dictionary<string, decimal>();

			foreach (var 科目情報 in 仕訳.残高辞書.Values)
			{
				this.年次試算表.集計表.Add(科目情報.内部科目ID, new 科目行(科目情報));
				科目期首残高辞書.Add(科目情報.内部科目ID, 科目情報.期首残高);
			}

			// 期末日付から期首日付に向かって月次試算表を生成
			var 終了日 = this.期末日付;
			while (終了日 >= this.期首日付)
			{
				// Steps one month back from the day after 終了日. When 終了日 is a month's last day, 開始日
				// becomes that month's first day; 終了日 then moves to the day before 開始日, so slices
				// neither overlap nor leave gaps.
				var 開始日 = 終了日.AddDays(1).AddMonths(-1);
				if (開始日 < this.期首日付)
				{
					// 期首日付を月の途中で跨ぐ場合は、期首日付以前に遡らない
					開始日 = this.期首日付;
				}
				// Must run after the seeding loop above: the month constructor copies the annual
				// rows, so every account with an opening balance appears in every month even
				// without entries.
				月次試算表.Add(new 月次残高試算表(開始日, 終了日, this.年次試算表));
				終了日 = 開始日.AddDays(-1);
			}

			// 各仕訳について累大計算をしていく
			foreach (var 仕訳行 in 仕訳.仕訳リスト)
			{
				// Entries dated outside every slice get null and are skipped, so they reach
				// neither the monthly nor the annual totals.
				var 対象月次試算表 = 月次試算表.日付検索(仕訳行.取引日付);
				if (対象月次試算表 != null)
				{
					借方集計(対象月次試算表.集計表, 仕訳行, 仕訳.残高辞書);
					貸方集計(対象月次試算表.集計表, 仕訳行, 仕訳.残高辞書);
				}
			}

			// 月次集計結果について、未集計の期首残高の設定と、期末残高の集計を行う
			foreach (var 月次試算表 in this.年月順試算表リスト)
			{
				// Ascending order is required. 科目期首残高辞書 is overwritten with each month's closing
				// balance and read back as the next month's opening balance.
				月次試算表.期首残高の設定と期末残高の処理(科目期首残高辞書, this.年次試算表.集計表);
			}

			// Combines the annual rows' own opening balances with the totals accumulated from all
			// months.
			this.年次試算表.期末残高集計();
		}
		/// <summary>
		/// Adds the amount to the debit account's row. An account missing from the month table gets
		/// a new row built from its 残高辞書 entry, and that entry is created first if it is absent.
		/// </summary>
		public static void 借方集計(Dictionary<string, 科目行> 集計表, 残高と仕訳.仕訳 仕訳行, Dictionary<string, 残高と仕訳.残高> 期首残高)
		{
			var 科目ID = 仕訳行.借方科目ID;

			if (集計表.TryGetValue(科目ID, out var 科目行))
			{
				科目行.借方合計 += 仕訳行.金額;
			}
			else
			{
				// 初出科目
				if (期首残高.TryGetValue(科目ID, out var 期首残高行) == false)
				{
					// 集計対象外科目
					期首残高行 = new 残高と仕訳.残高(科目ID);
					// The new entry stays in the caller's 残高辞書 for later entries and later calls,
					// but the annual table does not gain a row for it.
					期首残高.Add(科目ID, 期首残高行);
				}
				// 集計表に要素が登録されていない科目については必要に応じて未集計の前年繰越残高の集計を行いながら、残高試算表を追加する
				集計表.Add(科目ID, new 科目行(期首残高行) { 借方合計 = 仕訳行.金額, 貸方合計 = 0, 期末残高 = 0 });
			}
		}
		/// <summary>
		/// Mirror of 借方集計 for the credit account, adding the amount to 貸方合計.
		/// </summary>
		public static void 貸方集計(Dictionary<string, 科目行> 集計表, 残高と仕訳.仕訳 仕訳行, Dictionary<string, 残高と仕訳.残高> 期首残高)
		{
			var 科目ID = 仕訳行.貸方科目ID;

			if (集計表.TryGetValue(科目ID, out var 科目行))
			{
				科目行.貸方合計 += 仕訳行.金額;
			}
			else
			{
				// 初出科目
				if (期首残高.TryGetValue(科目ID, out var 期首残高行) == false)
				{
					// 集計対象外科目
					期首残高行 = new 残高と仕訳.残高(科目ID);
					期首残高.Add(科目ID, 期首残高行);
				}
				// 集計表に要素が登録されていない科目については必要に応じて未集計の前年繰越残高の集計を行いながら、残高試算表を追加する
				集計表.Add(科目ID, new 科目行(期首残高行) { 借方合計 = 0, 貸方合計 = 仕訳行.金額, 期末残高 = 0 });
			}
		}

		public class 科目情報
		{
			/// <summary>
			/// 科目ID
			/// </summary>
			public string 科目ID { get; set; }
			/// <summary>
			/// 前年繰越残高。
			/// 年次残高試算表で科目を初めて集計する時点で未集計の場合は、直前の決算時点の残高を読み込み、繰越残高として初期化する
			/// </summary>
			public decimal 期首残高 { get; set; }
			/// <summary>
			/// 標準集計のフラグ。F/W処理と内部処理をできるだけ分離したいので、コピーしておく。必要ない可能性もあり
			/// </summary>
			public bool 標準集計 { get; set; } = true;
			/// <summary>
			/// 科目の借方配置フラグ。F/W処理と内部処理をできるだけ分離したいので、コピーしておく
			/// </summary>
			public bool 借方集計 { get; set; } = true;
			/// <summary>
			/// 勘定科目が、勘定科目表の区分に対してBSかPLかの種別を表す
			/// </summary>
			public FW集計表区分 集計表区分 { get; set; }

			public 科目情報() { }
			public 科目情報(残高と仕訳.残高 残高)
			{
				this.科目ID = 残高.内部科目ID;
				this.期首残高 = 残高.期首残高;
				this.標準集計 = 残高.標準集計;
				this.借方集計 = 残高.Is借方配置;
				this.集計表区分 = 残高.集計表区分;
			}
			public 科目情報(残高試算表.科目情報 科目情報)
			{
				this.科目ID = 科目情報.科目ID;
				this.期首残高 = 科目情報.期首残高;
				this.標準集計 = 科目情報.標準集計;
				this.借方集計 = 科目情報.借方集計;
				this.集計表区分 = 科目情報.集計表区分;
			}
		}

		/// <summary>
		/// 残高試算表を構成する１行
		/// </summary>
		[DebuggerDisplay("科目ID={科目ID},期首残高={期首残高},借方合計={借方合計},貸方合計={貸方合計},期末残高={期末残高},集計表区分={集計表区分}")]
		public class 科目行: 科目情報
		{
			/// <summary>
			/// 借方集計。借方に記入された金額
			/// </summary>
			public decimal 借方合計 { get; set; }
			/// <summary>
			/// 貸方集計。貸方に記入された金額
			/// </summary>
			public decimal 貸方合計 { get; set; }
			/// <summary>
			/// 期末残高は操作した記録のない過去の実績を持ち回るため、消費税などを後日調整しても繁栄されない問題がある、
			/// 再集計API用には適当なタイミングで、
			/// 期首残高、借方合計、貸方合計の情報を設定し、
			/// 期末残高集計()を呼ぶ必要がある
			/// </summary>
			public decimal 期末残高 { get; set; }

			public 科目行() { }
			public 科目行(残高と仕訳.残高 残高) : base(残高) { }
			/// <summary>
			/// Used to seed month rows from annual rows; the month constructor then zeroes both
			/// totals but keeps 期首残高 and 期末残高.
			/// </summary>
			public 科目行(科目行 科目行) : base(科目行)
			{
				this.借方合計 = 科目行.借方合計;
				this.貸方合計 = 科目行.貸方合計;
				this.期末残高 = 科目行.期末残高;
			}

			/// <summary>
			/// この年月の、借方合計、貸方合計、期首残高を元に、当月の期末残高を求める
			/// </summary>
			public decimal 期末残高集計()
			{
				// BSとPLをF/W処理では分けずに一つにまとめているため、科目残高情報では負データが発生する可能性があることに注意
				// 支払系と収入系を通常通り借方方向、貸方方向とすると、これらの科目は通常と逆方向に集計する
				//	期末残高 = 期首残高 ＋ 標準集計かつ借方集計なら 借方合計 - 貸方合計
				//	期末残高 = 期首残高 ＋ 標準集計かつ貸方集計なら 貸方合計 - 借方合計
				//	期末残高 = 期首残高 ＋ 非標準集計かつ貸方集計なら 借方合計 - 貸方合計
				//	期末残高 = 期首残高 ＋ 非標準集計かつ借方集計なら 貸方合計 - 借方合計

				return this.期末残高 = this.期首残高 +
					(this.借方集計 && this.標準集計 || !this.借方集計 && !this.標準集計
						? this.借方合計 - this.貸方合計
						: this.貸方合計 - this.借方合計);
			}
		}

		/// <summary>
		/// 年次集計。月次残高試算表の、ある期間の累積
		/// </summary>
		[DebuggerDisplay("決算日={決算日}")]
		public class 年次残高試算表
		{
			/// <summary>
			/// 会計年度の終了日
			/// </summary>
			public DateTime 決算日 { get; set; }
			/// <summary>
			/// 科目IDをキーとした、決算日時点の科目毎の残高情報
			/// </summary>
			public Dictionary<string, 科目行> 集計表 { get; set; } = new Dictionary<string, 科目行>();

			public 年次残高試算表() { }
			public 年次残高試算表(DateTime 決算日)
			{
				this.決算日 = 決算日;
			}

			/// <summary>
			/// 貸借対照表と損益計算書のデータを合わせて、仕訳処理を行う前の順で返す便宜上の処理
			/// </summary>
			public IEnumerable<科目行> 科目行リスト => this.集計表.Values;

			/// <summary>
			/// 約定金の集計が終わった段階で、内包する科目行の期末残高を計算する
			/// </summary>
			public void 期末残高集計()
			{
				foreach (var 科目行 in this.科目行リスト)
				{
					科目行.期末残高集計();
				}
			}
		}
		/// <summary>
		/// 期間集計結果
		/// </summary>
		[DebuggerDisplay("月初日={月初日}, 月末日={月末日}")]
		public class 月次残高試算表
		{
			/// <summary>
			/// 集計開始日
			/// </summary>
			public DateTime 月初日 { get; set; }
			/// <summary>
			/// 集計終了日
			/// </summary>
			public DateTime 月末日 { get; set; }
			/// <summary>
			/// 科目IDをキーとした、月内期間集計表
			/// </summary>
			public Dictionary<string, 科目行> 集計表 { get; set; } = new Dictionary<string, 科目行>();

			public 月次残高試算表(DateTime 月初日, DateTime 月末日)
			{
				this.月初日 = 月初日.Date;
				this.月末日 = 月末日.Date;
			}
			public 月次残高試算表(DateTime 月初日, DateTime 月末日, 年次残高試算表 年次試算表) : this(月初日, 月末日)
			{
				// 月別の借方、貸方を集計する科目リストを用意するが、
				// 最初に年次集計と科目リストを同じにすることで、必ず集計結果を明示する
				// これをしないと、貸借対照表の項目で借貸どちらかの記録のない科目が集計結果に出てこない
				foreach (var 科目行 in 年次試算表.科目行リスト)
				{
					this.集計表.Add(科目行.科目ID, new 科目行(科目行) { 借方合計 = 0, 貸方合計 = 0 });
				}
			}

			public int 集計月 => this.月初日.To年月();

			/// <summary>
			/// 貸借対照表と損益計算書のデータを合わせて、仕訳処理を行う前の順で返す便宜上の処理
			/// </summary>
			public IEnumerable<科目行> 科目行リスト => this.集計表.Values;

			/// <summary>
			/// 集計表の各科目行に期首残高を設定して期末残高を計算し、繰越残高を更新する
			/// その後、年次集計の借方合計、貸方合計に足し上げる
			/// </summary>
			/// <param name="繰越残高">科目IDをキーとした繰越科目残高辞書。各科目の期末残高で更新される</param>
			public void 期首残高の設定と期末残高の処理(Dictionary<string, decimal> 繰越残高, Dictionary<string, 科目行> 年次試算表)
			{
				foreach (var 科目行 in this.科目行リスト)
				{
					// An account absent from 繰越残高 starts the month at zero, replacing the 期首残高 its
					// row was built with.
					if (繰越残高.TryGetValue(科目行.科目ID, out var 前年繰越残高))
					{
						科目行.期首残高 = 前年繰越残高;
					}
					else
					{
						科目行.期首残高 = 0;
					}
					// Example: a standard debit-side account with opening 100, debits 50 and
					// credits 20 closes at 130. A standard credit-side account with the same
					// figures closes at 100 + 20 - 50 = 70. Setting 標準集計 false swaps the two.
					科目行.期末残高集計();
					繰越残高[科目行.科目ID] = 科目行.期末残高;

					// Only accounts already in the annual table are accumulated. Rows that first
					// appeared in a month's entries update 繰越残高 but add nothing to the annual
					// totals.
					if (年次試算表.TryGetValue(科目行.科目ID, out var 年次集計科目行))
					{
						年次集計科目行.借方合計 += 科目行.借方合計;
						年次集計科目行.貸方合計 += 科目行.貸方合計;
					}
				}
			}
		}

		/// <summary>
		/// 月別集計結果リスト
		/// </summary>
		public class 月次試算表一覧 : List<月次残高試算表>
		{
			public 月次試算表一覧() : base() { }
			public 月次試算表一覧(int capacity) : base(capacity) { }
			public 月次試算表一覧(IEnumerable<月次残高試算表> collection) : base(collection) { }

			/// <summary>
			/// Linear scan. With the slices 集計 builds, which do not overlap, at most one matches,
			/// and null means the date lies outside the period.
			/// </summary>
			public 月次残高試算表 日付検索(DateTime 日付)
			{
				foreach (var 月次試算表 in this)
				{
					// The bounds are date-only, so the end is compared by date: an entry on the last
					// day with a time of day still falls in the month.
					if (月次試算表.月初日 <= 日付 && 日付.Date <= 月次試算表.月末日)
					{
						return 月次試算表;
					}
				}
				return null;
			}
		}
	}
}
