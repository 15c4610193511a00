/*
 * Starts a loop when constructed that checks once a second whether FW経理連携.IsFW経理稼働中 is still true,
 * and closes the given main window as soon as it reads false. A log entry is written when the loop
 * starts, when the stop is detected, and when the loop exits. Cancellation during the wait ends
 * the loop without an error.
 */
namespace TorroRen
{
    using System;

    public class FWK稼働確認スレッド : バックグラウンドタスク共通
    {
        public FWK稼働確認スレッド(MainWindow メインウィンド)
        {
            開始(メインウィンド);
        }

        protected void 開始(MainWindow メインウィンド)
        {
            タスク起動(async () =>
            {
                ログファイル.受信ログ記録();
                try
                {
                    while (!タスク停止要求)
                    {
                        // Passing 中断トークン makes a cancel end the wait at once with
                        // TaskCanceledException, which the empty catch turns into a normal exit.
                        await System.Threading.Tasks.Task.Delay(1000, 中断トークン);
                        if (!TorroRen.FW経理連携.IsFW経理稼働中)
                        {
							ログファイル.受信ログ記録();
							メインウィンドを閉じる(メインウィンド);
                            break;
                        }
                    }
                }
                catch (System.Threading.Tasks.TaskCanceledException)
                {
                }
                ログファイル.受信ログ記録();
            });
        }
        protected void メインウィンドを閉じる(MainWindow メインウィンド)
        {
            // Invoke runs Close on the window's own dispatcher thread and blocks until it
            // finishes, since the loop body may run on another thread.
            メインウィンド.Dispatcher.Invoke(() =>
            {
                メインウィンド.Close();
            });
        }
    }
}
