/*
 * Client calls to the FG server's accounting API, built on the helpers in ApiCommon. Each call
 * builds a typed request object, serialises it to UTF-8 JSON, and sends it as a POST through
 * FTG形式送信, which returns the typed response. Company registration must run before the other calls:
 * it requires Is企業登録済み to be false, and they require it to be true. Trial-balance registration
 * first converts each table's accounts through the conversion endpoint, then sends the converted
 * tables together in one request. The nested classes define the JSON shapes of the requests and
 * responses.
 */
namespace TorroRen
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Text;
    using System.Threading.Tasks;
    using Newtonsoft.Json;

    public class FintechGardenAPI : ApiCommon
    {
        public const string Error_invalid_company_id = "invalid_company_id";

        public const string Error_too_many_invalid_company_id = "too_many_invalid_company_id";

        public const string Error_field_missing = "field_missing";

        public const string Error_id_not_found = "id_not_found";

        /// <summary>
        /// Read on each access from the "FGServer" setting.
        /// </summary>
        public static string UrlPrefix =>
            実行環境情報.設定取得("FGServer");
        public static string 接続先URL(string APIパス) => ApiCommon.接続先URL(ApiCommon.サーバ種別.FGサーバー, APIパス);
        public static Uri 接続先URI(string APIパス) => ApiCommon.接続先URI(ApiCommon.サーバ種別.FGサーバー, APIパス);
        /// <summary>
        /// Mock and real servers can need different paths; 会社情報更新 uses this check to pick one.
        /// </summary>
        public static bool Is模擬サーバー() => ApiCommon.Is模擬サーバー(ApiCommon.サーバ種別.FGサーバー);

        /// <summary>
        /// 会社情報登録
        /// </summary>
        public static async Task<FTG会社登録結果> 会社情報登録(設定情報 設定情報)
        {
            if (設定情報.Is企業登録済み)
            {
                throw new ArgumentException("会社情報は既に登録済みです");
            }
            var 要求 = new FTG会社情報Parent(設定情報.会社情報);
            using (var client = ApiCommon.Httpオブジェクト生成(MediaTypeName_Json))
            using (var content = new StringContent(要求.ToJson(), Encoding.UTF8, MediaTypeName_Json))
            {
                // This is the only call here that passes null for the final 設定情報 argument; the
                // calls made after registration pass it.
                return await ApiCommon.FTG形式送信<FTG会社登録結果>(client, content, HttpMethod.Post, 接続先URL("/accounting/init"), null);
            }
        }

        /// <summary>
        /// 会社情報登録済み判定
        /// </summary>
        public static async Task<FTG会社情報登録確認結果> 会社情報登録確認(設定情報 設定情報)
        {
            if (!設定情報.Is企業登録済み)
            {
                throw new ArgumentException("会社情報は登録されていません");
            }
            using (var client = ApiCommon.Httpオブジェクト生成(MediaTypeName_Json))
            {
                try
                {
                    // No request body is sent; the endpoint gets only what FTG形式送信 adds from 設定情報.
                    return await ApiCommon.FTG形式送信<FTG会社情報登録確認結果>(client, null, HttpMethod.Post, 接続先URL("/accounting/touch"), 設定情報);
                }
                catch (JsonException ex)
                {
                    // A missing required "status" makes Json.NET throw a JsonException, so that
                    // case, like malformed JSON, reaches callers as a request failure with the
                    // original as InnerException.
                    throw new HttpRequestException("サーバーからの返答がJSON形式になっていません", ex);
                }
            }
        }

        /// <summary>
        /// 会社情報更新
        /// </summary>
        public static async Task<FTG会社更新結果> 会社情報更新(設定情報 設定情報)
        {
            if (!設定情報.Is企業登録済み)
            {
                throw new ArgumentException("会社情報は登録されていません");
            }
            var 要求 = new FTG会社情報Parent(設定情報.会社情報);
            using (var client = ApiCommon.Httpオブジェクト生成(MediaTypeName_Json))
            using (var content = new StringContent(要求.ToJson(), Encoding.UTF8, MediaTypeName_Json))
            {
                // The mock server exposes the update under a longer path than the real one.
                var APIパス = Is模擬サーバー() ? "/accounting/companies/companies" : "/accounting/companies";
                return await ApiCommon.FTG形式送信<FTG会社更新結果>(client, content, HttpMethod.Post, 接続先URL(APIパス), 設定情報);
            }
        }

        /// <summary>
        /// 科目変換
        /// </summary>
        public static async Task<FTG科目変換結果> 科目変換(設定情報 設定情報, IEnumerable<残高試算表.科目行> 科目行)
        {
            if (!設定情報.Is企業登録済み)
            {
                throw new ArgumentException("会社情報は登録されていません");
            }
            var 変換用科目リスト = new List<FTG変換用科目>();
            foreach (var 行 in 科目行)
            {
                // Each amount goes through Convert.ToInt32, so a value outside the Int32 range
                // throws OverflowException and aborts the whole conversion before anything is
                // sent.
                変換用科目リスト.Add(new FTG変換用科目
                {
                    内部科目ID = 行.科目ID,
                    期首残高 = Convert.ToInt32(行.期首残高),
                    借方金額 = Convert.ToInt32(行.借方合計),
                    貸方金額 = Convert.ToInt32(行.貸方合計),
                    期末残高 = Convert.ToInt32(行.期末残高),
                });
            }
            var 要求 = new FTG科目変換Parent
            {
                科目 = new FTG科目変換 { 科目リスト = 変換用科目リスト.ToArray() },
            };
            using (var client = ApiCommon.Httpオブジェクト生成(MediaTypeName_Json))
            using (var content = new StringContent(要求.ToJson(), Encoding.UTF8, MediaTypeName_Json))
            {
                return await ApiCommon.FTG形式送信<FTG科目変換結果>(client, content, HttpMethod.Post, 接続先URL("/accounting/tool/fwk_accounts_convert"), 設定情報);
            }
        }

        /// <summary>
        /// 試算表登録
        /// </summary>
        public static async Task<FTG試算表登録結果> 試算表登録(設定情報 設定情報, 残高試算表 試算表)
        {
            if (!設定情報.Is企業登録済み)
            {
                throw new ArgumentException("会社情報は登録されていません");
            }
            var 試算表リスト = new List<FTG残高試算表>();
            // The annual table is converted first, then each monthly table in the order of
            // 年月順試算表リスト. The conversions run one at a time, and a failure in any of them stops
            // registration before the final POST. With 12 months this makes 13 conversion requests
            // plus one registration.
            var 変換結果 = await 科目変換(設定情報, 試算表.年次試算表.科目行リスト);
            試算表リスト.Add(new FTG残高試算表
            {
                決算日 = 試算表.年次試算表.決算日,
                集計期間Ex = 集計期間区分.年次,
                試算表集計 = 変換結果.試算表.科目リスト,
            });
            foreach (var 月次 in 試算表.年月順試算表リスト)
            {
                変換結果 = await 科目変換(設定情報, 月次.科目行リスト);
                試算表リスト.Add(new FTG残高試算表
                {
                    決算日 = 月次.月末日,
                    集計期間Ex = 集計期間区分.月次,
                    試算表集計 = 変換結果.試算表.科目リスト,
                });
            }
            // All converted tables, annual first, go in a single "accounts" array.
            var 要求 = new FTG残高試算表Parent { 試算表 = 試算表リスト.ToArray() };
            using (var client = ApiCommon.Httpオブジェクト生成(MediaTypeName_Json))
            using (var content = new StringContent(要求.ToJson(), Encoding.UTF8, MediaTypeName_Json))
            {
                return await ApiCommon.FTG形式送信<FTG試算表登録結果>(client, content, HttpMethod.Post, 接続先URL("/accounting/companies/accounts"), 設定情報);
            }
        }

        /// <summary>
        /// Wraps the company data under the "company" key that both registration and update send.
        /// </summary>
        public class FTG会社情報Parent : API要求共通
        {
            [JsonProperty(PropertyName = "company")]
            public FTG会社情報 会社情報 { get; set; }

            public FTG会社情報Parent()
            {
            }
            /// <summary>
            /// Copies the domain 会社情報 into the wire format.
            /// </summary>
            public FTG会社情報Parent(会社情報 会社情報)
            {
                this.会社情報 = new FTG会社情報(会社情報);
            }

            public static FTG会社情報Parent FromJson(string json) => JsonConvert.DeserializeObject<FTG会社情報Parent>(json);
        }
        public class FTG会社情報
        {
            /// <summary>
            /// アプリコード値
            /// </summary>
            [JsonProperty(PropertyName = "app_code", Order = 1)]
            public string アプリコード { get; set; } = "torroren";
            /// <summary>
            /// OCID
            /// </summary>
            [JsonProperty(PropertyName = "ocid", Order = 2)]
            public string OCID { get; set; } = string.Empty;
            /// <summary>
            /// 会社名
            /// </summary>
            [JsonProperty(PropertyName = "company_name", Order = 3)]
            public string 会社名 { get; set; }
            /// <summary>
            /// 業種コード
            /// </summary>
            [JsonProperty(PropertyName = "business", Order = 4)]
            public string 業種コード { get; set; }
            /// <summary>
            /// 社員数
            /// </summary>
            [JsonProperty(PropertyName = "headcount", Order = 5)]
            public int 社員数 { get; set; }
            /// <summary>
            /// 創業日
            /// </summary>
            [JsonProperty(PropertyName = "found_date", Order = 6)]
            public DateTime? 創業日内部表現 { get; set; }
            /// <summary>
            /// Written from the two postal code parts joined, for example "123" and "4567" give
            /// "1234567".
            /// </summary>
            [JsonProperty(PropertyName = "zip_code", Order = 7)]
            public string 郵便番号 { get; set; }
            [JsonProperty(PropertyName = "address1", Order = 8)]
            public string 都道府県 { get; set; }
            [JsonProperty(PropertyName = "address2", Order = 9)]
            public string 市区町村 { get; set; }
            [JsonProperty(PropertyName = "address3", Order = 10)]
            public string 町名 { get; set; }
            [JsonProperty(PropertyName = "closing_date", Order = 11)]
            public DateTime 決算日 { get; set; }
            /// <summary>
            /// 非起業
            /// </summary>
            [JsonIgnore]
            public static readonly DateTime 非起業創業日 = new DateTime(2999, 12, 31);
            [JsonIgnore]
            public bool Is非起業
            {
                // The year, month and day of 非起業創業日 mark a company that has not been founded, so
                // time of day is ignored. Null counts the same.
                get => (創業日内部表現 == null) || ((創業日内部表現.Value.Year == 非起業創業日.Year) && (創業日内部表現.Value.Month == 非起業創業日.Month) && (創業日内部表現.Value.Day == 非起業創業日.Day));
            }
            [JsonIgnore]
            public DateTime? 創業日
            {
                // The getter hides that sentinel date as null. The setter stores the raw value, so
                // a 2999-12-31 date is still written to JSON through 創業日内部表現.
                get => !Is非起業 ? 創業日内部表現 : null;
                set => 創業日内部表現 = value;
            }

            public FTG会社情報()
            {
            }
            public FTG会社情報(会社情報 会社情報)
            {
                会社名 = 会社情報.会社名;
                業種コード = 会社情報.業種コード;
                社員数 = 会社情報.社員数;
                創業日 = 会社情報.創業日;
                郵便番号 = 会社情報.郵便番号1 + 会社情報.郵便番号2;
                都道府県 = 会社情報.都道府県コード;
                市区町村 = 会社情報.市区町村コード;
                町名 = 会社情報.町名;
                決算日 = 会社情報.決算日;
            }
        }
        //post「/accounting/init」会社情報登録
        public class FTG科目変換Parent : API要求共通
        {
            [JsonProperty(PropertyName = "account")]
            public FTG科目変換 科目 { get; set; }
        }
        public class FTG科目変換
        {
            [JsonProperty(PropertyName = "balances")]
            public FTG変換用科目[] 科目リスト { get; set; }
        }
        public class FTG変換用科目
        {
            [JsonProperty(PropertyName = "iid")]
            public string 内部科目ID { get; set; }
            [JsonProperty(PropertyName = "carryover")]
            public int 期首残高 { get; set; }
            [JsonProperty(PropertyName = "debit")]
            public int 借方金額 { get; set; }
            [JsonProperty(PropertyName = "credit")]
            public int 貸方金額 { get; set; }
            [JsonProperty(PropertyName = "balance")]
            public int 期末残高 { get; set; }
        }
        //post「/accounting/tool/fwk_accounts_convert」科目変換
        public class FTG残高試算表Parent : API要求共通
        {
            [JsonProperty(PropertyName = "accounts")]
            public FTG残高試算表[] 試算表 { get; set; }
        }
        /// <summary>
        /// Only this enum is held in code; the string form in FTG残高試算表 is what goes on the wire.
        /// </summary>
        public enum 集計期間区分
        {
            年次,
            月次,
        }

        public class FTG残高試算表
        {
            [JsonProperty(PropertyName = "closing_date")]
            public DateTime 決算日 { get; set; }
            [JsonProperty(PropertyName = "term")]
            public string 集計期間
            {
                // Annual maps to "annual" and monthly to "monthly". On reading, only "monthly", in
                // any letter case, becomes 月次; any other text becomes 年次.
                get => 集計期間Ex == 集計期間区分.年次 ? "annual" : "monthly";
                set => 集計期間Ex = value.ToLower() == "monthly" ? 集計期間区分.月次 : 集計期間区分.年次;
            }
            [JsonProperty(PropertyName = "balances")]
            public FTG試算科目[] 試算表集計 { get; set; }
            [JsonIgnore]
            public 集計期間区分 集計期間Ex { get; set; }
        }
        /// <summary>
        /// Account row as returned by conversion, keyed by the converted code instead of the
        /// internal ID. It is passed straight into the trial-balance request.
        /// </summary>
        public class FTG試算科目
        {
            [JsonProperty(PropertyName = "code")]
            public string JIS科目コード { get; set; }
            [JsonProperty(PropertyName = "carryover")]
            public int 期首残高 { get; set; }
            [JsonProperty(PropertyName = "debit")]
            public int 借方金額 { get; set; }
            [JsonProperty(PropertyName = "credit")]
            public int 貸方金額 { get; set; }
            [JsonProperty(PropertyName = "balance")]
            public int 期末残高 { get; set; }
        }
        //post「/accounting/companies/accounts」試算表登録

        public class FTG会社更新結果 : API応答共通
        {
            [JsonProperty(PropertyName = "status")]
            public int ステータス { get; set; }
            [JsonProperty(PropertyName = "errors")]
            public APIエラー情報[] エラー { get; set; }
        }
        /// <summary>
        /// Registration returns the same status and errors as an update, plus the new company id
        /// and auth code.
        /// </summary>
        public class FTG会社登録結果 : FTG会社更新結果
        {
            [JsonProperty(PropertyName = "id")]
            public string 企業ID { get; set; }
            [JsonProperty(PropertyName = "auth_code")]
            public string 認証コード { get; set; }
        }
        public class FTG科目変換結果 : API応答共通
        {
            [JsonProperty(PropertyName = "account")]
            public FTG変換後科目リスト 試算表 { get; set; }
            [JsonProperty(PropertyName = "status")]
            public int ステータス { get; set; }
            [JsonProperty(PropertyName = "errors")]
            public APIエラー情報[] エラー { get; set; }
        }
        /// <summary>
        /// Holds the converted rows under "balances" that 試算表登録 copies into each table.
        /// </summary>
        public class FTG変換後科目リスト
        {
            [JsonProperty(PropertyName = "balances")]
            public FTG試算科目[] 科目リスト { get; set; }
        }
        public class FTG試算表登録結果 : API応答共通
        {
            [JsonProperty(PropertyName = "status")]
            public int ステータス { get; set; }
            [JsonProperty(PropertyName = "errors")]
            public APIエラー情報[] エラー { get; set; }
        }
        public class FTG会社情報登録確認結果 : API応答共通
        {
            /// <summary>
            /// Required.Always makes deserialisation fail when "status" is absent, which 会社情報登録確認
            /// turns into HttpRequestException.
            /// </summary>
            [JsonProperty(PropertyName = "status", Required = Required.Always)]
            public int ステータス { get; set; }
            [JsonProperty(PropertyName = "errors")]
            public APIエラー情報[] エラー { get; set; }
        }
    }
}
