// MockServer.exe [prefix]: runs the stand-in FintechGarden and RoseGarden server until it is stopped.
using System;
using System.Threading;

namespace MockServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			var プレフィクス = args.Length > 0 ? args[0] : 模擬サーバー.既定プレフィクス;
			var サーバー = new 模擬サーバー(プレフィクス);
			サーバー.開始();
			Console.WriteLine($"模擬サーバー: {プレフィクス} で待ち受けています（Ctrl+Cで終了）");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
