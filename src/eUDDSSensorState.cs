/*
 * Sensor states with explicit values: off, on, or on while ignoring a zone.
 */
namespace EvteTo
{
	public enum eUDDSSensorState
	{
		SensorOff = 0,
		SensorOn = 1,
		SensorOnIgnoreZone = 2
	}
}
