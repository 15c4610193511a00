/*
 * Runs the window's startup sequence in order: the activation check, then confirming or creating
 * the company registration, then syncing changed company data, then sending trial balances now and
 * again on a DispatcherTimer. All state lives in the shared 実行環境情報.設定情報, which is saved after each
 * successful server step. A server error or HttpRequestException ends Window_Loaded before the
 * timer exists, so nothing is sent periodically in that session.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace TorroRen
{
	/// <summary>
	/// MainWindow.xaml の相互作用ロジック。利用確認、会社登録、会社情報の更新、試算表の送信を順に行う
	/// </summary>
	public partial class MainWindow : Window
	{
		private FWK稼働確認スレッド FWK稼働確認;
		private DispatcherTimer 試算表送信タイマー;

		public MainWindow()
		{
			InitializeComponent();
		}

		private async void Window_Loaded(object sender, RoutedEventArgs e)
		{
			Title = 実行環境情報.設定取得("ServiceExplanation");
			FWK稼働確認 = new FWK稼働確認スレッド(this);

			var 設定情報 = 実行環境情報.設定情報;
			if (設定情報.アプリ状態 == アプリ設定.有効無効コード.未設定 || 設定情報.次回確認日時UTC <= DateTime.UtcNow)
			{
				ConfirmActivation.機能有効化確認(設定情報.アプリ設定);
			}
			if (設定情報.アプリ状態 != アプリ設定.有効無効コード.有効)
			{
				Close();
				return;
			}

			try
			{
				if (設定情報.Is企業登録済み)
				{
					var 確認結果 = await FintechGardenAPI.会社情報登録確認(設定情報);
					var エラーコード = 確認結果.エラー?.FirstOrDefault()?.コード;
					// These two codes mean the stored company is unknown to the server. The
					// credentials are cleared and saved, and the branch below registers the
					// company again in the same run.
					if (エラーコード == FintechGardenAPI.Error_invalid_company_id || エラーコード == FintechGardenAPI.Error_id_not_found)
					{
						設定情報.未登録状態にする();
						実行環境情報.設定情報保存();
					}
					else if (Isエラー表示(確認結果.エラー))
					{
						return;
					}
				}
				if (!設定情報.Is企業登録済み)
				{
					var 入力会社情報 = CompanyInfo.会社情報入力(設定情報, 実行環境情報.最新会社情報, false);
					// Null means the input dialog was cancelled, which closes the window.
					if (入力会社情報 == null)
					{
						Close();
						return;
					}
					設定情報.会社情報 = 入力会社情報;
					var 登録結果 = await FintechGardenAPI.会社情報登録(設定情報);
					if (Isエラー表示(登録結果.エラー))
					{
						return;
					}
					設定情報.FTG企業ID = 登録結果.企業ID;
					設定情報.FTG認証コード = 登録結果.認証コード;
					実行環境情報.設定情報保存();
				}

				var 最新会社情報 = 実行環境情報.最新会社情報;
				// On 差異なし nothing happens. On 確認必要差異 the user edits the data in the dialog first.
				// On 確認不要差異 the name, dates and FWK会社情報 are copied without asking.
				switch (最新会社情報.FWK会社情報.差分検出(設定情報.会社情報.FWK会社情報))
				{
					case FWK会社情報.差分区分.確認必要差異:
						MessageBox.Show(Properties.Resources.会社情報変更表記, Properties.Resources.会社情報変更通知タイトル);
						var 変更会社情報 = CompanyInfo.会社情報入力(設定情報, 最新会社情報, true);
						if (変更会社情報 != null)
						{
							設定情報.会社情報 = 変更会社情報;
							await 会社情報更新(設定情報);
						}
						break;
					case FWK会社情報.差分区分.確認不要差異:
						設定情報.会社情報.会社名 = 最新会社情報.会社名;
						設定情報.会社情報.創業日UTC = 最新会社情報.創業日UTC;
						設定情報.会社情報.決算日UTC = 最新会社情報.決算日UTC;
						設定情報.会社情報.FWK会社情報 = 最新会社情報.FWK会社情報;
						await 会社情報更新(設定情報);
						break;
				}
			}
			catch (HttpRequestException 通信例外)
			{
				通信エラー表示(通信例外);
				return;
			}

			// The interval is in minutes. For example, with an interval of 60 and a last send 50
			// minutes ago, nothing is sent now, and the first Tick still comes 60 minutes after
			// loading.
			var 更新間隔 = TimeSpan.FromMinutes(Convert.ToInt32(実行環境情報.設定取得("試算表更新間隔")));
			var 送信日時 = 設定情報.会計データ情報.試算表送信日時UTC;
			if (送信日時 == null || 送信日時 + 更新間隔 <= DateTime.UtcNow)
			{
				await 試算表送信();
			}
			試算表送信タイマー = new DispatcherTimer { Interval = 更新間隔 };
			試算表送信タイマー.Tick += async (タイマー, 引数) => await 試算表送信();
			試算表送信タイマー.Start();
		}

		private void Window_Closed(object sender, EventArgs e)
		{
			試算表送信タイマー?.Stop();
			FWK稼働確認?.タスク停止();
		}

		/// <summary>
		/// 会社情報を更新し、エラーがなければ設定を保存する
		/// </summary>
		private async Task 会社情報更新(設定情報 設定情報)
		{
			var 更新結果 = await FintechGardenAPI.会社情報更新(設定情報);
			if (!Isエラー表示(更新結果.エラー))
			{
				実行環境情報.設定情報保存();
			}
		}

		/// <summary>
		/// すべての会計年度の試算表を送信し、送信日時を保存する
		/// </summary>
		private async Task 試算表送信()
		{
			var 設定情報 = 実行環境情報.設定情報;
			try
			{
				// Years whose 残高試算表 is null are skipped. An HttpRequestException leaves 試算表送信日時UTC
				// unchanged, so the next call sends every year again.
				foreach (var 年度 in FW経理連携.情報読み取り(実行環境情報.会計データフォルダー, 実行環境情報.最新会社情報, 設定情報))
				{
					if (年度.残高試算表 != null)
					{
						await FintechGardenAPI.試算表登録(設定情報, 年度.残高試算表);
					}
				}
			}
			catch (HttpRequestException 通信例外)
			{
				通信エラー表示(通信例外);
				return;
			}
			設定情報.会計データ情報.試算表送信日時UTC = DateTime.UtcNow;
			実行環境情報.設定情報保存();
			状態表示.Text = $"{設定情報.会社情報.会社名}　試算表送信 {DateTime.Now:yyyy/MM/dd HH:mm}";
		}

		private bool Isエラー表示(ApiCommon.APIエラー情報[] エラー)
		{
			// Null and empty arrays both count as no error.
			if ((エラー?.Length ?? 0) == 0)
			{
				return false;
			}
			状態表示.Text = string.Join(Environment.NewLine, エラー.Select(e => e.メッセージ));
			return true;
		}

		private void 通信エラー表示(HttpRequestException 通信例外)
		{
			ログファイル.受信ログ記録("", 通信例外);
			状態表示.Text = 通信例外.Message;
		}
	}
}
