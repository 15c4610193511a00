using Newtonsoft.Json;
using System;

namespace TorroRen
{
	/// <summary>
	/// 基準コード取得による都道府県市区町村
	/// </summary>
	[Serializable]
	public class JALVODEX_都道府県JSON : JALVODEX_JSONレコード
	{
		/// <summary>
		/// 下位の市区町村
		/// </summary>
		[JsonProperty( PropertyName = "sub_addresses", Order = 10, Required = Required.Default )]
		public JALVODEX_都道府県JSON[] 下位層 { get; set; }


	}
}
