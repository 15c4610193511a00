/*
 * Loads a JSON resource of prefectures and their municipalities once, from the static constructor,
 * into two private tables: one keyed by prefecture code, and one grouping municipalities by the
 * first character of their name. A code lookup finds the prefecture by its code, then scans that
 * prefecture's code-sorted municipality list. A name lookup uses a left-prefix string match,
 * either within one prefecture or across the whole country through the first-character groups. An
 * address is parsed by stripping a matched prefecture name from its front, so the remainder can go
 * to a municipality name search.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorroRen {
    /// <summary>日本の都道府県とその下位の市区町村を提供するクラス</summary>
    public static class JIS都道府県 {
        /// <summary>[都道府県][]市区町村データ</summary>
        static Dictionary<string, 都道府県> 都道府県辞書;
        /// <summary>[市区町村名頭文字][]市区町村名</summary>
        static Dictionary<char, List<市区町村>> 市区町村名辞書;

        /// <summary>デフォルトの市区町村コードは東京都千代田区</summary>
        public const string デフォルト市区町村コード = "13101";

        /// <summary>デフォルトの市区町村＝東京都千代田区</summary>
        [JsonIgnore]
        public static 市区町村 デフォルト市区町村 { get; private set; }

        static JIS都道府県() {
            // Runs once, before any static member is used. If the resource cannot be parsed, the
            // type initializer throws and every later use of the class fails.
            リソース読み込み();
        }

        /// <summary>
        /// 都道府県／市区町村コードと名前のリソースを読み込んで対応付ける
        /// </summary>
        static void リソース読み込み() {
            都道府県辞書 = new Dictionary<string, 都道府県>();
            市区町村名辞書 = new Dictionary<char, List<市区町村>>();
            // Each top-level JSON element becomes one prefecture, and its nested entries become
            // its municipalities. A repeated prefecture code makes Dictionary.Add throw.
            var jsons = JsonConvert.DeserializeObject<JALVODEX_都道府県JSON[]>(Properties.Resources.都道府県_市区町村_JALVODEX_変換);
            foreach (var j in jsons) {
                var pref = new 都道府県(j);
                都道府県辞書.Add(pref.都道府県コード, pref);
                foreach (var c in pref.市区町村リスト) {
                    // Groups municipalities by their first character, so "札幌市北区" goes under '札'.
                    // First() throws on an empty name.
                    var key = c.市区町村名.First();
                    if (市区町村名辞書.TryGetValue(key, out var lst)) {
                        lst.Add(c);
                    } else {
                        lst = new List<市区町村>();
                        lst.Add(c);
                        市区町村名辞書.Add(key, lst);
                    }
                    // If no loaded municipality has code 13101, デフォルト市区町村 stays null.
                    if (c.市区町村コード == デフォルト市区町村コード)
                        デフォルト市区町村 = c;
                }
            }
        }

        /// <summary>
        /// 単語左マッチ
        /// </summary>
        /// <param name="単語">判定する単語</param>
        /// <param name="文">単語が含まれているか</param>
        /// <returns>文の左端から単語に一致すればTrue</returns>
        public static bool 単語左マッチ(this string 単語, string 文) {
            // An empty word would be a prefix of every sentence, so it is rejected with an
            // exception instead of matching.
            if (string.IsNullOrEmpty(単語)) throw new ArgumentNullException("比較対象の単語がnullまたは長さゼロの文字列です");
            // A null sentence counts as length 0, so it returns false instead of throwing.
            if ((文?.Length ?? 0) < 単語.Length) return false;
            // The comparison is ordinal. "千代田区" matches "千代田区丸の内" but not "丸の内1-1".
            return 単語 == 文.Substring(0, 単語.Length);
        }

        /// <summary>
        /// 都道府県一覧
        /// </summary>
        /// <returns>都道府県コードの数値昇順</returns>
        public static List<都道府県> 都道府県一覧() {
            var d = new List<都道府県>(都道府県辞書.Values);
            // Codes are compared as strings. For equal-length digit codes such as "01" and "47",
            // this gives numeric order.
            d.Sort(delegate (都道府県 p1, 都道府県 p2) { return p1.都道府県コード.CompareTo(p2.都道府県コード); });
            return d;
        }

        /// <summary>
        /// 市区町村一覧
        /// </summary>
        /// <param name="都道府県コード">例）01</param>
        /// <returns>市区町村コードの数値昇順</returns>
        public static List<市区町村> 市区町村一覧(string 都道府県コード) {
            // Returns the prefecture's own list rather than a copy, so changes a caller makes
            // affect later searches. Returns null for an unknown code.
            return 都道府県コード検索(都道府県コード)?.市区町村リスト;
        }

        /// <summary>
        /// 都道府県コード検索
        /// </summary>
        /// <param name="都道府県コード">例）01</param>
        /// <returns>一致する道府県</returns>
        public static 都道府県 都道府県コード検索(string 都道府県コード) {
            if (!string.IsNullOrEmpty(都道府県コード)) {
                try {
                    return 都道府県辞書[都道府県コード];
                } catch (KeyNotFoundException) { }
            }
            return null;
        }
        
        /// <summary>
        /// 都道府県名検索
        /// </summary>
        /// <param name="住所">左端から判定する例：愛知県 名古屋市昭和区○○</param>
        /// <param name="市区町村以降">「愛知県」部分を取り除えて返却 名古屋市昭和区○○</param> 
        /// <returns>住所の左端一致する都道府県、もしくは不一致ならnull</returns>
        public static 都道府県 都道府県名検索(string 住所, out string 市区町村以降) {
            市区町村以降 = 住所?.Trim();
            // Input that is only whitespace trims to "", so the method returns null with an out
            // value of "".
            if (!string.IsNullOrEmpty(市区町村以降)) {
                // Dictionary order decides which prefecture is tested first, and the first match
                // wins.
                foreach (var p in 都道府県辞書.Values) {
                    if (p.IsMatch(市区町村以降)) {
                        // The prefecture name is cut and the rest trimmed, so "愛知県 名古屋市" leaves
                        // "名古屋市". On no match, the trimmed input is returned unchanged.
                        市区町村以降 = 市区町村以降.Substring(p.都道府県名.Length).Trim();
                        return p;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 市区町村コード検索
        /// </summary>
        /// <param name="市区町村コード">例）01100</param>
        /// <returns>一致する市区町村</returns>
        public static 市区町村 市区町村コード検索(string 市区町村コード) {
            // The first two characters are used as the prefecture code, so "01100" selects "01".
            // That prefecture's list is then scanned for an exact code. Input shorter than two
            // characters returns null.
            if ((市区町村コード?.Length ?? 0) >= 2) {
                var lst = 市区町村一覧(市区町村コード.Substring(0, 2));
                if (lst != null) foreach (var c in lst) if (c.市区町村コード == 市区町村コード) return c;
            }
            return null;
        }

        /// <summary>
        /// 市区町村名検索
        /// </summary>
        /// <param name="都道府県コード">例）01：道府県コードで絞り込む為に使用</param>
        /// <param name="市区町村名">例）札幌市北区</param>
        /// <returns>一致する市区町村</returns>
        public static 市区町村 市区町村名検索(string 都道府県コード, string 市区町村名) {
            var lst = 市区町村一覧(都道府県コード);
            if (lst != null) {
                // Returns the first municipality, in code order, whose name is a prefix of the
                // given text. A null text matches nothing.
                foreach (var c in lst.Where((市区町村) => (市区町村.IsMatch(市区町村名)))) return c;
            }
            return null;
        }

        /// <summary>
        /// 市区町村名検索
        /// </summary>
        /// <param name="市区町村名">全国版の市区町村名検索</param>
        /// <returns>一致する市区町村</returns>
        public static 市区町村 全国市区町村名検索(string 市区町村名) {
            if (!string.IsNullOrEmpty(市区町村名)) {
                try {
                    var key = 市区町村名.First();
                    // Only the group for the input's first character is searched. A missing group
                    // raises KeyNotFoundException, which is caught, so the result is null. Groups
                    // keep load order, and the first match is returned.
                    foreach (var c in 市区町村名辞書[key].Where((市区町村) => (市区町村.IsMatch(市区町村名))))  return c;
                } catch (KeyNotFoundException) { }
            }
            return null;
        }
        
        /// <summary>
        /// 市区町村名検索
        /// </summary>
        /// <param name="都道府県">限定する都道府県。nullなら全国検索</param>
        /// <param name="市区町村名">検査対象市区町村名</param>
        /// <returns>一致する市区町村</returns>
        public static 市区町村 市区町村名検索(都道府県 都道府県, string 市区町村名) {
            // A null prefecture falls back to the nationwide search.
            if (都道府県 != null) return 市区町村名検索(都道府県.都道府県コード, 市区町村名);
            return 全国市区町村名検索(市区町村名);
        }

        /// <summary>
        /// 市区町村
        /// </summary>
        [System.Diagnostics.DebuggerDisplay("{選択肢表記}")]
        public class 市区町村 {
            public 市区町村() { }
            /// <summary>
            /// Copies the prefecture's code and name into the municipality, so it can be displayed
            /// without a reference back to its prefecture.
            /// </summary>
            public 市区町村(都道府県 prefecture, JALVODEX_都道府県JSON src) {
                都道府県コード = prefecture.都道府県コード;
                都道府県名 = prefecture.都道府県名;
                市区町村コード = src.コード;
                市区町村名 = src.名前;
            }

            public string 都道府県コード { get; set; }
            public string 都道府県名 { get; set; }
            public string 市区町村コード { get; set; }
            public string 市区町村名 { get; set; }

            /// <summary>選択肢表記＝市区町村コード.市区町村名</summary>
            public string 選択肢表記 {
                // For code 13101 and name 千代田区 this yields "13101.千代田区".
                get { return 市区町村コード + "." + 市区町村名; }
            }

            public override string ToString() {
                return this.選択肢表記;
            }

            /// <summary>
            /// 指定した住所を単語左マッチ判定
            /// </summary>
            /// <param name="住所">例）住所（都道府県より後ろ）が丸の内1-1 なら false　市区町村名「千代田区」は含まれない</param>
            /// <returns>True＝一致する</returns>
            public bool IsMatch(string 住所) {
                return JIS都道府県.単語左マッチ(this.市区町村名, 住所);
            }
        }

        /// <summary>
        /// 都道府県
        /// </summary>
        [System.Diagnostics.DebuggerDisplay("{選択肢表記}（市区町村件数={市区町村リスト.Count}）")]
        public class 都道府県 {
            public 都道府県() { }
            public 都道府県(JALVODEX_都道府県JSON src) {
                都道府県コード = src.コード;
                都道府県名 = src.名前;
                市区町村取込(src);
            }

            public string 都道府県コード { get; set; }
            public string 都道府県名 { get; set; }

            public List<市区町村> 市区町村リスト { get; set; } = new List<市区町村>();

            public void 市区町村取込(JALVODEX_都道府県JSON src) {
                // Clearing first makes a repeated import replace the list instead of appending to
                // it. Sorting by code gives the ascending order that the list and search methods
                // rely on.
                市区町村リスト.Clear();
                foreach (var s in src.下位層) {
                    var c = new 市区町村(this, s);
                    市区町村リスト.Add(c);
                }
                市区町村リスト.Sort(delegate (市区町村 p1, 市区町村 p2) { return p1.市区町村コード.CompareTo(p2.市区町村コード); });
            }

            /// <summary>選択肢表記＝都道府県コード.都道府県名</summary>
            public string 選択肢表記 {
                get { return 都道府県コード + "." + 都道府県名; }
            }

            public override string ToString() {
                return this.選択肢表記;
            }

            /// <summary>
            /// 指定した住所を単語左マッチ判定
            /// </summary>
            /// <param name="住所">マッチング調査する住所</param>
            /// <returns>住所の左端と都道府県名が単語一致すればTrue</returns>
            public bool IsMatch(string 住所) {
                // True when the address starts with the prefecture name, for example 愛知県 against
                // "愛知県 名古屋市".
                return JIS都道府県.単語左マッチ(this.都道府県名, 住所);
            }
        }
    }
}
