// Stand-in for the FintechGarden API and the RoseGarden pages, so that TorroRen runs and is tested
// without those servers. Companies and trial balances are kept in memory only; each request is
// printed on a line. Start it with MockServer.exe [prefix], or in-process with 模擬サーバー.開始().
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace MockServer
{
	/// <summary>
	/// A background loop started by 開始 accepts requests until Dispose closes the listener; each
	/// body is read as UTF-8 and routed by method and path while 企業一覧 is locked, so handlers never
	/// touch it concurrently. Accounting POSTs need a non-empty x-api-key header, and every path
	/// except init also needs CompanyId and CompanyAuthCode headers matching a company that init
	/// registered. JSON replies are sent with HTTP 200, carrying status 0 on success or 1 with an
	/// errors array.
	/// </summary>
	public class 模擬サーバー : IDisposable
	{
		public const string 既定プレフィクス = "http://localhost:50080/";

		/// <summary>
		/// 登録された企業。試算表は「決算日 期間」ごとに最後に送られたもの
		/// </summary>
		public class 登録企業
		{
			public string 認証コード;
			public JToken 会社;
			public Dictionary<string, JToken> 試算表 = new Dictionary<string, JToken>();
		}

		public Dictionary<string, 登録企業> 企業一覧 { get; } = new Dictionary<string, 登録企業>();

		private readonly HttpListener リスナー = new HttpListener();

		public 模擬サーバー(string プレフィクス = 既定プレフィクス)
		{
			リスナー.Prefixes.Add(プレフィクス);
		}

		public void 開始()
		{
			リスナー.Start();
			Task.Run(受付);
		}

		public void Dispose()
		{
			リスナー.Close();
		}

		private async Task 受付()
		{
			while (true)
			{
				HttpListenerContext 接続;
				try
				{
					接続 = await リスナー.GetContextAsync();
				}
				catch (Exception)
				{
					return;
				}
				try
				{
					応答送信(接続);
				}
				catch (Exception 例外)
				{
					Console.WriteLine(例外.Message);
				}
			}
		}

		private void 応答送信(HttpListenerContext 接続)
		{
			string 要求本文;
			using (var reader = new StreamReader(接続.Request.InputStream, Encoding.UTF8))
			{
				要求本文 = reader.ReadToEnd();
			}
			(int 状態, string 種別, string 本文) 応答;
			lock (企業一覧)
			{
				応答 = 処理(接続.Request.HttpMethod, 接続.Request.Url.AbsolutePath, 接続.Request.Headers, 要求本文);
			}
			Console.WriteLine($"{DateTime.Now:HH:mm:ss} {接続.Request.HttpMethod} {接続.Request.Url.AbsolutePath} {応答.状態}");
			var bytes = Encoding.UTF8.GetBytes(応答.本文);
			接続.Response.StatusCode = 応答.状態;
			接続.Response.ContentType = 応答.種別 + "; charset=utf-8";
			接続.Response.OutputStream.Write(bytes, 0, bytes.Length);
			接続.Response.Close();
		}

		private (int, string, string) 処理(string メソッド, string パス, NameValueCollection ヘッダー, string 要求本文)
		{
			if (メソッド == "GET" && (パス == "/pages/about_service.html" || パス == "/pages/manual.html"))
			{
				var 見出し = パス.Contains("manual") ? "マニュアル" : "サービスの説明";
				return (200, "text/html", $"<html><head><meta charset=\"utf-8\"><title>{見出し}</title></head><body><h1>{見出し}</h1><p>模擬サーバーのページです。</p></body></html>");
			}
			if (メソッド != "POST" || !パス.StartsWith("/accounting/"))
			{
				return (404, "text/plain", "Not Found");
			}
			if (string.IsNullOrEmpty(ヘッダー["x-api-key"]))
			{
				return (403, "text/plain", "Forbidden");
			}
			var 要求 = string.IsNullOrEmpty(要求本文) ? new JObject() : JObject.Parse(要求本文);
			if (パス == "/accounting/init")
			{
				foreach (var 項目 in new[] { "company_name", "closing_date" })
				{
					if (string.IsNullOrEmpty(要求["company"]?.Value<string>(項目)))
					{
						return エラー("field_missing", $"{項目}がありません", 項目);
					}
				}
				var ID = Guid.NewGuid().ToString("N");
				企業一覧[ID] = new 登録企業 { 認証コード = Guid.NewGuid().ToString("N"), 会社 = 要求["company"] };
				return 正常(new JObject { ["id"] = ID, ["auth_code"] = 企業一覧[ID].認証コード });
			}
			if (!企業一覧.TryGetValue(ヘッダー["CompanyId"] ?? "", out var 企業) || 企業.認証コード != ヘッダー["CompanyAuthCode"])
			{
				return エラー("invalid_company_id", "企業IDまたは認証コードが正しくありません", null);
			}
			switch (パス)
			{
				case "/accounting/touch":
					return 正常(new JObject());
				case "/accounting/companies":
				case "/accounting/companies/companies":
					企業.会社 = 要求["company"];
					return 正常(new JObject());
				case "/accounting/tool/fwk_accounts_convert":
					var 変換後 = 要求["account"]["balances"]
						.GroupBy(科目 => ((string)科目["iid"]).PadLeft(4, '0').Substring(0, 2) + "00")
						.OrderBy(組 => 組.Key, StringComparer.Ordinal)
						.Select(組 => new JObject
						{
							["code"] = 組.Key,
							["carryover"] = 組.Sum(科目 => (long)科目["carryover"]),
							["debit"] = 組.Sum(科目 => (long)科目["debit"]),
							["credit"] = 組.Sum(科目 => (long)科目["credit"]),
							["balance"] = 組.Sum(科目 => (long)科目["balance"]),
						});
					return 正常(new JObject { ["account"] = new JObject { ["balances"] = new JArray(変換後) } });
				case "/accounting/companies/accounts":
					foreach (var 試算表 in 要求["accounts"])
					{
						var 決算日 = 試算表.Value<DateTime>("closing_date").ToString("yyyy-MM-dd");
						企業.試算表[$"{決算日} {試算表["term"]}"] = 試算表;
						Console.WriteLine($"  {決算日} {試算表["term"]} {試算表["balances"].Count()}");
					}
					return 正常(new JObject());
				default:
					return (404, "text/plain", "Not Found");
			}
		}

		private static (int, string, string) 正常(JObject 応答)
		{
			応答.AddFirst(new JProperty("status", 0));
			return (200, "application/json", 応答.ToString());
		}

		private static (int, string, string) エラー(string コード, string メッセージ, string 詳細)
		{
			var 応答 = new JObject
			{
				["status"] = 1,
				["errors"] = new JArray(new JObject { ["code"] = コード, ["message"] = メッセージ, ["detail"] = 詳細 }),
			};
			return (200, "application/json", 応答.ToString());
		}
	}
}
