/*
 * Company data saved with the settings. The plain properties are serialized, while the JsonIgnore
 * ones are recomputed on every read: JST dates from the UTC fields, and prefecture data looked up
 * from 市区町村コード.
 */
using Newtonsoft.Json;
using System;

namespace TorroRen
{
	/// <summary>
	/// FintechGardenへ登録する会社情報（FW経理から読み取った内容と、利用者が入力した内容）
	/// </summary>
	public class 会社情報
	{
		public string 会社名 { get; set; }
		public DateTime? 創業日UTC { get; set; }
		public DateTime 決算日UTC { get; set; }
		public string 業種コード { get; set; }
		public string 業種名 { get; set; }
		public int 社員数 { get; set; }
		public string 郵便番号1 { get; set; }
		public string 郵便番号2 { get; set; }
		public string 市区町村コード { get; set; }
		public string 町名 { get; set; }
		public FWK会社情報 FWK会社情報 { get; set; }

		[JsonIgnore]
		public JIS都道府県.市区町村 都道府県と市区町村
		{
			get => JIS都道府県.市区町村コード検索(this.市区町村コード);
			// Only the code is kept, so assigning null clears 市区町村コード.
			set => this.市区町村コード = value?.市区町村コード;
		}

		[JsonIgnore]
		public string 都道府県コード => this.都道府県と市区町村?.都道府県コード;

		[JsonIgnore]
		public DateTime? 創業日 => this.創業日UTC?.日本標準時に変換();

		[JsonIgnore]
		public DateTime 決算日 => this.決算日UTC.日本標準時に変換();

		/// <summary>
		/// Defaults to 法人 when FWK会社情報 is null.
		/// </summary>
		[JsonIgnore]
		public FW業種 FW業種 => this.FWK会社情報?.company_type ?? FW業種.法人;

		public 会社情報()
		{
		}

		public 会社情報(会社情報 src)
		{
			// A null source leaves every field at its default, like the parameterless constructor.
			if (src != null)
			{
				this.会社名 = src.会社名;
				this.創業日UTC = src.創業日UTC;
				this.決算日UTC = src.決算日UTC;
				this.業種コード = src.業種コード;
				this.業種名 = src.業種名;
				this.社員数 = src.社員数;
				this.郵便番号1 = src.郵便番号1;
				this.郵便番号2 = src.郵便番号2;
				this.市区町村コード = src.市区町村コード;
				this.町名 = src.町名;
				this.FWK会社情報 = src.FWK会社情報;
			}
		}

		public 会社情報 クローン生成()
		{
			return new 会社情報(this);
		}
	}
}
