/*
 * Responses to a multifeed with explicit values zero through five; only zero continues the job.
 */
namespace EvteTo
{
	public enum eMultifeedResponse
	{
		Continue = 0,
		EndJob = 1,
		EndJobGenerateImage = 2,
		EndJobLeavePaper = 3,
		StopFeeder = 4,
		StopFeederLeavePaper = 5
	}
}
