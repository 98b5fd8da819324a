/*
 * Sensitivity levels with explicit values zero to three, where zero means none.
 */
namespace EvteTo
{
	public enum eIDPSensitivity
	{
		None = 0,
		Minimum = 1,
		Normal = 2,
		Maximum = 3
	}
}
