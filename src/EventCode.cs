/*
 * The event codes that command 45 (event with text) carries in its word at byte 32, and the code
 * of the event that the panel itself sends with ScannerMessage.Event. The numbers are this
 * program's choice (no board document gives them); the board stand-in in stubs/boards uses the
 * same ones.
 */
namespace EvteTo
{
    public enum EventCode
    {
        UNUSED_ERROR = 0,
        SCB_INTERLOCK_OPEN = 1,
        SCB_INTERLOCK_CLOSED = 2,
        SCB_UDDS_MULTIFEED_INFO_ERR = 10,
        SCB_UDDS_MULTIFEED_STOP_ERR = 11,
        SCB_UDDS_MULTIFEED_END_JOB_ERR = 12,
        SCB_UDDS_MULTIFEED_END_JOB_LPP_ERR = 13,
        SCB_UDDS_MULTIFEED_END_JOB_GI_ERR = 14,
        SCB_UDDS_MULTIFEED_STOP_LPP_ERR = 15,
        SCB_UDDS_MULTIFEED_STOP_HAE_CI_ERR = 16,
        SCB_UDDS_MULTIFEED_STOP_CPP_CI_ERR = 17,
        SCB_LENGTH_STOP_ERROR = 20,
        SCB_LENGTH_END_JOB_ERROR = 21,
        SCB_DOCUMENT_JAM_MAX_LENGTH_EXCEEDED_DISABLE = 30,
        SCB_DOCUMENT_JAM_USER_LENGTH_EXCEEDED_DISABLE = 31,
        SCB_DOCUMENT_JAM_AT_FEEDER_DISABLE = 32,
        SCB_DOCUMENT_JAM_MAX_LENGTH_EXCEEDED_PAUSE = 33,
        SCB_DOCUMENT_JAM_USER_LENGTH_EXCEEDED_PAUSE = 34,
        SCB_DOCUMENT_JAM_AT_FEEDER_PAUSE = 35,
    }

    /// <summary>
    /// Events the panel reports with ScannerMessage.Event; 4002 (download checksum mismatch) is
    /// sent as a bare number by SystemManager.
    /// </summary>
    public enum EventCommandWithText
    {
        Init = 4001,
    }
}
