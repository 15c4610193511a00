/*
 * Gives each instance one CancellationTokenSource. Work started by タスク起動 can watch タスク停止要求 or
 * 中断トークン, and タスク停止 cancels it; once cancelled, the source stays cancelled.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace TorroRen
{
	/// <summary>
	/// 中断できるバックグラウンド処理の共通部分
	/// </summary>
	public abstract class バックグラウンドタスク共通
	{
		private readonly CancellationTokenSource 中断元 = new CancellationTokenSource();

		protected CancellationToken 中断トークン => 中断元.Token;

		protected bool タスク停止要求 => 中断元.IsCancellationRequested;

		protected void タスク起動(Func<Task> 処理)
		{
			Task.Run(処理);
		}

		public void タスク停止()
		{
			中断元.Cancel();
		}
	}
}
