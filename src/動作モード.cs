namespace TorroRen
{
	/// <summary>
	/// アプリの動作モード。デモでは設定取得が「キー_Demo」のリソースを優先する
	/// </summary>
	public enum 動作モード
	{
		正規,
		デモ,
	}
}
