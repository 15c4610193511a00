namespace TorroRen.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に type 指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスによって使用されるキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TorroRen.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   UAT、Pilot、本番 のいずれもではない場合の既定の
        ///   .NET　リソース に書式設定された文字列を検索します。
        /// </summary>
        public static string ApiKey {
            get {
                return ResourceManager.GetString("ApiKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   デモの場合の既定の .NET　リソース に書式設定された文字列を検索します。
        /// </summary>
        public static string ApiKey_Demo {
            get {
                return ResourceManager.GetString("ApiKey_Demo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   暗号化鍵 に類似した書式設定された文字列を検索します。
        /// </summary>
        public static string EncryptionKey {
            get {
                return ResourceManager.GetString("EncryptionKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   UAT、Pilot、本番 のいずれもではない場合の既定の
        ///   .NET　参照 に書式設定された文字列を検索します。
        /// </summary>
        public static string FGServer {
            get {
                return ResourceManager.GetString("FGServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   デモの場合の既定の .NET　参照 に書式設定された文字列を検索します。
        /// </summary>
        public static string FGServer_Demo {
            get {
                return ResourceManager.GetString("FGServer_Demo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   FW経理本体プロセス名 に類似した書式設定された文字列を検索します。
        /// </summary>
        public static string FW経理本体プロセス名 {
            get {
                return ResourceManager.GetString("FW経理本体プロセス名", resourceCulture);
            }
        }
        
        /// <summary>
        ///   FW経理本体モジュール名 に類似した書式設定された文字列を検索します。
        /// </summary>
        public static string FW経理本体モジュール名 {
            get {
                return ResourceManager.GetString("FW経理本体モジュール名", resourceCulture);
            }
        }
        
        /// <summary>
        ///   FW連携Exeファイル名 に類似した書式設定された文字列を検索します。
        /// </summary>
        public static string FW連携Exeファイル名 {
            get {
                return ResourceManager.GetString("FW連携Exeファイル名", resourceCulture);
            }
        }
        
        /// <summary>
        ///   UAT、Pilot、本番 のいずれもではない場合の既定の
        ///   .NET　会社情報取得 に書式設定された文字列を検索します。
        /// </summary>
        public static string KaiInfo {
            get {
                return ResourceManager.GetString("KaiInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   UAT、Pilot、本番 のいずれもではない場合の既定の
        ///   .NET　オファー表記更新間隔（分） に書式設定された文字列を検索します。
        /// </summary>
        public static string OfferInterval {
            get {
                return ResourceManager.GetString("OfferInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   デモの場合の既定の .NET　オファー表記更新間隔（分） に書式設定された文字列を検索します。
        /// </summary>
        public static string OfferInterval_Demo {
            get {
                return ResourceManager.GetString("OfferInterval_Demo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   UAT、Pilot、本番 のいずれもではない場合の既定の
        ///   .NET　アカウント状況取得 に書式設定された文字列を検索します。
        /// </summary>
        public static string RgInfo {
            get {
                return ResourceManager.GetString("RgInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   UAT、Pilot、本番 のいずれもではない場合の既定の
        ///   .NET　参照 に書式設定された文字列を検索します。
        /// </summary>
        public static string RGServer {
            get {
                return ResourceManager.GetString("RGServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   デモの場合の既定の .NET　参照 に書式設定された文字列を検索します。
        /// </summary>
        public static string RGServer_Demo {
            get {
                return ResourceManager.GetString("RGServer_Demo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (アイコン) に類似した System.Drawing.Icon 型のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Icon RoseGarden {
            get {
                object obj = ResourceManager.GetObject("RoseGarden", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   UAT、Pilot、本番 のいずれもではない場合の既定の
        ///   .NET　行ログ取得（true／false） に書式設定された文字列を検索します。
        /// </summary>
        public static string RxLogEnable {
            get {
                return ResourceManager.GetString("RxLogEnable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   デモの場合の既定の .NET　行ログ取得（true／false） に書式設定された文字列を検索します。
        /// </summary>
        public static string RxLogEnable_Demo {
            get {
                return ResourceManager.GetString("RxLogEnable_Demo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   UAT、Pilot、本番 のいずれもではない場合の既定の
        ///   .NET　「運用タイトル」のフル名 に書式設定された文字列を検索します。
        /// </summary>
        public static string ServiceExplanation {
            get {
                return ResourceManager.GetString("ServiceExplanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   デモの場合の既定の .NET　「運用タイトル」のフル名 に書式設定された文字列を検索します。
        /// </summary>
        public static string ServiceExplanation_Demo {
            get {
                return ResourceManager.GetString("ServiceExplanation_Demo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Shiwake に類似した書式設定された文字列を検索します。
        /// </summary>
        public static string Shiwake {
            get {
                return ResourceManager.GetString("Shiwake", resourceCulture);
            }
        }
        
        /// <summary>
        ///   UAT、Pilot、本番 のいずれもではない場合の既定の
        ///   .NET　お問合せ先 に書式設定された文字列を検索します。
        /// </summary>
        public static string SupportType {
            get {
                return ResourceManager.GetString("SupportType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   デモの場合の既定の .NET　お問合せ先 に書式設定された文字列を検索します。
        /// </summary>
        public static string SupportType_Demo {
            get {
                return ResourceManager.GetString("SupportType_Demo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   オファー表記 に類似した書式設定された文字列を検索します。
        /// </summary>
        public static string オファー表記 {
            get {
                return ResourceManager.GetString("オファー表記", resourceCulture);
            }
        }
        
        /// <summary>
        ///   オファー通知タイトル に類似した書式設定された文字列を検索します。
        /// </summary>
        public static string オファー通知タイトル {
            get {
                return ResourceManager.GetString("オファー通知タイトル", resourceCulture);
            }
        }
        
        /// <summary>
        ///   仕訳受領ファイル名 に類似した書式設定された文字列を検索します。
        /// </summary>
        public static string 仕訳受領ファイル名 {
            get {
                return ResourceManager.GetString("仕訳受領ファイル名", resourceCulture);
            }
        }
        
        /// <summary>
        ///   会社情報受領ファイル名 に類似した書式設定された文字列を検索します。
        /// </summary>
        public static string 会社情報受領ファイル名 {
            get {
                return ResourceManager.GetString("会社情報受領ファイル名", resourceCulture);
            }
        }
        
        /// <summary>
        ///   会社情報変更表記 に類似した書式設定された文字列を検索します。
        /// </summary>
        public static string 会社情報変更表記 {
            get {
                return ResourceManager.GetString("会社情報変更表記", resourceCulture);
            }
        }
        
        /// <summary>
        ///   会社情報変更通知タイトル に類似した書式設定された文字列を検索します。
        /// </summary>
        public static string 会社情報変更通知タイトル {
            get {
                return ResourceManager.GetString("会社情報変更通知タイトル", resourceCulture);
            }
        }
        
        /// <summary>
        ///   業種_JALVODEX_変換 に類似した書式設定された文字列を検索します。
        /// </summary>
        public static string 業種_JALVODEX_変換 {
            get {
                return ResourceManager.GetString("業種_JALVODEX_変換", resourceCulture);
            }
        }
        
        /// <summary>
        ///   設定ファイル名 に類似した書式設定された文字列を検索します。
        /// </summary>
        public static string 設定ファイル名 {
            get {
                return ResourceManager.GetString("設定ファイル名", resourceCulture);
            }
        }
        
        /// <summary>
        ///   UAT、Pilot、本番 のいずれもではない場合の既定の
        ///   .NET　試算表更新間隔 に書式設定された文字列を検索します。
        /// </summary>
        public static string 試算表更新間隔 {
            get {
                return ResourceManager.GetString("試算表更新間隔", resourceCulture);
            }
        }
        
        /// <summary>
        ///   デモの場合の既定の .NET　試算表更新間隔 に書式設定された文字列を検索します。
        /// </summary>
        public static string 試算表更新間隔_Demo {
            get {
                return ResourceManager.GetString("試算表更新間隔_Demo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   起動ブラウザ名 に類似した書式設定された文字列を検索します。
        /// </summary>
        public static string 起動ブラウザ名 {
            get {
                return ResourceManager.GetString("起動ブラウザ名", resourceCulture);
            }
        }
        
        /// <summary>
        ///   都道府県_市区町村_JALVODEX_変換 に類似した書式設定された文字列を検索します。
        /// </summary>
        public static string 都道府県_市区町村_JALVODEX_変換 {
            get {
                return ResourceManager.GetString("都道府県_市区町村_JALVODEX_変換", resourceCulture);
            }
        }
    }
}
