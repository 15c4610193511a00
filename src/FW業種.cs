namespace TorroRen
{
	/// <summary>
	/// FW経理の業種（会社情報の company_type の値）
	/// </summary>
	public enum FW業種
	{
		法人 = 1,
		個人 = 2,
		建設 = 3,
	}
}
