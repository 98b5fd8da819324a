namespace EvteTo
{
	/// <summary>
	/// Two scan-type choices, stored with the explicit integer values zero and one.
	/// </summary>
	public enum eScanType
	{
		KodakPerfectPage = 0,
		KofaxVRS = 1
	}
}
