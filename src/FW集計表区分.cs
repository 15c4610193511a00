namespace TorroRen
{
	/// <summary>
	/// 科目が集計される表（貸借対照表、損益計算書、どちらでもない）
	/// </summary>
	public enum FW集計表区分
	{
		BS,
		PL,
		NoTable,
	}
}
