/*
 * Runs the startup checks that decide whether the application keeps running, and stores what it
 * learns in the shared 実行環境情報 settings. It logs the command-line arguments first. It then shuts
 * down if another process with the same name exists or the arguments fail validation. Validation
 * resolves the target year folder and takes its parent as the accounting data folder. It then
 * finds the latest year folder there, reads that year's company info and checks its industry type
 * against the configured supported list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security;
using System.Windows;

namespace TorroRen
{
    public partial class App : Application
    {
        /// <summary>
        /// Copies a process's id, machine name and name into plain properties so they can be passed
        /// to the log.
        /// </summary>
        private class プロセス情報
        {
            public プロセス情報() { }
            public プロセス情報(Process process)
            {
                Id = process.Id;
                MachineName = process.MachineName;
                ProcessName = process.ProcessName;
            }
            public int Id { get; set; }
            public string MachineName { get; set; }
            public string ProcessName { get; set; }
        }
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // アプリケーション起動時に実行する処理。ここから始める
            string[] 起動パラメータ = Environment.GetCommandLineArgs();
            ログファイル.受信ログ記録("(起動パラメータ)", new 起動時情報ログ用()
            {
                Mode = 実行環境情報.動作モード,
                Args = 起動パラメータ,
            });

            // The process check runs first, so when another instance exists the arguments are
            // never parsed. Otherwise the app shuts down only when parameter handling returns
            // false.
            if (Is別プロセスで起動中() || !起動パラメータ受領処理(起動パラメータ))
            {
                this.Shutdown();
            }
        }

        private static bool 起動パラメータ受領処理(string[] 起動パラメータ)
        {
            try
            {
                // A null array counts as length zero. Element 0 is the executable path, so two
                // user-supplied values (folder and password) are required.
                if ((起動パラメータ?.Length ?? 0) < 3)
                {
                    throw new ArgumentException("起動パラメーターが指定されていません");
                }
                実行環境情報.起動パス = 起動パラメータ[0];
                // GetFullPath resolves a relative path against the current directory. Its
                // argument, security, unsupported-format and too-long errors are all handled by
                // the catches below.
                実行環境情報.対象年度フォルダー = Path.GetFullPath(起動パラメータ[1]);
                実行環境情報.ワンタイムパスワード = 起動パラメータ[2];
                if (string.IsNullOrEmpty(実行環境情報.対象年度フォルダー))
                {
                    throw new ArgumentException("対象年度フォルダーが指定されていません");
                }
                else if (string.IsNullOrEmpty(実行環境情報.ワンタイムパスワード))
                {
                    throw new ArgumentException("ワンタイムパスワードが指定されていません");
                }
                else if (!Directory.Exists(実行環境情報.対象年度フォルダー))
                {
                    throw new ArgumentException($"\"{実行環境情報.対象年度フォルダー}\"は存在しません");
                }
                // The parent of the target folder, e.g. D:\Acct\FY1 gives D:\Acct, is where the
                // latest year folder is looked up.
                実行環境情報.会計データフォルダー = Path.GetDirectoryName(実行環境情報.対象年度フォルダー);

                実行環境情報.最新年度フォルダー = FW経理連携.最新年度フォルダー取得(実行環境情報.会計データフォルダー);
                if (実行環境情報.最新年度フォルダー == null)
                {
                    throw new DirectoryNotFoundException($"\"{実行環境情報.会計データフォルダー}\"の下に年度フォルダーが見つかりません");
                }
                実行環境情報.最新会社情報 = FW経理連携.会社情報読み取り(実行環境情報.最新年度フォルダー, null);
                if (!対応業種確認(実行環境情報.最新会社情報.FW業種))
                {
                    throw new PlatformNotSupportedException($"「{実行環境情報.最新会社情報.FW業種 }」はサポートされません");
                }
                return true;
            }
            catch (ArgumentException 引数例外)
            {
                ログファイル.受信ログ記録("", 引数例外);
            }
            catch (SecurityException セキュリティ例外)
            {
                ログファイル.受信ログ記録("", セキュリティ例外);
            }
            catch (PlatformNotSupportedException プラットフォーム例外)
            {
                ログファイル.受信ログ記録("", プラットフォーム例外);
            }
            catch (NotSupportedException サポート対象外例外)
            {
                ログファイル.受信ログ記録("", サポート対象外例外);
            }
            catch (PathTooLongException パス長エラー)
            {
                ログファイル.受信ログ記録("", パス長エラー);
            }
            catch (DirectoryNotFoundException ディレクトリ無し例外)
            {
                ログファイル.受信ログ記録("", ディレクトリ無し例外);
            }
            return false;
        }

        /// <summary>
        /// The current process is itself among the processes sharing its name, so only an entry
        /// with a different Id counts as another instance.
        /// </summary>
        private bool Is別プロセスで起動中()
        {
            Process 自分 = Process.GetCurrentProcess();
            ログファイル.受信ログ記録("（自分のプロセス）", new プロセス情報(自分));
            Process[] 全プロセス = Process.GetProcessesByName(自分.ProcessName);
            List<プロセス情報> 同名プロセス情報リスト = new List<プロセス情報>();
            bool 自分以外が存在した = false;
            foreach (Process 同名プロセス in 全プロセス)
            {
                同名プロセス情報リスト.Add(new プロセス情報(同名プロセス));
                if (同名プロセス.Id != 自分.Id)
                {
                    自分以外が存在した = true;
                }
            }
            ログファイル.受信ログ記録($"（{自分.ProcessName}と同名プロセスの一覧）", 同名プロセス情報リスト);
            return 自分以外が存在した;
        }

        private static bool 対応業種確認(FW業種 対象業種)
        {
            // The setting holds comma-separated enum names; when it is missing or empty, only 法人
            // is accepted.
            string 対応業種Text = 実行環境情報.設定取得("SupportType");
            if (string.IsNullOrEmpty(対応業種Text))
            {
                return 対象業種 == FW業種.法人;
            }
            foreach (string 対応業種文字列 in 対応業種Text.Split(','))
            {
                try
                {
                    // Each entry is trimmed, so "法人, X" matches both names. An entry that does not
                    // parse is skipped rather than failing the whole check.
                    if ((FW業種)Enum.Parse(typeof(FW業種), 対応業種文字列.Trim()) == 対象業種)
                        return true;
                }
                catch (FormatException) { }
                catch (ArgumentException) { }
                catch (KeyNotFoundException) { }
            }
            return false;
        }
    }
}
