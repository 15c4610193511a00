/*
 * WPF dialog for viewing and editing a company's industry, employee count, postal code,
 * prefecture, municipality and street address. The static 会社情報入力 prepares a starting 会社情報, shows
 * the window modally, and on OK builds a new instance from the controls. Otherwise it returns
 * null. Window_Loaded fills the lists and then copies the starting data into the controls. Every
 * edit or selection handler re-runs コントロール有効制御, which enables the register button only while all
 * fields pass validation.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace TorroRen
{
    /// <summary>
    /// CompanyInfo.xaml の相互作用ロジック
    /// </summary>
    public partial class CompanyInfo : Window
    {
        // プロパティ

        /// <summary>
        /// 再設定フラグ - falseなら今回はその他設定へ回った場合
        /// </summary>
        public bool 再設定 { get; set; } = false;

        /// <summary>
        /// 会社情報の初期値
        /// </summary>
        public 会社情報? 会社情報 { get; set; } = null;


        /// <summary>
        /// 入力内容を会社情報インスタンスに反映する
        /// </summary>
        /// <returns>新会社情報インスタンス</returns>
        private 会社情報? 入力内容取得()
        {
            // The copy constructor carries over fields not set here from the starting data.
            // Convert.ToInt32 can rely on the text parsing, because the register button is enabled
            // only while is社員数Valid accepts the current text.
            return new 会社情報(会社情報)
            {
                業種コード = (業種.SelectedItem as 日本標準産業分類.中分類)?.中分類コード,
                業種名 = (業種.SelectedItem as 日本標準産業分類.中分類)?.中分類名,
                社員数 = Convert.ToInt32(社員数.Text),
                郵便番号1 = 郵便番号1.Text,
                郵便番号2 = 郵便番号2.Text,
                都道府県と市区町村 = 市区町村.SelectedItem as JIS都道府県.市区町村,
                町名 = 町名.Text
            };
        }

        /// <summary>
        /// コントロールに会社情報の内容を表示させる
        /// </summary>
        private void 入力内容表示()
        {
            // A missing or non-positive count is shown as an empty box, which keeps the register
            // button disabled until a count is typed.
            int 社員数値 = 会社情報?.社員数 ?? 0;
            // The company name is appended to the existing header text, so this method is meant to
            // run once per window.
            会社情報枠.Header = 会社情報枠.Header?.ToString() + " - " + 会社情報?.会社名;
            業種.SelectedItem = 日本標準産業分類.中分類検索(会社情報?.業種コード);
            社員数.Text = 社員数値 <= 0 ? string.Empty : 社員数値.ToString();
            郵便番号1.Text = 会社情報?.郵便番号1 ?? "";
            郵便番号2.Text = 会社情報?.郵便番号2 ?? "";
            都道府県.SelectedItem = JIS都道府県.都道府県コード検索(会社情報?.都道府県コード);
            // The municipality is set after the prefecture because 市区町村リスト更新, run from
            // 都道府県_SelectionChanged, replaces the municipality list and selects its first entry.
            市区町村.SelectedItem = JIS都道府県.市区町村コード検索(会社情報?.市区町村コード);
            町名.Text = 会社情報?.町名;
        }

        /// <summary>
        /// 入力データの市区町村コンボボックスを都道府県の値に合わせて修正する
        /// </summary>
        protected void 市区町村リスト更新()
        {
            JIS都道府県.都道府県? 選択都道府県 = 都道府県.SelectedItem as JIS都道府県.都道府県;
            市区町村.ItemsSource = JIS都道府県.市区町村一覧(選択都道府県?.都道府県コード);
            // The first municipality of the new prefecture is selected, so the previous choice is
            // never kept across a prefecture change.
            市区町村.SelectedIndex = 0;
        }

        /// <summary>
        /// 入力データの状態により各コンポーネントの有効性を制御する
        /// </summary>
        protected void コントロール有効制御()
        {
            // 業種、会社情報入力欄は常に有効
            会社情報枠.IsEnabled = true;
            // 登録ボタンは入力内容が正しければ有効
            bool 登録可能 = is社員数Valid() &&
                is郵便番号Valid() &&
                業種.SelectedIndex >= 0 &&
                都道府県.SelectedIndex >= 0 &&
                市区町村.SelectedIndex >= 0 &&
                !string.IsNullOrEmpty(町名.Text);
            // For example, a count of "10", postal parts "123" and "4567", selected lists and a
            // non-empty street name enable the button. Clearing any one of them disables it again.
            登録ボタン.IsEnabled = 登録可能;
            // 編集中のデータをキャンセルできるように有効にしておく
            キャンセル.IsEnabled = true;
        }


        /// <summary>
        /// コンポーネントを初期化する
        /// </summary>
        public CompanyInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Window表示時の処理、業種と都道府県を初期化し、入力内容を表示し、入力内容の有効性を表示する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The lists must be filled before 入力内容表示, because its lookups can only select items
            // that are already in the lists.
            業種.ItemsSource = 日本標準産業分類.中分類一覧();
            業種.SelectedIndex = 0;
            都道府県.ItemsSource = JIS都道府県.都道府県一覧();
            都道府県.SelectedIndex= 0;
            // This fills the municipality list for the first prefecture before the stored values
            // are shown.
            市区町村リスト更新();
            入力内容表示();
            // The cancel button's caption depends on whether this is a re-setting or a first-time
            // prompt.
            キャンセル.Content = 再設定 ? "キャンセル" : "今は設定しない";
            コントロール有効制御();
            業種.Focus();
        }

        /// <summary>
        /// 登録ボタンが押されたら、OKでClose
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 登録ボタン_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult to true makes ShowDialog return true, which is what lets 会社情報入力
            // read the entered values.
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// 「キャンセル」が押されたら、入力内容を破棄してCloseする
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void キャンセル_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// 会社名が編集されたらコントロールの有効性を判定する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 会社名_TextChanged(object sender, TextChangedEventArgs e)
        {
            コントロール有効制御();
        }

        /// <summary>
        /// 業種が選択されたらコントロールの有効性を判定する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 業種_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            コントロール有効制御();
        }

        /// <summary>
        /// 社員数が編集されたらコントロールの有効性を判定する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 社員数_TextChanged(object sender, TextChangedEventArgs e)
        {
            コントロール有効制御();
        }

        /// <summary>
        /// 都道府県が選択されたら、市区町村リストを更新してコントロールの有効性を判定する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 都道府県_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            市区町村リスト更新();
            コントロール有効制御();
        }

        /// <summary>
        /// 市区町村が選択されたらコントロールの有効性を判定する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 市区町村_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            コントロール有効制御();
        }


        /// <summary>
        /// 会社情報表示・編集ダイアログを開く
        /// </summary>
        /// <param name="設定"></param>
        /// <param name="最新会社情報"></param>
        /// <param name="再設定"></param>
        /// <returns></returns>
        public static 会社情報? 会社情報入力(設定情報 設定, 会社情報? 最新会社情報, bool 再設定)
        {
            // The latest company info is the base. The stored settings, when present, override
            // only the industry and the employee count.
            会社情報 初期会社情報 = new(最新会社情報);
            会社情報? DB会社情報 = 設定?.会社情報;
            if (DB会社情報 != null)
            {
                初期会社情報.業種コード = DB会社情報.業種コード;
                初期会社情報.業種名 = DB会社情報.業種名;
                初期会社情報.社員数 = DB会社情報.社員数;
            }

            CompanyInfo companyInfo = new()
            {
                再設定 = 再設定,
                会社情報 = 初期会社情報
            };
            // A null ShowDialog result counts as false. The controls still hold their values after
            // Close, so 入力内容取得 can read them here.
            return companyInfo.ShowDialog().GetValueOrDefault() ? companyInfo.入力内容取得() : null;
        }


        /// <summary>
        /// 社員数が数値であることを検査する
        /// </summary>
        /// <returns></returns>
        private bool is社員数Valid()
        {
            // An empty box is rejected before parsing.
            if (社員数.Text.Length == 0) return false;
            int 数 = 0;
            try
            {
                // Text that does not parse falls back to 0 and is then rejected. For example,
                // "abc" raises FormatException and "99999999999" raises OverflowException.
                数 = int.Parse(社員数.Text);
            }
            catch (ArgumentException)
            {
                数 = 0;
            }
            catch (FormatException)
            {
                数 = 0;
            }
            catch (OverflowException)
            {
                数 = 0;
            }
            // Only counts of 1 or more pass, so "0" and "-5" are both invalid.
            if (数 <= 0) return false;
            return true;
         }

        /// <summary>
        /// 郵便番号を編集したら、コントロール連動処理を呼ぶ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 郵便番号1_TextChanged(object sender, TextChangedEventArgs e)
        {
            コントロール有効制御();
        }

        /// <summary>
        /// 郵便番号を編集したら、コントロール連動処理を呼ぶ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 郵便番号2_TextChanged(object sender, TextChangedEventArgs e)
        {
            コントロール有効制御();
        }

        /// <summary>
        /// 郵便番号コントロールを調べる
        /// </summary>
        /// <returns></returns>
        private bool is郵便番号Valid()
        {
            // 最低3桁に満たなければ無効
            if (郵便番号1.Text.Length < 3) return false;
            // 下4桁に満たなければ無効
            if (郵便番号2.Text.Length < 4) return false;
            // 有効桁が入ればOK
            return true;
        }

        /// <summary>
        /// 番地以降を編集したら、コントロール連動処理を呼ぶ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 町名_TextChanged(object sender, TextChangedEventArgs e)
        {
            コントロール有効制御();
        }

        /// <summary>
        /// 数字以外を取り除き全角数字を半角にしてから、コントロール連動処理を呼び出す
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NumericInput_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox? widget = sender as TextBox;
            if (widget != null)
            {
                // Only ASCII digits and full-width digits survive; everything else is dropped. For
                // example, "１２3-" becomes "123".
                char[] text = widget.Text.ToCharArray();
                string number = "";
                foreach (char single in text)
                {
                    // Full-width digits are mapped by offset: '３' minus '０' is 3, and adding '0'
                    // gives '3'.
                    if ('0' <= single && single <= '9') number += single;
                    else if ('０' <= single && single <= '９') number += (char)(single - '０' + '0');
                }
                // The text is reassigned only when something changed, which avoids an extra
                // TextChanged round when the input was already clean.
                if (widget.Text != number) widget.Text = number;
            }
            // Validation runs even when the sender is not a TextBox, so the register button still
            // reflects the current input.
            コントロール有効制御();
        }
    }
}
