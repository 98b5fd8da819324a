/*
 * Command message whose constructor only presets its inherited command code and byte size.
 */
namespace EvteTo
{
    class SetElevatorPositionMessage : Message
    {
        public SetElevatorPositionMessage()
        {
            cmd_code = 0x8;
            size_in_bytes = 8;
        }
    }

}
