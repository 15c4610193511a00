using System;
using System.Security.Cryptography;
using System.Text;

using Newtonsoft.Json;

namespace TorroRen
{
	/// <summary>
	/// <para>
	/// 取得後　利用されるまでは会社情報に しまわれることが確実な保存前のクラスとして定義
	/// 充足されているかどうかはアプリケーション側が判断する.
	/// </para>
	/// </summary>
	public class FWK会社情報
	{
		public String company_name { get; set; }
		public String found_date { get; set; }
		public String closing_date { get; set; }
		public FW業種 company_type { get; set; }
		public String address1 { get; set; }
		public String address2 { get; set; }
		public String tel { get; set; }

		/// <summary>
		/// ハッシュを付与することで会社情報に記録ボタンが再度押下された場合の必要未だ不要になる画面遷移抑止
		/// </summary>
		[JsonIgnore]
		public String Hash
		{
			get
			{
				// The phone number is not part of the key, so a change only in tel still counts as
				// no difference. Fields are separated, so text moved between them changes the key.
				string key = $"{company_name}\n{found_date}\n{(int)company_type}\n{address1}\n{address2}\n{closing_date}";
				var source = Encoding.UTF8.GetBytes( key );
				using( var sha256 = SHA256.Create() )
				{
					return Convert.ToBase64String( sha256.ComputeHash( source ) );
				}
			}
		}



		/// <summary>
		/// 会社情報の差分検出
		/// </summary>
		/// <param name="p2">比較する必要があるものを比較の基準としておくりだす</param>
		/// <returns>差異なし、確認必要差異（住所・業種の違い）、確認不要差異のいずれか</returns>
		public 差分区分 差分検出( FWK会社情報 p2 ) => 差分検出( this, p2 );
		public static 差分区分 差分検出( FWK会社情報 p1, FWK会社情報 p2 )
		{

			// Equal hashes are treated as no difference; both arguments must be non-null.
			if( p1.Hash == p2.Hash )
			{
				return 差分区分.差異なし;
			}
			else if( (p1.address1 != p2.address1) ||
				(p1.address2 != p2.address2) ||
				(p1.company_type != p2.company_type) )
			{
				return 差分区分.確認必要差異;
			}
			return 差分区分.確認不要差異;
		}


		public enum 差分区分
		{
			差異なし = 0
			, 確認必要差異 = 1
			, 確認不要差異 = 2
		}
	}

}
