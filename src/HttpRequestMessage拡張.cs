/*
 * Adds company credential headers (CompanyId, CompanyAuthCode) and a Bearer Authorization header
 * to outgoing requests. Each public overload on HttpRequestMessage forwards to a private overload
 * that works on request.Headers.
 */
namespace TorroRen
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Windows;
    using Newtonsoft.Json;

    public static class HttpRequestMessage拡張
    {
        /// <summary>
        /// Reads the pair from 設定情報.FTG企業ID and FTG認証コード, which MainWindow fills after 会社情報登録.
        /// </summary>
        public static void 認証情報設定(this HttpRequestMessage request, 設定情報 設定情報)
        {
            request.認証情報設定(設定情報.FTG企業ID, 設定情報.FTG認証コード);
        }

        public static void 認証情報設定(this HttpRequestMessage request, string 企業ID, string 認証コード)
        {
            認証情報設定(request.Headers, 企業ID, 認証コード);
        }
        /// <summary>
        /// HttpHeaders.Add appends rather than replaces, so calling this twice on one request sends
        /// each header with two values.
        /// </summary>
        private static void 認証情報設定(this HttpHeaders headers, string 企業ID, string 認証コード)
        {
            headers.Add("CompanyId", 企業ID);
            headers.Add("CompanyAuthCode", 認証コード);
        }

        public static void アクセストークン設定(this HttpRequestMessage request, string アクセストークン)
        {
            アクセストークン設定(request.Headers, アクセストークン);
        }
        private static void アクセストークン設定(this HttpHeaders headers, string アクセストークン)
        {
            try
            {
                headers.Add("Authorization", $"Bearer {アクセストークン}");
            }
            catch (Exception)
            {
            }
        }
    }
}
