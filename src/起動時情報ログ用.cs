/*
 * Carries the startup mode and arguments for JSON logging, storing the mode as text; Mode reads
 * "デモ" as デモ and any other text, including null, as 正規.
 */
using Newtonsoft.Json;

namespace TorroRen
{
	/// <summary>
	/// 起動時ログ出力用ヘルパーオブジェクト
	/// </summary>
	public class 起動時情報ログ用
	{
		[JsonProperty(Order = 0, PropertyName = "Mode")]
		public string _Mode { get; set; }

		[JsonProperty(Order = 1, PropertyName = "Args")]
		public string[] Args { get; set; }

		[JsonIgnore]
		public 動作モード Mode
		{
			get
			{
				return
					_Mode == "デモ" ? 動作モード.デモ :
					動作モード.正規;
			}
			set
			{
				_Mode = value == 動作モード.デモ ? "デモ" : "正規";
			}
		}
	}
}
