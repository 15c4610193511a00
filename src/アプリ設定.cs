/*
 * Holds the activation state and its check times in UTC. クローン生成 gives a separate object, so later
 * edits do not change a saved copy.
 */
using System;

namespace TorroRen
{
	/// <summary>
	/// サービスを利用するかどうかの設定
	/// </summary>
	public class アプリ設定
	{
		public enum 有効無効コード
		{
			未設定,
			有効,
			無効,
		}

		public 有効無効コード アプリ状態 { get; set; }
		public DateTime? 有効化日時UTC { get; set; }
		public DateTime? 次回確認日時UTC { get; set; }

		/// <summary>
		/// 次回の起動で利用の確認をするように、次回確認日時を現在にする
		/// </summary>
		public void 次回確認日時を設定()
		{
			// This makes MainWindow's due check true on the next start.
			this.次回確認日時UTC = DateTime.UtcNow;
		}

		public アプリ設定 クローン生成()
		{
			return new アプリ設定()
			{
				アプリ状態 = this.アプリ状態,
				有効化日時UTC = this.有効化日時UTC,
				次回確認日時UTC = this.次回確認日時UTC,
			};
		}
	}
}
