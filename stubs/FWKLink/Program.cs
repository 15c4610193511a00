// Stand-in for the accounting program's link program (FW連携Exe), so that TorroRen runs and is tested
// without the host. It does not read the host's data: it hands on the year folder's 会社情報.txt
// (mode 1) or 仕訳.csv (mode 2), written in UTF-8, as Shift_JIS to the output file.
// Run with no arguments (as a copy named FWKeiri.exe) it stands in for the running accounting
// program and waits for Enter.
using System;
using System.IO;
using System.Text;

namespace FWKLink
{
	public static class Program
	{
		/// <summary>
		/// FWKLink.exe "年度フォルダー" ワンタイムパスワード モード "出力ファイル"
		/// </summary>
		public static int Main(string[] args)
		{
			if (args.Length == 0)
			{
				Console.WriteLine("会計ソフトの代わりに動いています。Enterで終了します。");
				Console.ReadLine();
				return 0;
			}
			if (args.Length != 4 || string.IsNullOrEmpty(args[1]))
			{
				return 1;
			}
			string ファイル名;
			switch (args[2])
			{
				case "1":
					ファイル名 = "会社情報.txt";
					break;
				case "2":
					ファイル名 = "仕訳.csv";
					break;
				default:
					return 1;
			}
			var 入力ファイル = Path.Combine(args[0], ファイル名);
			if (!File.Exists(入力ファイル))
			{
				return 1;
			}
			File.WriteAllText(args[3], File.ReadAllText(入力ファイル, Encoding.UTF8), Encoding.GetEncoding(932));
			return 0;
		}
	}
}
