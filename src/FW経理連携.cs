/*
 * Reads accounting data from year folders named NEN plus two digits by running an external linkage
 * executable, which writes a temporary text file in code page 932 (Shift_JIS) that is then parsed.
 * Mode 1 asks for company details as key=value lines, which become FWK会社情報 and then 会社情報 with a
 * JIS municipality. Mode 2 asks for balances and journal entries as comma-separated rows. Both
 * readers log failures, return null and delete the temporary file in a finally block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using TorroRen.Properties;

namespace TorroRen
{
	public static class FW経理連携
	{
		/// <summary>
		/// 会計年度フォルダーを列挙
		/// </summary>
		public static IEnumerable<String> 会計年度フォルダーリスト( String 会計データフォルダー, SortOrder 並び順 )
		=> 実行環境情報.フォルダー検索( 会計データフォルダー, 並び順 ).Where( パス => Regex.IsMatch( パス, @"[\\/]NEN\d{2}$" ) );



		/// <summary>
		/// 一連の範囲のファイル一覧を取得
		/// </summary>
		public static IEnumerable<String> ファイル検索( String 会計データフォルダー, String ファイル名 )
		{
			// Folders are requested in descending order, so the first path yielded comes from the
			// latest year that has the file. The sequence is lazy.
			foreach( var 会計年度フォルダー in 会計年度フォルダーリスト( 会計データフォルダー, SortOrder.Descending ) )
			{
				var path = Path.Combine( 会計年度フォルダー, ファイル名 );
				if( File.Exists( path ) == true ) yield return path;
			}
		}

		/// <summary>
		/// 最新ならフォルダ名がNEN??（数字２桁）のソートしてれつが一番先にくるものを抽出して返す
		/// </summary>
		public static String 最新年度フォルダー取得( string 会計データフォルダー )
		{
			// First throws InvalidOperationException when no NEN folder exists, which turns into a
			// null return.
			try
			{
				return
					会計年度フォルダーリスト( 会計データフォルダー, SortOrder.Descending ).First( );
			}
			catch( InvalidOperationException )
			{
			}
			return null;
		}




		/// <summary>
		/// 会計年度フォルダーのファイルから情報を転記する
		/// </summary>
		public static IEnumerable<年度情報> 情報読み取り( string 親フォルダー, 会社情報 最新会社情報, 設定情報 最新設定情報 )
		{
			foreach( var 会計年度フォルダー in 会計年度フォルダーリスト( 親フォルダー, SortOrder.Descending ) )
			{
				yield return new 年度情報( 会計年度フォルダー, 最新会社情報, 最新設定情報 );
			}
		}

		public static 会社情報 会社情報変換( FWK会社情報 fwk会社情報, JIS都道府県.市区町村 現在の設定 )
		{
			var 住所 = 住所変換( fwk会社情報.address1, fwk会社情報.address2 );
			// If the address text resolves to no municipality, the given setting is used, and when
			// that is null the default municipality is used.
			var カレント = 現在の設定 ?? JIS都道府県.デフォルト市区町村;

			// An empty found_date leaves 創業日UTC null. closing_date is always parsed, so it must be
			// in the era-prefixed form or the FormatException propagates.
			return new 会社情報
			{
				会社名 = fwk会社情報.company_name,
				創業日UTC = String.IsNullOrEmpty( fwk会社情報.found_date ) ? default : (DateTime?)fwk会社情報.found_date.元号付き日付をUTCへ(),
				決算日UTC = fwk会社情報.closing_date.元号付き日付をUTCへ(),
				都道府県と市区町村 = 住所 ?? カレント,
				FWK会社情報 = fwk会社情報,
			};
		}

		/// <summary>
		/// 会計年度フォルダーのファイルから情報を転記する
		/// 連携Ｅｘｅファイルを起動し、一時ファイルに出力された会社情報を取得する.
		/// </summary>
		public static 会社情報 会社情報読み取り( string 年度フォルダー, 会社情報 最新設定 )
		{
			var fwk会社情報 = FWK会社情報ファイル読み取り( 年度フォルダー );
			if( fwk会社情報 != null )
			{
				// Without a saved municipality code, the default municipality code is used as the lookup key.
				var 現在の設定 = JIS都道府県.市区町村コード検索( 最新設定?.市区町村コード ?? JIS都道府県.デフォルト市区町村コード );
				return 会社情報変換( fwk会社情報, 現在の設定 );
			}
			return default;
		}


		public static FWK会社情報 FWK会社情報ファイル読み取り( String 年度フォルダー )
		{
			// Every call uses the same fixed file name in the temp folder, and the finally block
			// deletes it whether or not reading succeeded.
			var 一時ファイル = Path.Combine( Path.GetTempPath(), Resources.会社情報受領ファイル名 );
			try
			{
				var startProcessInfo = new ProcessStartInfo( );
				startProcessInfo.FileName = 実行環境情報.FW連携Exeパス;
				startProcessInfo.UseShellExecute = true;
				// Arguments are the quoted year folder, the one-time password, mode 1 and the
				// quoted output path.
				startProcessInfo.Arguments
					= $"\"{年度フォルダー}\" {実行環境情報.ワンタイムパスワード} 1 \"{一時ファイル}\"";
				try
				{
					using( var プロセス = Process.Start( startProcessInfo ) ) プロセス.WaitForExit( );
				}
				catch( InvalidOperationException e )
				{
					// The logged command line shows *** in place of the password.
					ログファイル.受信ログ記録( $"{実行環境情報.FW連携Exeパス} \"{年度フォルダー}\" *** 1 \"{一時ファイル}\"", e );
					return null;
				}
				catch( ArgumentException e )
				{
					ログファイル.受信ログ記録( $"{実行環境情報.FW連携Exeパス} \"{年度フォルダー}\" *** 1 \"{一時ファイル}\"", e );
					return null;
				}
				catch( Win32Exception e )
				{
					ログファイル.受信ログ記録( $"{実行環境情報.FW連携Exeパス} \"{年度フォルダー}\" *** 1 \"{一時ファイル}\"", e );
					return null;
				}

				// If the executable exits without writing the file, this is logged and treated as
				// no data.
				if( File.Exists( 一時ファイル ) == false )
				{
					ログファイル.受信ログ記録( $"{一時ファイル}", new FileNotFoundException( ) );
					return null;
				}

				try
				{
					using( var reader = new System.IO.StreamReader( 一時ファイル, Encoding.GetEncoding( 932 ) ) )
					{


						var fwk会社情報 = FWK会社情報ファイル読み取り( reader );

						ログファイル.受信ログ記録( $"{一時ファイル}", fwk会社情報 );

						return fwk会社情報;
					}
				}
				catch( ArgumentException e )
				{
					ログファイル.受信ログ記録( $"{一時ファイル}", e );
				}
				catch( OutOfMemoryException e )
				{
					ログファイル.受信ログ記録( $"{一時ファイル}", e );
				}
				catch( IOException e )
				{
					ログファイル.受信ログ記録( $"{一時ファイル}", e );
				}
				return null;
			}
			finally
			{
				if( File.Exists( 一時ファイル ) == true ) File.Delete( 一時ファイル );
			}
		}




		private static FWK会社情報 FWK会社情報ファイル読み取り( System.IO.TextReader リーダー )
		{
			var fwk会社情報 = new FWK会社情報( );
			// company_name=株式会社ＳＡＭＰＬＥ 
			// found_date=平成12年01月01日 
			// closing_date=03月31日 
			// company_type=1 
			// address1= 
			// address2= 
			// tel= 
			string line;
			while( (line = リーダー.ReadLine( )) != null )
			{
				// Each trimmed line must have the form key=value, with spaces allowed around the
				// equals sign. Other lines are ignored.
				var m = Regex.Match( line.Trim( ), @"^(?<key>\w+)\s*=\s*(?<val>.*)$" );
				if( m.Success == true )
				{
					// Keys are lowercased before they are compared with the lowercase property
					// names, so COMPANY_NAME also matches. Unknown keys are skipped, and a
					// repeated key overwrites the earlier value.
					switch( m.Groups["key"].Value.ToLower( ) )
					{
						case nameof( FWK会社情報.company_name ):
							fwk会社情報.company_name = m.Groups["val"].Value?.Trim( );
							break;
						case nameof( FWK会社情報.found_date ):
							fwk会社情報.found_date = m.Groups["val"].Value?.Trim( );
							break;
						case nameof( FWK会社情報.closing_date ):
							fwk会社情報.closing_date = m.Groups["val"].Value?.Trim( );
							break;
						case nameof( FWK会社情報.company_type ):
							// Only 2 and 3 have their own types; 1, an empty value or any other
							// text becomes 法人.
							switch( m.Groups["val"].Value?.Trim( ) )
							{
								case "2":
									fwk会社情報.company_type = FW業種.個人;
									break;
								case "3":
									fwk会社情報.company_type = FW業種.建設;
									break;
								default:
									fwk会社情報.company_type = FW業種.法人;
									break;
							}
							break;
						case nameof( FWK会社情報.address1 ):
							fwk会社情報.address1 = m.Groups["val"].Value?.Trim( );
							break;
						case nameof( FWK会社情報.address2 ):
							fwk会社情報.address2 = m.Groups["val"].Value?.Trim( );
							break;
						case nameof( FWK会社情報.tel ):
							fwk会社情報.tel = m.Groups["val"].Value?.Trim( );
							break;
					}
				}
			}
			return fwk会社情報;
		}



		/// <summary>
		/// FW住所からJIS住所へ変換を試みます.
		/// </summary>
		public static JIS都道府県.市区町村 住所変換( String 住所1, String 住所2 )
		{
			// Both parts are trimmed and joined with no separator, and a null part adds nothing.
			String FW住所 = 住所1?.Trim( ) + 住所2?.Trim( );
			if( String.IsNullOrEmpty( FW住所 ) == false )
			{
				// The prefecture lookup hands back the rest of the text as the municipality name
				// for the second lookup.
				var 住所 = JIS都道府県.都道府県名検索( FW住所, out String 市区町村名 );
				return JIS都道府県.市区町村名検索( 住所, 市区町村名 );
			}
			return null;
		}


		/// <summary>
		/// 会計年度フォルダーのファイルから情報を転記する
		/// </summary>
		public static 残高と仕訳 仕訳読み取り
			 ( string 年度フォルダー, DateTime 期首日付, DateTime 期末日付 )
		{
			// When reading fails, an empty 残高と仕訳 for the period is returned, so callers never
			// receive null.
			return _仕訳読み取り( 年度フォルダー, 期首日付, 期末日付 ) ?? new 残高と仕訳( 期首日付, 期末日付 );
		}

		/// <summary>
		/// 会計年度フォルダーのファイルから情報を転記する
		/// </summary>
		private static 残高と仕訳 _仕訳読み取り( string 年度フォルダー, DateTime 期首日付, DateTime 期末日付 )
		{
			var 一時ファイル = Path.Combine( Path.GetTempPath( ), Resources.仕訳受領ファイル名 );
			try
			{
				// This is the same launch as the company reader, but with mode 2.
				var startProcessInfo = new ProcessStartInfo
				{
					FileName = 実行環境情報.FW連携Exeパス,
					UseShellExecute = true,
					Arguments = $"\"{年度フォルダー}\" {実行環境情報.ワンタイムパスワード} 2 \"{一時ファイル}\"",
				};

				try
				{
					using( var プロセス = Process.Start( startProcessInfo ) ) プロセス.WaitForExit( );
				}
				catch( InvalidOperationException e )
				{
					ログファイル.受信ログ記録( $"{実行環境情報.FW連携Exeパス} \"{年度フォルダー}\" *** 2 \"{一時ファイル}\"", e );
					return null;
				}
				catch( ArgumentException e )
				{
					ログファイル.受信ログ記録( $"{実行環境情報.FW連携Exeパス} \"{年度フォルダー}\" *** 2 \"{一時ファイル}\"", e );
					return null;
				}
				catch( Win32Exception e )
				{
					ログファイル.受信ログ記録( $"{実行環境情報.FW連携Exeパス} \"{年度フォルダー}\" *** 2 \"{一時ファイル}\"", e );
					return null;
				}


				if( File.Exists( 一時ファイル ) == false )
				{
					ログファイル.受信ログ記録( $"{一時ファイル}", new FileNotFoundException( ) );
					return null;
				}

				try
				{
					using( var reader = new System.IO.StreamReader( 一時ファイル, Encoding.GetEncoding( 932 ) ) )
					{
						return 仕訳ファイル読み取り( reader, 期首日付, 期末日付 );
					}
				}
				catch( ArgumentException e )
				{
					ログファイル.受信ログ記録( $"{一時ファイル}", e );
				}
				catch( OutOfMemoryException e )
				{
					ログファイル.受信ログ記録( $"{一時ファイル}", e );
				}
				catch( IOException e )
				{
					ログファイル.受信ログ記録( $"{一時ファイル}", e );
				}
				return null;
			}
			finally
			{
				if( File.Exists( 一時ファイル ) == true ) File.Delete( 一時ファイル );
			}
		}



		private static 残高と仕訳 仕訳ファイル読み取り( System.IO.TextReader リーダー, DateTime 期首日付, DateTime 期末日付 )
		{
			var 結果 = new 残高と仕訳( 期首日付, 期末日付 );
			string line;
			while( (line = リーダー.ReadLine( )) != null )
			{
				var 項目列 = line.Split( ',' );
				// Only rows of exactly seven items are used. The split ignores quotes, so a field
				// that contains a comma causes the row to be skipped.
				if( 項目列.Length == 7 )
				{
					// An empty first item marks a balance row and anything else a journal row.
					// Rows that a parser rejects come back null and are dropped.
					if( string.IsNullOrEmpty( 項目列[0] ) == true )
					{
						var 残高 = 残高と仕訳.残高解析( 項目列 );
						if( 残高 != null )
						{
							結果.残高追加( 残高 );
						}
					}
					else
					{
						var 仕訳 = 残高と仕訳.仕訳解析( 項目列 );
						if( 仕訳 != null )
						{
							結果.仕訳追加( 仕訳 );
						}
					}
				}
			}
			return 結果;
		}



		/// <summary>
		/// True while at least one process with the configured name is running.
		/// </summary>
		public static Boolean IsFW経理稼働中 => ( Process.GetProcessesByName( Resources.FW経理本体プロセス名 )?.Length ?? 0 ) > 0;

	}
}
