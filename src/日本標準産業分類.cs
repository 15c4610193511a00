/*
 * Loads a three-level industry classification tree once, from an embedded JSON resource, and keeps
 * it in flat lists and in dictionaries keyed by parent code, which the static lookup methods read.
 * Each child copies its ancestors' codes and names, so a single 小分類 carries its whole path. All
 * lists are sorted by code with string.CompareTo, and the lists handed out are the shared internal
 * instances.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace TorroRen
{
	/// <summary>
	/// 以下のサイトを参考に、日本標準産業分類を実装している
	/// https://dev.classmethod.jp/articles/e-stat-gov/
	/// https://www.stat.go.jp/index/seido/sangyo/16index.html
	/// https://www.stat.go.jp/index/seido/shurui/gyosyu/gyosyu_1b.html
	/// </summary>
	[Serializable]
	public static class 日本標準産業分類
	{
		private static List<大分類> 大分類リスト;
		private static List<中分類> 中分類リスト;
		private static Dictionary<string, List<中分類>> 中分類辞書;
		private static List<小分類> 小分類リスト;
		private static Dictionary<string, List<小分類>> 小分類辞書;

		/// <summary>
		/// Runs once before the first member access. An exception here, such as a duplicate parent
		/// code hitting Dictionary.Add, surfaces as TypeInitializationException and leaves the
		/// class unusable.
		/// </summary>
		static 日本標準産業分類()
		{
			リソース読み込み();
		}
		private static void リソース読み込み()
		{
			大分類リスト = new List<大分類>();
			中分類リスト = new List<中分類>();
			中分類辞書 = new Dictionary<string, List<中分類>>();
			小分類リスト = new List<小分類>();
			小分類辞書 = new Dictionary<string, List<小分類>>();

			// Each top-level element is a 大分類. Its 下位層 holds its 中分類, and each 中分類's 下位層 holds its
			// 小分類.
			var 日本標準産業分類 = JsonConvert.DeserializeObject<JALVODEX_業種JSON[]>(Properties.Resources.業種_JALVODEX_変換);

			foreach (var ji in 日本標準産業分類)
			{
				var 大分類 = new 大分類(ji);
				大分類リスト.Add(大分類);
				var 中分類リスト_大分類 = new List<中分類>();

				foreach (var ii in ji.下位層)
				{
					var 中分類 = new 中分類(大分類, ii);
					中分類リスト_大分類.Add(中分類);
					var 小分類リスト_中分類 = new List<小分類>();

					foreach (var ki in ii.下位層)
					{
						var 小分類 = new 小分類(中分類, ki);
						小分類リスト_中分類.Add(小分類);
					}
					小分類リスト_中分類.Sort((p1, p2) => p1.小分類コード.CompareTo(p2.小分類コード));
					// Keyed by the parent 中分類 code; Add throws if two 中分類 share a code, even under
					// different 大分類.
					小分類辞書.Add(中分類.中分類コード, 小分類リスト_中分類);

					小分類リスト.AddRange(小分類リスト_中分類);
				}

				中分類リスト_大分類.Sort((p1, p2) => p1.中分類コード.CompareTo(p2.中分類コード));
				中分類辞書.Add(大分類.大分類コード, 中分類リスト_大分類);

				中分類リスト.AddRange(中分類リスト_大分類);
			}

			// The per-parent lists were sorted inside the loop. These flat lists are sorted again
			// because AddRange appended the groups in resource order of their parents.
			大分類リスト.Sort((p1, p2) => p1.大分類コード.CompareTo(p2.大分類コード));
			中分類リスト.Sort((p1, p2) => p1.中分類コード.CompareTo(p2.中分類コード));
			小分類リスト.Sort((p1, p2) => p1.小分類コード.CompareTo(p2.小分類コード));
		}

		public static List<大分類> 大分類一覧()
		{
			return 大分類リスト;
		}
		public static List<中分類> 中分類一覧()
		{
			return 中分類リスト;
		}
		/// <summary>
		/// Indexes the dictionary directly, so an unknown 大分類コード throws KeyNotFoundException rather
		/// than returning null or an empty list.
		/// </summary>
		public static List<中分類> 中分類一覧(string 大分類コード)
		{
			return 中分類辞書[大分類コード];
		}
		public static List<小分類> 小分類一覧()
		{
			return 小分類リスト;
		}
		public static List<小分類> 小分類一覧(string 中分類コード)
		{
			return 小分類辞書[中分類コード];
		}

		/// <summary>
		/// Linear scan with ordinal string equality; returns null when no code matches.
		/// </summary>
		public static 大分類 大分類検索(string 大分類コード)
		{
			foreach (var bunrui in 大分類リスト)
			{
				if (bunrui.大分類コード == 大分類コード)
				{
					return bunrui;
				}
			}
			return null;
		}
		/// <summary>
		/// Searches only inside the given 大分類. An unknown 大分類コード throws via 中分類一覧, while an unknown
		/// 中分類コード returns null.
		/// </summary>
		public static 中分類 中分類検索(string 大分類コード, string 中分類コード)
		{
			var 分類リスト = 中分類一覧(大分類コード);

			foreach (var bunrui in 分類リスト)
			{
				if (bunrui.中分類コード == 中分類コード)
				{
					return bunrui;
				}
			}
			return null;
		}
		public static 中分類 中分類検索(string 中分類コード)
		{
			foreach (var bunrui in 中分類リスト)
			{
				if (bunrui.中分類コード == 中分類コード)
				{
					return bunrui;
				}
			}
			return null;
		}
		public static 小分類 小分類検索(string 中分類コード, string 小分類コード)
		{
			var 分類リスト = 小分類一覧(中分類コード);

			foreach (var bunrui in 分類リスト)
			{
				if (bunrui.小分類コード == 小分類コード)
				{
					return bunrui;
				}
			}
			return null;
		}
		/// <summary>
		/// Scans the flat list across every 中分類 and returns the first match in code order.
		/// </summary>
		public static 小分類 小分類検索(string 小分類コード)
		{
			foreach (var bunrui in 小分類リスト)
			{
				if (bunrui.小分類コード == 小分類コード)
				{
					return bunrui;
				}
			}
			return null;
		}

		[Serializable]
		public class 大分類
		{
			public string 大分類コード { get; set; }
			public string 大分類名 { get; set; }

			public 大分類() { }
			public 大分類(JALVODEX_業種JSON src)
			{
				this.大分類コード = src.コード;
				this.大分類名 = src.名前;
			}

			/// <summary>
			/// Display text joins code and name with a dot, e.g. code X and name 名 give "X.名";
			/// ToString returns the same text.
			/// </summary>
			public string 選択肢表記 => $"{this.大分類コード}.{this.大分類名}";

			public override string ToString()
			{
				return this.選択肢表記;
			}
		}

		[Serializable]
		public class 中分類
		{
			public string 大分類コード { get; set; }
			public string 大分類名 { get; set; }
			public string 中分類コード { get; set; }
			public string 中分類名 { get; set; }

			public 中分類() { }
			public 中分類(大分類 大分類, JALVODEX_業種JSON src)
			{
				this.大分類コード = 大分類.大分類コード;
				this.大分類名 = 大分類.大分類名;
				this.中分類コード = src.コード;
				this.中分類名 = src.名前;
			}

			public string 選択肢表記 => $"{this.中分類コード}.{this.中分類名}";

			public override string ToString()
			{
				return this.選択肢表記;
			}
		}
		[Serializable]
		public class 小分類
		{
			public string 大分類コード { get; set; }
			public string 大分類名 { get; set; }
			public string 中分類コード { get; set; }
			public string 中分類名 { get; set; }
			public string 小分類コード { get; set; }
			public string 小分類名 { get; set; }

			public 小分類() { }
			public 小分類(中分類 中分類, JALVODEX_業種JSON src)
			{
				this.大分類コード = 中分類.大分類コード;
				this.大分類名 = 中分類.大分類名;
				this.中分類コード = 中分類.中分類コード;
				this.中分類名 = 中分類.中分類名;
				this.小分類コード = src.コード;
				this.小分類名 = src.名前;
			}

			public string 選択肢表記 => $"{this.小分類コード}.{this.小分類名}";

			public override string ToString()
			{
				return this.選択肢表記;
			}
		}
	}
}
