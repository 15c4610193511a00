using Newtonsoft.Json;
using System;

namespace TorroRen
{
	/// <summary>
	/// 基準コード取得による業種
	/// </summary>
	[Serializable]
	public class JALVODEX_業種JSON : JALVODEX_JSONレコード
	{
		/// <summary>
		/// 2つの層から構成されているので 、3個以上はない
		/// </summary>
		[JsonProperty( PropertyName = "sub_business_types", Order = 10, Required = Required.Default )]
		public JALVODEX_業種JSON[] 下位層 { get; set; }


	}
}
