/*
 * Feeder handling choices with explicit integer values, zero through six, fixed even if members
 * are reordered.
 */
namespace EvteTo
{
	public enum eADFHandling
	{
		Normal = 0,
		StackingImproved = 1,
		StackingBest = 2,
		Fragile = 3,
		Special = 4,
		Thick = 5,
		Thin = 6
	}
}
