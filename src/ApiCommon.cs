/*
 * Builds server URLs and HTTP clients and sends JSON requests to two kinds of server. 接続先URL picks
 * a prefix by サーバ種別 and joins it to a path, and 接続先URI and Is模擬サーバー build on that result.
 * Httpオブジェクト生成 makes a client that carries the x-api-key header, which is then passed to FTG形式送信
 * or RG形式送信. Those two differ only in how authentication is attached. Both throw on any status
 * other than 200, and otherwise deserialize the body with Newtonsoft.Json and log the result.
 * API要求共通 lets request types serialize themselves to JSON.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

using Code = System.String;

using Newtonsoft.Json;


namespace TorroRen
{
    /// <summary>
    ///  APIコールの共通通信処理
    /// </summary>
    public abstract class ApiCommon
    {
        /// <summary>
        ///  内容種別
        /// </summary>
        public const string MediaTypeName_Json = "application/json";


        /// <summary>
        /// This passes straight through to APIKey.ApiAuthKey, so every read decrypts the key again.
        /// </summary>
        public static Code APIKey { get { return TorroRen.APIKey.ApiAuthKey; } }


        /// <summary>
        ///  接続サーバー種別
        /// </summary>
        public enum サーバ種別
        {
            ローズサーバー,
            FGサーバー
        }


        public static string 接続先URL(サーバ種別 APIサーバ, string APIパス)
        {
            // ローズサーバー selects the RoseGardenAPI prefix, and every other value selects
            // FintechGardenAPI.
            var プレフィク = (APIサーバ == サーバ種別.ローズサーバー) ? RoseGardenAPI.UrlPrefix : FintechGardenAPI.UrlPrefix;
            

            if (string.IsNullOrEmpty(APIパス))
            {
                //  APIパスなしなので、基準プレフィクのまま
                return プレフィク;
            }
            else if (プレフィク.Last() != '/')
            {
                //  基準プレフィクの末尾が'/'でないので
                if (APIパス.First() != '/')
                {
                    //  パスの頭が'/'ではないので、'/'を挟んで連結する
                    return プレフィク + '/' + APIパス;
                }
                else
                {
                    //  パスの頭が'/'なので、そのまま連結する
                    return プレフィク + APIパス;
                }
            }
            else
            {
                //  基準プレフィクの末尾が'/'であり
                if (APIパス.First() != '/')
                {
                    //  パスの頭が'/'ではないので、そのまま連結する
                    return プレフィク + APIパス;
                }
                else
                {
                    //  パスの頭が'/'なので、パスの頭の'/'を削り、そのまま連結する
                    return プレフィク + APIパス.Substring(1);
                }
            }
        }


        public static Uri 接続先URI(サーバ種別 APIサーバ, string APIパス)
        {
            return new Uri(接続先URL(APIサーバ, APIパス));
        }


        public static bool Is模擬サーバー(サーバ種別 APIサーバ)
        {
            // Only the lowercased host of the bare prefix is compared, so the port and path make
            // no difference.
            var ホスト = 接続先URI(APIサーバ, null).Host.ToLower();
            return ((ホスト == "localhost") || (ホスト == "mock-server.example"));
        }


        /// <summary>
        ///  APIエラー情報
        /// </summary>
        public class APIエラー情報
        {
            [JsonProperty(PropertyName = "code")]
            public string コード { get; set; }

            [JsonProperty("detail")]
            public string 詳細 { get; set; }

            [JsonProperty("message")]
            public string メッセージ { get; set; }
        }


        /// <summary>
        /// A new HttpClient is created on each call and is not disposed here.
        /// </summary>
        protected static System.Net.Http.HttpClient Httpオブジェクト生成(string アクセプトMIME)
        {
            var クライアント = new System.Net.Http.HttpClient();
            // The key is added to the default headers, so every request sent through this client
            // carries it.
            クライアント.DefaultRequestHeaders.Add("x-api-key", APIKey);
            if (!string.IsNullOrEmpty(アクセプトMIME))
            {
                クライアント.DefaultRequestHeaders.Add("Accept", アクセプトMIME);
            }
            return クライアント;
        }


        protected static async Task<T> FTG形式送信<T>(System.Net.Http.HttpClient クライアント, HttpContent 送信内容, System.Net.Http.HttpMethod メソッド, string url, 設定情報 設定情報)
        {
            using (var 送信要求 = new System.Net.Http.HttpRequestMessage(メソッド, url))
            {
                //  企業登録時（下限接続先URL初期設定時）ではない場合は
                if (設定情報?.Is企業登録済み ?? false)
                {
                    //  認証情報を設定する
                    送信要求.認証情報設定(設定情報);
                }

                //  送信要求に内容が指定された場合は
                if (送信内容 != null)
                {
                    送信要求.Content = 送信内容;
                }

                using var 応答 = await クライアント.SendAsync(送信要求);
                // Any status other than 200, including other 2xx codes, is treated as an error.
                // Only the headers are logged, and the message shows the numeric and named code,
                // for example 〔404〕NotFound.
                if (応答.StatusCode != HttpStatusCode.OK)
                {
                    //  受信ログを記録する
                    ログファイル.受信ログ記録(url, 応答.Headers);

                    throw new HttpRequestException($"HTTPエラーです（〔{((int)応答.StatusCode):D}〕{応答.StatusCode}）");
                }

                // The body is read as a string and converted to T, and the converted object is
                // what gets logged and returned.
                var オブジェクト = JsonConvert.DeserializeObject<T>(await 応答.Content.ReadAsStringAsync());

                //  受信ログを記録する
                ログファイル.受信ログ記録(url, オブジェクト);

                return オブジェクト;
            }
        }


        protected static async Task<T> RG形式送信<T>(System.Net.Http.HttpClient クライアント, HttpContent 送信内容, System.Net.Http.HttpMethod メソッド, string url, Code アクセストークン)
        {
            using (var 送信要求 = new System.Net.Http.HttpRequestMessage(メソッド, url))
            {
                // The token is attached only when it is non-empty. Apart from this, the steps
                // match FTG形式送信.
                if (!string.IsNullOrEmpty(アクセストークン))
                {
                    //  認証情報を設定する
                    送信要求.アクセストークン設定(アクセストークン);
                }

                //  送信要求に内容が指定された場合は
                if (送信内容 != null)
                {
                    送信要求.Content = 送信内容;
                }

                using var 応答 = await クライアント.SendAsync(送信要求);
                if (応答.StatusCode != HttpStatusCode.OK)
                {
                    //  受信ログを記録する
                    ログファイル.受信ログ記録(url, 応答.Headers);

                    throw new HttpRequestException($"HTTPエラーです（〔{((int)応答.StatusCode):D}〕{応答.StatusCode}）");
                }

                var オブジェクト = JsonConvert.DeserializeObject<T>(await 応答.Content.ReadAsStringAsync());

                //  受信ログを記録する
                ログファイル.受信ログ記録(url, オブジェクト);

                return オブジェクト;
            }
        }


        /// <summary>
        ///  API要求のベースとなる共通部分
        /// </summary>
        public abstract class API要求共通
        {
            /// <summary>
            ///  明示的にUTF8で符号化することでSJISへの暗黙の変換を防ぐ。
            /// </summary>
            /// <returns></returns>
            public virtual byte[] ToUtf8Json()
            {
                // The bytes come from ToJson, so a subclass that overrides ToJson changes this
                // output too.
                return System.Text.Encoding.UTF8.GetBytes(ToJson());
            }


            /// <summary>
            ///  Newtonsoft.Jsonで直列化する（[JsonProperty]を参照する）。
            /// </summary>
            /// <returns></returns>
            public virtual Code ToJson()
            {
                return JsonConvert.SerializeObject(this);
            }
        }


        /// <summary>
        ///  API応答のベースとなる共通部分
        /// </summary>
        public abstract class API応答共通
        {
        }
    }

}
