/*
 * Time of the last complete trial-balance send in UTC; null means never, which makes MainWindow
 * send at once.
 */
using System;

namespace TorroRen
{
	/// <summary>
	/// 会計データの送信状況
	/// </summary>
	public class 会計データ情報
	{
		public DateTime? 試算表送信日時UTC { get; set; }

		public 会計データ情報 クローン生成()
		{
			return new 会計データ情報() { 試算表送信日時UTC = this.試算表送信日時UTC };
		}
	}
}
