/*
 * Maps the JSON fields code, name and class to properties in a fixed order. None of them is
 * required, so missing fields keep their defaults.
 */
using Newtonsoft.Json;
using System;

namespace TorroRen
{
	/// <summary>
	/// 会計JS取得 のシリアライズ
	/// </summary>
	[Serializable]
	public class JALVODEX_JSONレコード
	{
		[JsonProperty( PropertyName = "code", Order = 0, Required = Required.Default )]
		public string コード { get; set; }

		[JsonProperty( PropertyName = "name", Order = 1, Required = Required.Default )]
		public string 名前 { get; set; }

		[JsonProperty( PropertyName = "class", Order = 2, Required = Required.Default )]
		public int クラス { get; set; }

	}
}
