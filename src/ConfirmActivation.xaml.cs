using System;
using System.Windows;
using System.Windows.Controls;

namespace TorroRen
{
    /// <summary>
    /// ConfirmActivation.xaml の相互作用ロジック
    /// </summary>
    public partial class ConfirmActivation : Window
    {
        #region ウィンドウ本体
        public ConfirmActivation()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The explanation page loads only once the window is shown, not in the constructor.
            ExplanationHolder.Navigate(説明文URL);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // OKボタンが押された場合、ダイアログの結果をtrueにして閉じる
            this.DialogResult = true;
            Close();
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// アプリの状態を設定する。又は、値を返す。
        /// </summary>
        public アプリ設定.有効無効コード アプリ状態
        {
            // Only an explicit tick on NotUseAdviser means 無効; if neither radio button is checked,
            // the getter reports 有効.
            get => NotUseAdviser.IsChecked != true ? アプリ設定.有効無効コード.有効 : アプリ設定.有効無効コード.無効;
            set
            {
                // 未設定 is shown as "use" preselected.
                if (value == アプリ設定.有効無効コード.未設定 || value == アプリ設定.有効無効コード.有効)
                {
                    UseAdviser.IsChecked = true;
                    NotUseAdviser.IsChecked = false;
                }
                else
                {
                    UseAdviser.IsChecked = false;
                    NotUseAdviser.IsChecked = true;
                }
            }
        }

        public string 説明文URL => RoseGardenAPI.接続先URL("/pages/about_service.html");
        #endregion

        #region static メソッド
        /// <summary>
        /// 機能を有効にするかどうかをユーザーに確認する。
        /// </summary>
        /// <param name="状態"></param>
        /// <returns></returns>
        public static アプリ設定.有効無効コード 機能有効化確認(アプリ設定 状態)
        {
            // 未設定 is kept as it is: the window shows it as "use", a first activation is stamped,
            // and closing with X leaves it unset.
            アプリ設定.有効無効コード 初期値 = 状態.アプリ状態;

            // ウィンドウのインスタンス化、プロパティへの初期値の設定
            ConfirmActivation confirmActivation = new ConfirmActivation
            {
                アプリ状態 = 初期値,
                Topmost = true,
                SizeToContent = SizeToContent.Height
            };
            // ウィンドウをモーダルにて表示させ、OKで閉じた時はDialogResultがTrueで、アプリ状態をチェックして値をアプリ設定と実行環境情報に設定する。
            if (confirmActivation.ShowDialog() == true)
            {
                if (confirmActivation.アプリ状態 == アプリ設定.有効無効コード.有効)
                {
                    実行環境情報.アプリ状態 = アプリ設定.有効無効コード.有効;
                    // The activation time is stamped only on a change from unset or disabled to
                    // enabled; re-confirming an enabled state keeps the earlier timestamp.
                    if (初期値 != アプリ設定.有効無効コード.有効)
                        実行環境情報.アプリ有効化日時UTC = DateTime.UtcNow;
                }
                else
                {
                    実行環境情報.アプリ状態 = アプリ設定.有効無効コード.無効;
                    // Declining clears the activation time and schedules the next check, so the
                    // question is asked again later.
                    実行環境情報.アプリ有効化日時UTC = null;
                    実行環境情報.設定情報.アプリ設定.次回確認日時を設定(); // アプリ無効設定時に、次回確認を直ちに行うため。
                }
            }
            else
            {
                // ウインドウをXで閉じた場合、もとのままの値にしておく。
                実行環境情報.アプリ状態 = 初期値;
            }
            // いずれの場合も、アプリ設定に差異があれば保存する。
            実行環境情報.設定情報保存();
            // Returns the stored state rather than the dialog's choice, so closing with X yields
            // the initial value.
            return 実行環境情報.アプリ状態 ;
        }
        #endregion
        #region event
        private void Manual_Button_Click(object sender, RoutedEventArgs e)
        {
            // マニュアルを表示する
            RoseGardenAPI.マニュアルの表示();
        }
        #endregion

    }
}
