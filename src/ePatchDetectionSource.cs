/*
 * Patch detection source; zero turns detection off, one and two choose camera or hardware.
 */
namespace EvteTo
{
    public enum ePatchDetectionSource
    {
        NoPatchDetection = 0,
        CameraPatchDetection = 1,
        HardwarePatchDetection = 2
    }
}
