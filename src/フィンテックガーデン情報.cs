/*
 * Keeps the ID and auth code returned by registration. Is登録済み needs both to be non-empty; it is
 * JsonIgnore, so it is recomputed rather than saved.
 */
using Newtonsoft.Json;

namespace TorroRen
{
	/// <summary>
	/// FintechGarden APIに登録した企業の認証情報
	/// </summary>
	public class フィンテックガーデン情報
	{
		public string 企業ID { get; set; }
		public string 企業認証コード { get; set; }

		[JsonIgnore]
		public bool Is登録済み => !string.IsNullOrEmpty(this.企業ID) && !string.IsNullOrEmpty(this.企業認証コード);

		public void 未登録状態にする()
		{
			this.企業ID = null;
			this.企業認証コード = null;
		}

		public フィンテックガーデン情報 クローン生成()
		{
			return new フィンテックガーデン情報() { 企業ID = this.企業ID, 企業認証コード = this.企業認証コード };
		}
	}
}
