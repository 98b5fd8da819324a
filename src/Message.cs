/*
 * Turns a requested scanner command into a Message subclass instance, then into bytes, with the
 * static Messages factory as the usual entry point. Each factory method returns the instance typed
 * as the base Message, so a caller first asks GetSizeInBytes for the buffer length, allocates that
 * many bytes and then calls Serialize, which always writes from offset zero. Every word goes
 * through AddMessageData, which writes it big-endian and moves a shared offset forward four bytes.
 * The base class writes only the 8-byte header of command code and length, and messages with a
 * body override both GetSizeInBytes and Serialize. Some bodies read the executing assembly's
 * version or Settings values at the moment Serialize runs, so the bytes reflect the state at send
 * time rather than at construction.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Threading;
using System.Reflection;

namespace EvteTo
{
    /// <summary>
    /// Messages that are sent or received from the Lantronics will contain the 4 byte structure
    /// found below in the message header.  When using any public functions for serialization,
    /// either to sent a message through the lantronics, or to parse a message from the Lantronics,
    /// the byte arrays are assumed to contain a message.  No guard code is placed in the serialization
    /// and de-serialization functions (existing In, Out queue functions) to verify that the byte
    /// arrays contain messages.
    /// </summary>
    public static class Messages
    {
        /// <summary>
        /// This function constructs an ImAliveMessage
        /// </summary>
        /// <param name="port"></param>
        /// <returns></returns>
        public static Message ImAlive(uint port)
        {
            // The port is only stored here; ImAliveMessage.Serialize writes it minus 5000 as the
            // third word.
            ImAliveMessage returnMsg = new ImAliveMessage(port);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the MachineTypeRequest Message
        /// </summary>
        /// <returns></returns>
        public static Message MachineTypeRequest()
        {
            MachineTypeRequest returnMsg = new MachineTypeRequest();
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the MachineTypeResponse Message
        /// </summary>
        /// <returns></returns>
        public static Message MachineTypeResponse()
        {
            MachineTypeResponseMessage returnMsg = new MachineTypeResponseMessage();
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the SetupRequest Message
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public static Message SetupRequest(uint a_mode)
        {
            SetupRequestMessage returnMsg = new SetupRequestMessage(a_mode);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the SetupResponse Message
        /// </summary>
        /// <returns></returns>
        public static Message SetupResponse()
        {
            SetupResponseMessage returnMsg = new SetupResponseMessage();
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the MoveElevator Message
        /// </summary>
        /// <param name="a_papersource"></param>
        /// <returns></returns>
        public static Message MoveElevator(PaperSource a_papersource)
        {
            MoveElevatorMessage returnMsg = new MoveElevatorMessage(a_papersource);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the Start Transport Message
        /// </summary>
        /// <returns></returns>
        public static Message StartTransport()
        {
            StartTransport returnMsg = new StartTransport();
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the Stop Transport Message
        /// </summary>
        /// <returns></returns>
        public static Message StopTransport()
        {
            StopTransport returnMsg = new StopTransport();
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the Pause Message
        /// </summary>
        /// <returns></returns>
        public static Message Pause()
        {
            PauseMessage returnMsg = new PauseMessage();
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the EndOfJob Message
        /// </summary>
        /// <returns></returns>
        public static Message EndOfJob()
        {
            EndOfJobMessage returnMsg = new EndOfJobMessage();
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the LowerElevator Message
        /// </summary>
        /// <returns></returns>
        public static Message LowerElevator()
        {
            LowerElevatorMessage returnMsg = new LowerElevatorMessage();
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the CycleTransport Message
        /// </summary>
        /// <returns></returns>
        public static Message CycleTransport()
        {
            CycleTransportMessage returnMsg = new CycleTransportMessage();
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the Count Only ScannerTestMessage
        /// </summary>
        /// <returns></returns>
        public static Message CountOnlyMode(bool isSelected)
        {
            // The five count-only factories differ only in the TestType they pass; isSelected
            // becomes a 0 or 1 word in the body.
            ScannerTestMessage returnMsg = new ScannerTestMessage(TestType.CountOnly, isSelected);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the Count Only with Multifeed ScannerTestMessage
        /// </summary>
        /// <returns></returns>
        public static Message CountOnlyModeWithMultifeed(bool isSelected)
        {
            ScannerTestMessage returnMsg = new ScannerTestMessage(TestType.CountOnlyModeMultifeed, isSelected);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the Count Only with Patch Sorting ScannerTestMessage
        /// </summary>
        /// <returns></returns>
        public static Message CountOnlyModeSimpleSorting(bool isSelected)
        {
            ScannerTestMessage returnMsg = new ScannerTestMessage(TestType.CountOnlySimpleSorting, isSelected);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the Count Only with Patch Sorting ScannerTestMessage
        /// </summary>
        /// <returns></returns>
        public static Message CountOnlyModePatchSorting(bool isSelected)
        {
            ScannerTestMessage returnMsg = new ScannerTestMessage(TestType.CountOnlyPatchSorting, isSelected);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the Count Only with Barcode Sorting ScannerTestMessage
        /// </summary>
        /// <returns></returns>
        public static Message CountOnlyModeBarcodeSorting(bool isSelected)
        {
            ScannerTestMessage returnMsg = new ScannerTestMessage(TestType.CountOnlyBarcodeSorting, isSelected);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the PatchTest ScannerTestMessage
        /// </summary>
        /// <returns></returns>
        public static Message PatchTest(bool isSelected)
        {
            ScannerTestMessage returnMsg = new ScannerTestMessage(TestType.PatchTest, isSelected);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the PatchReaderTest ScannerTestMessage
        /// </summary>
        /// <returns></returns>
        public static Message PatchReaderTest(bool isSelected)
        {
            ScannerTestMessage returnMsg = new ScannerTestMessage(TestType.PatchReaderTest, isSelected);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the PrintTest ScannerTestMessage
        /// </summary>
        /// <returns></returns>
        public static Message PrintTest(bool isSelected)
        {
            ScannerTestMessage returnMsg = new ScannerTestMessage(TestType.PrintTest, isSelected);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the SelfTest ScannerTestMessage
        /// </summary>
        /// <returns></returns>
        public static Message SelfTest()
        {
            // Unlike the other tests, SelfTest takes no flag and always sends the selected word as
            // 1.
            ScannerTestMessage returnMsg = new ScannerTestMessage(TestType.SelfTest, true);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the Image Calibration CalibrationMessage
        /// </summary>
        /// <param name="isSelected"></param>
        /// <returns></returns>
        public static Message ImageCalibration(bool isSelected)
        {
            // Produces a 16-byte message: header, the CalibrationType as a word, then 1 or 0 for
            // isSelected.
            CalibrationMessage returnMsg = new CalibrationMessage(CalibrationType.ImageCalibration, isSelected);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the UDDS Calibration CalibrationMessage
        /// </summary>
        /// <param name="isSelected"></param>
        /// <returns></returns>
        public static Message UddsCalibration(bool isSelected)
        {
            CalibrationMessage returnMsg = new CalibrationMessage(CalibrationType.UDDSCalibration, isSelected);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the DownloadMessage
        /// </summary>
        /// <param name="a_downloaddata"></param>
        /// <returns></returns>
        public static Message Download(byte[] a_downloaddata)
        {
            // The constructor copies the data and reads its Length, so a null array throws here
            // rather than at Serialize; the resulting size is 8 plus the data length.
            DownloadMessage returnMsg = new DownloadMessage(a_downloaddata);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the DownloadResponseMessage
        /// </summary>
        /// <param name="dlState"></param>
        /// <returns></returns>
        public static Message DownloadResponse(DownloadStates dlState)
        {
            // The DownloadStates value is sent as its underlying number in the single body word.
            DownloadResponseMessage returnMsg = new DownloadResponseMessage(dlState);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the WriteFileMessage
        /// </summary>
        /// <param name="a_filedata"></param>
        /// <returns></returns>
        public static Message WriteFile(byte[] a_filedata)
        {
            WriteFileMessage returnMsg = new WriteFileMessage(a_filedata);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the EnterStandbyResponse Message
        /// </summary>
        /// <returns></returns>
        public static Message EnterStandbyResponse()
        {
            EnterStandbyResponseMessage returnMsg = new EnterStandbyResponseMessage();
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the ScannerLifeDataRequest Message
        /// </summary>
        /// <returns></returns>
        public static Message ScannerLifeDataRequest()
        {
            ScannerLifeDataRequestMessage returnMsg = new ScannerLifeDataRequestMessage();
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the ActivityNotification Message
        /// </summary>
        /// <returns></returns>
        public static Message ActivityNotification()
        {
            ActivityNotificationMessage returnMsg = new ActivityNotificationMessage();
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the TogglePrinterMessage
        /// </summary>
        /// <param name="a_printerstate"></param>
        /// <returns></returns>
        public static Message TogglePrinter(uint a_printerstate)
        {
            TogglePrinterMessage returnMsg = new TogglePrinterMessage(a_printerstate);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the PrintOffsetMessage
        /// </summary>
        /// <param name="a_PrintOffset"></param>
        /// <returns></returns>
        public static Message PrintOffset(int a_printOffset)
        {
            // A negative offset survives the trip because Serialize casts it to uint without
            // changing its bits.
            PrintOffsetMessage returnMsg = new PrintOffsetMessage(a_printOffset);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the SerialNumberResponseMessage
        /// </summary>
        /// <param name="a_serialnumber"></param>
        /// <returns></returns>
        public static Message SerialNumberResponse(int a_serialnumber)
        {
            SerialNumberResponseMessage returnMsg = new SerialNumberResponseMessage(a_serialnumber);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the EventNotificationMessage
        /// </summary>
        /// <param name="a_eventcode"></param>
        /// <returns></returns>
        public static Message EventNotification(int a_eventcode)
        {
            EventNotificationMessage returnMsg = new EventNotificationMessage(a_eventcode);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the StackerOptionMessage
        /// </summary>
        /// <returns></returns>
        public static Message StackerOptionOverride(int a_stackeroption)
        {
            StackerOptionMessage returnMsg = new StackerOptionMessage(a_stackeroption);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the ActiveElevatorStateMessage
        /// </summary>
        /// <returns></returns>
        public static Message ActiveElevatorState(int a_elevatorstate)
        {
            ActiveElevatorStateMessage returnMsg = new ActiveElevatorStateMessage(a_elevatorstate);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the SuspendMultifeedMessage
        /// </summary>
        /// <returns></returns>
        public static Message SuspendMultifeeds(int a_multifeedstate)
        {
            SuspendMultifeedMessage returnMsg = new SuspendMultifeedMessage(a_multifeedstate);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the OverrideMaxLengthMessage
        /// </summary>
        /// <returns></returns>
        public static Message OverrideMaxLength(int a_overridemaxlength)
        {
            OverrideMaxLengthMessage returnMsg = new OverrideMaxLengthMessage(a_overridemaxlength);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the UDDSSensorSelectMessage
        /// </summary>
        /// <returns></returns>
        public static Message UDDSSensorSelect()
        {
            UDDSSensorSelectMessage returnMsg = new UDDSSensorSelectMessage();
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the ResetPerformanceMeterMessage
        /// </summary>
        /// <param name="a_meter"></param>
        /// <returns></returns>
        public static Message ResetPerformanceMeter(int a_meter)
        {
            ResetPerformanceMeterMessage returnMsg = new ResetPerformanceMeterMessage(a_meter);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the RequestPerformanceMetersMessage
        /// </summary>
        /// <returns></returns>
        public static Message GetPerformanceMeters()
        {
            RequestPerformanceMeters returnMsg = new RequestPerformanceMeters();
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the GetLogResponseMessage
        /// </summary>
        /// <returns></returns>
        public static Message GetLogResponse()
        {
            GetLogResponseMessage returnMsg = new GetLogResponseMessage();
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the RescanMessage
        /// </summary>
        /// <param name="bool Accept Image on Rescan"></param>
        /// <returns></returns>
        public static Message Rescan(int a_AcceptImage)
        {
            RescanMessage returnMsg = new RescanMessage(a_AcceptImage);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the DualStackingMessage
        /// </summary>
        /// <param name="a_DualStacking"></param>
        /// <returns></returns>
        public static Message SetDualStacking(DualStacking a_DualStacking)
        {
            DualStackingMessage returnMsg = new DualStackingMessage(a_DualStacking);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the DualStackingOverrideMessage
        /// </summary>
        /// <param name="DualStacking"></param>
        /// <returns></returns>
        public static Message SetDualStackingOverride(int a_override)
        {
            DualStackingOverride returnMsg = new DualStackingOverride(a_override);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the FileUploadMessage
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static Message FileUpload(int file)
        {
            FileUploadMessage returnMsg = new FileUploadMessage(file);
            return returnMsg;
        }

        /// <summary>
        /// This function constructs the OmitPatchMessage
        /// </summary>
        /// <param name="a_bIsSelected"></param>
        /// <returns></returns>
        public static Message OmitPatch(bool a_bIsSelected)
        {
            OmitPatchMessage returnMsg = new OmitPatchMessage(a_bIsSelected);
            return returnMsg;
        }

        /// <summary>
        /// Create an IncrementImageAddress message
        /// </summary>
        /// <param name="a_u32Level">amount to increment the image address</param>
        /// <returns>message without a body</returns>
        public static Message IncrementImageAddress(uint a_u32Level)
        {
            IncrementImageAddressMessage returnMsg = new IncrementImageAddressMessage(a_u32Level);
            return returnMsg;
        }

        /// <summary>
        /// Create an EndBatch message
        /// </summary>
        /// <returns></returns>
        public static Message EndBatch()
        {
            EndBatchMessage returnMsg = new EndBatchMessage();
            return returnMsg;
        }

        /// <summary>
        /// Create a ExitStackTogglePatch message
        /// </summary>
        /// <param name="a_u32Patch">    PATCH2, PATCH3, or PATCH4 </param>
        /// <returns></returns>
        public static Message SetExitStackTogglePatch(uint a_u32Patch)
        {
            ExitStackTogglePatch returnMsg = new ExitStackTogglePatch((int)a_u32Patch);
            return returnMsg;
        }

        /// <summary>
        /// Create a GetDiverterPosition message
        /// </summary>
        /// <param name="a_u32Diverter">    Diverter0 or Diverter1 </param>
        /// <returns></returns>
        public static Message GetDiverterPosition(uint a_u32Diverter)
        {
            GetDiverterPositionMessage returnMsg = new GetDiverterPositionMessage((int)a_u32Diverter);
            return returnMsg;
        }

        /// <summary>
        /// Create a SetDiverterPosition message
        /// </summary>
        /// <param name="a_u32Diverter">    Diverter0 or Diverter1 </param>
        /// <param name="a_u32Position">    Get or Return </param>
        /// <returns></returns>
        public static Message SetDiverterPosition(uint a_u32Diverter, uint a_u32Position)
        {
            SetDiverterPositionMessage returnMsg = new SetDiverterPositionMessage((int)a_u32Diverter, (int)a_u32Position);
            return returnMsg;
        }

        /// <summary>
        /// Create a PrintCountAdjust message
        /// </summary>
        /// <param name="a_u32PrintCount"></param>
        /// <returns></returns>
        public static Message PrintCountAdjust(uint a_u32PrintCount)
        {
            PrintCountAdjustMessage returnMsg = new PrintCountAdjustMessage((int)a_u32PrintCount);
            return returnMsg;
        }

        /// <summary>
        /// Create a UpdateIAData message
        /// </summary>
        /// <returns></returns>
        public static Message UpdateIAData()
        {
            UpdateIADataMessage returnMsg = new UpdateIADataMessage();
            return returnMsg;
        }

        /// <summary>
        /// Create a GetStapleDetection() message
        /// </summary>
        /// <returns></returns>
        public static Message GetStapleDetection()
        {
            GetStapleDetectionMessage returnMsg = new GetStapleDetectionMessage();
            return returnMsg;
        }

        /// <summary>
        /// Create a SetStapleDetectionMessage() message
        /// </summary>
        /// <returns></returns>
        public static Message SetStapleDetection(uint a_u32StapleDetectionEnabled)
        {
            SetStapleDetectionMessage returnMsg = new SetStapleDetectionMessage(a_u32StapleDetectionEnabled);
            return returnMsg;
        }

        /// <summary>
        /// create an AppVersion message
        /// </summary>
        /// <returns></returns>
        public static Message AppVersion()
        {
            string sVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            string[] parts = sVersion.Split('.');
            uint major = Convert.ToUInt32(parts[0]);
            uint minor = Convert.ToUInt32(parts[1]);
            uint build = Convert.ToUInt32(parts[2]);
            uint revision = Convert.ToUInt32(parts[3]);
            AppVersionMessage returnMsg = new AppVersionMessage(major, minor, build, revision);
            return returnMsg;
        }
    }

    /// <summary>
    /// All messages that will be sent to the PC or Lantronics are a derivative
    /// of this class.
    /// </summary>
    public class Message
    {
        /// <summary>
        /// The first word of every serialized message, set by each subclass constructor; no two
        /// classes in this file use the same value.
        /// </summary>
        protected uint cmd_code;
        /// <summary>
        /// Overriding Serialize methods write this field as the second word, while the base
        /// Serialize writes GetSizeInBytes() instead, so every subclass must keep the two equal.
        /// </summary>
        protected uint size_in_bytes;

        /// <summary>
        /// Leaves cmd_code and size_in_bytes at zero, so a plain Message serializes as an 8-byte
        /// header with code 0.
        /// </summary>
        public Message()
        {
        }

        /// <summary>
        /// Both arguments are ignored and no field is set.
        /// </summary>
        public Message(Queue q, AutoResetEvent e)
        {
        }

        /// <summary>
        /// This function returns the size of the Message in bytes.
        /// </summary>
        /// <returns></returns>
        public virtual int GetSizeInBytes()
        {
            // Two 4-byte header words. Header-only messages such as StartTransport and
            // PauseMessage get their length from this value.
            int nSizeInBytes = 4 * 2;

            return nSizeInBytes;
        }

        /// <summary>
        /// This function serializes the message header (command code and size)
        /// into the byte array.
        /// </summary>
        /// <param name="array"></param>
        public virtual void Serialize(byte[] array)
        {
            // The header always starts at byte 0. The array needs at least 8 bytes, or
            // AddMessageData traces the failure and returns false.
            uint offset = 0;

            AddMessageData(array, ref offset, cmd_code);
            AddMessageData(array, ref offset, (uint)GetSizeInBytes());
        }

        /// <summary>
        /// This function serializes 4 byte unsigned integer data into the serialized
        /// message byte array structure.  The return value indicates if the
        /// data returned is successfully appended.
        /// </summary>
        /// <param name="array">byte array contain the flat serialized message</param>
        /// <param name="offset">current location in the array, this value is updated</param>
        /// <param name="data">    4 byte data to be added to the byte array </param>
        /// <returns></returns>
        public virtual bool AddMessageData(byte[] array, ref uint offset, uint data)
        {
            try
            {
                // The uint is reinterpreted as an int with its bits unchanged, so 0xFFFFFFFF
                // becomes -1 and is swapped into network (big-endian) order when the host is
                // little-endian.
                int nData = System.Net.IPAddress.HostToNetworkOrder((int)data);

                // GetBytes returns the swapped int in host order, so the array always ends up most
                // significant byte first; 176 (0xB0) is written as 00 00 00 B0.
                byte[] bytes = System.BitConverter.GetBytes(nData);
                // Throws if fewer than four bytes remain at offset or the array is null, which
                // leads to the catch below.
                System.Array.Copy(bytes, 0, array, offset, 4);
                // The offset moves forward only after a successful copy, so a failed write leaves
                // the caller's position unchanged.
                offset += 4;
            }
            catch (Exception ex)
            {
                // Failure is reported through the trace and the false return; no exception leaves
                // this method.
                SystemManager.Trace(ex.Message);
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// A 28-byte message built from a stored port: the header, a port-derived word, fixed text
    /// bytes and four zero bytes.
    /// </summary>
    class ImAliveMessage : Message
    {
        private uint serverPort;

        /// <summary>
        /// The constructor for the ImAlive message, taking the server port
        /// that was assigned to the PC.
        /// </summary>
        /// <param name="port"></param>
        public ImAliveMessage(uint nServerPort)
        {
            cmd_code = 1;
            // Also returned by the GetSizeInBytes override below, which gives the header the same
            // length.
            size_in_bytes = 28; // This is a special case where the size of the message is set in its constructor.

            serverPort = nServerPort;
        }

        /// <summary>
        /// Returns the size of the data when serialized into a byte array.
        /// </summary>
        /// <returns></returns>
        public override int GetSizeInBytes()
        {
            int nSizeInBytes = 28;

            return nSizeInBytes;
        }

        /// <summary>
        /// Serializes the Message to a byte array.
        /// </summary>
        /// <param name="array"></param>
        public override void Serialize(byte[] array)
        {
            uint offset = 0;

            // The text is copied as raw UTF-8 bytes in string order, not as network-order words.
            byte[] bIP = System.Text.Encoding.UTF8.GetBytes("10.0.0.4");
            // GetBytes(0) always gives four zero bytes, whatever the host byte order.
            byte[] bNull = System.BitConverter.GetBytes(0);

            AddMessageData(array, ref offset, cmd_code);
            AddMessageData(array, ref offset, (uint)GetSizeInBytes());
            // With serverPort 5003 this word is 3. The subtraction is unsigned, so the port must
            // be at least 5000 to give a small value.
            AddMessageData(array, ref offset, serverPort - 5000);

            // The text starts at byte 12, right after the three header-style words.
            System.Array.Copy(bIP, 0, array, offset, bIP.Length);
            offset += (uint)bIP.Length;

            // Bytes after these four zeros, up to the declared 28, are not written and keep
            // whatever the caller's array held.
            System.Array.Copy(bNull, 0, array, offset, bNull.Length);
            offset += (uint)bNull.Length;
        }
    }

    /// <summary>
    /// Builds the 176-byte machine-type body. Serialize reads the assembly version and Settings at
    /// call time, and the BSP text must be set through SetBSPVersion before serializing, otherwise
    /// the default is sent.
    /// </summary>
    class MachineTypeRequest : Message
    {
        /// <summary>
        /// This class describes the MachineTypeRequest message, it contains the
        /// following data fields.
        /// </summary>
        public enum Offsets
        {
            /// <summary>
            /// Byte offsets of fields in the 176-byte layout. Serialize does not read these values;
            /// its positions come from its own sequence of writes.
            /// </summary>
            Status = 8,
            LowResPrinter = 16,
            HighResPrinter = 20,
            Language = 28,
            Model = 40,
            IAAvailable = 124,
        }

        /// <summary>
        /// Sent unchanged unless SetBSPVersion is called before Serialize.
        /// </summary>
        private string m_bspversion = "0.0.0.0";

        public MachineTypeRequest()
        {
            cmd_code = 2;
            size_in_bytes = 176;
        }


        public override int GetSizeInBytes()
        {
            int nSizeInBytes = 176;
            return nSizeInBytes;
        }

        public void SetBSPVersion(byte[] a_bspver)
        {
            // Needs at least four bytes. {1,2,3,4} becomes "1.2/3.4"; each byte is printed in
            // decimal, so the longest result is 15 characters, which fits the 32-byte field.
            m_bspversion = a_bspver[0] + "." + a_bspver[1] + "/" + a_bspver[2] + "." + a_bspver[3];
        }


        public override void Serialize(byte[] array)
        {
            uint offset = 0;

            // New arrays are zero-filled, so text shorter than 32 bytes is padded with zeros
            // inside the message.
            byte[] btAppVer = new byte[32];
            byte[] btBSPVer = new byte[32];

            // parse AsseblyInfo for the app version, get rid of dots
            string sVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            string[] parts = sVersion.Split('.');
            string ver = "";
            for (int i = 0; i < parts.Length; i++)
            {
                if ((i == parts.Length - 1) && (Convert.ToInt32(parts[parts.Length - 1]) == 0))
                    break;
                if (parts[i].Length == 2)
                    ver = ver + parts[i];
                else
                    ver = ver + '0' + parts[i];
            }

            // copy the app and bsp versions into the message
            Array.Copy(Utils.ASCIIStrToByteArray(ver), btAppVer, ver.Length);
            // Only ver.Length bytes are copied, so the text must fit 32 bytes; even four
            // five-digit components give 24 characters.
            Array.Copy(Utils.ASCIIStrToByteArray(m_bspversion), btBSPVer, m_bspversion.Length);

            AddMessageData(array, ref offset, cmd_code);
            AddMessageData(array, ref offset, size_in_bytes);
            // Bytes 8 to 11 hold status 1, followed by four all-ones words at bytes 12 to 27.
            AddMessageData(array, ref offset, 0x1);
            AddMessageData(array, ref offset, 0xFFFFFFFF);
            AddMessageData(array, ref offset, 0xFFFFFFFF);
            AddMessageData(array, ref offset, 0xFFFFFFFF);
            AddMessageData(array, ref offset, 0xFFFFFFFF);
            // Language and serial number are read from Settings now, at bytes 28 and 32, so later
            // settings changes appear in the next Serialize.
            AddMessageData(array, ref offset, (uint)Settings.GetLanguageEnum());
            AddMessageData(array, ref offset, (uint)Settings.SerialNumber);

            AddMessageData(array, ref offset, 0xFFFFFFFF);
            // The model word lands at byte 40, after an all-ones word at byte 36.
            AddMessageData(array, ref offset, (uint)Settings.ScannerModel);

            // The app version text fills bytes 44 to 75, followed by an all-ones word at byte 76.
            Array.Copy(btAppVer, 0, array, (int)offset, btAppVer.Length);
            offset += (uint)btAppVer.Length;

            AddMessageData(array, ref offset, 0xFFFFFFFF);

            // The BSP text fills bytes 80 to 111, leaving the offset at 112.
            Array.Copy(btBSPVer, 0, array, (int)offset, btBSPVer.Length);
            offset += (uint)btBSPVer.Length;

            // Jumping to 124 leaves bytes 112 to 123 as the caller's array held them.
            offset = 124;
            AddMessageData(array, ref offset, 0xFFFFFFFF);
            AddMessageData(array, ref offset, 0xFFFFFFFF);
            AddMessageData(array, ref offset, 0xFFFFFFFF);
            AddMessageData(array, ref offset, 0xFFFFFFFF);
            AddMessageData(array, ref offset, 0xFFFFFFFF);
            AddMessageData(array, ref offset, 0xFFFFFFFF);
            AddMessageData(array, ref offset, 0xFFFFFFFF);

            // After seven words (bytes 124 to 151) the offset is 152. Skipping 8 bytes puts the
            // last four words at 160 to 175, ending exactly at the declared 176.
            offset += 8;
            AddMessageData(array, ref offset, 0xFFFFFFFF);
            AddMessageData(array, ref offset, 0xFFFFFFFF);
            AddMessageData(array, ref offset, 0xFFFFFFFF);
            AddMessageData(array, ref offset, 0xFFFFFFFF);
        }
    }

    /// <summary>
    /// Serializes the same 176-byte layout as MachineTypeRequest; only the command code differs, 3
    /// instead of 2.
    /// </summary>
    class MachineTypeResponseMessage : Message
    {
        private string m_bspversion = "0.0.0.0";

        public MachineTypeResponseMessage()
        {
            cmd_code = 3;
            size_in_bytes = 176;
        }

        /// <summary>
        /// Returns the size of the data of the message when serialized to a byte array.
        /// </summary>
        /// <returns></returns>
        public override int GetSizeInBytes()
        {
            int nSizeInBytes = 176;
            return nSizeInBytes;
        }

        /// <summary>
        /// Version text, Settings values and offsets follow the same rules as
        /// MachineTypeRequest.Serialize, so a layout change must be made in both classes.
        /// </summary>
        public override void Serialize(byte[] array)
        {
            uint offset = 0;

            byte[] btAppVer = new byte[32];
            byte[] btBSPVer = new byte[32];

            // parse AsseblyInfo for the app version, get rid of dots
            string sVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            string[] parts = sVersion.Split('.');
            string ver = "";
            for (int i = 0; i < parts.Length; i++)
            {
                if ((i == parts.Length - 1) && (Convert.ToInt32(parts[parts.Length - 1]) == 0))
                    break;
                if (parts[i].Length == 2)
                    ver = ver + parts[i];
                else
                    ver = ver + '0' + parts[i];
            }

            // copy the app and bsp versions into the message
            Array.Copy(Utils.ASCIIStrToByteArray(ver), btAppVer, ver.Length);
            Array.Copy(Utils.ASCIIStrToByteArray(m_bspversion), btBSPVer, m_bspversion.Length);

            AddMessageData(array, ref offset, cmd_code);     //CMD
            AddMessageData(array, ref offset, size_in_bytes); //Message Size
            AddMessageData(array, ref offset, 0x1);     //Status
            AddMessageData(array, ref offset, 0xFFFFFFFF);     //LowResPrinter
            AddMessageData(array, ref offset, 0xFFFFFFFF);     //HighResPrinter
            AddMessageData(array, ref offset, 0xFFFFFFFF);   //filler
            AddMessageData(array, ref offset, 0xFFFFFFFF);   //filler

            AddMessageData(array, ref offset, (uint)Settings.GetLanguageEnum());     //Language
            AddMessageData(array, ref offset, (uint)Settings.SerialNumber);   //filler

            AddMessageData(array, ref offset, 0xFFFFFFFF);   //filler
            AddMessageData(array, ref offset, (uint)Settings.ScannerModel);     //Model

            Array.Copy(btAppVer, 0, array, (int)offset, btAppVer.Length);  //Disk Version
            offset += (uint)btAppVer.Length;

            AddMessageData(array, ref offset, 0xFFFFFFFF);  //filler

            Array.Copy(btBSPVer, 0, array, (int)offset, btBSPVer.Length);   //BSP Version
            offset += (uint)btBSPVer.Length;

            // Bytes 112 to 123 are skipped here too; the words from 124 on and the later 8-byte
            // gap mirror the request layout.
            offset = 124;
            AddMessageData(array, ref offset, 0xFFFFFFFF);   //IAStatus (filler)
            AddMessageData(array, ref offset, 0xFFFFFFFF);   //filler
            AddMessageData(array, ref offset, 0xFFFFFFFF);   //filler
            AddMessageData(array, ref offset, 0xFFFFFFFF);   //filler
            AddMessageData(array, ref offset, 0xFFFFFFFF);   //filler
            AddMessageData(array, ref offset, 0xFFFFFFFF);   //filler
            AddMessageData(array, ref offset, 0xFFFFFFFF);   //filler

            offset += 8;
            AddMessageData(array, ref offset, 0xFFFFFFFF);   //filler
            AddMessageData(array, ref offset, 0xFFFFFFFF);   //filler
            AddMessageData(array, ref offset, 0xFFFFFFFF);   //filler
            AddMessageData(array, ref offset, 0xFFFFFFFF);   //filler
        }

        /// <summary>
        /// Formats four bytes as "a.b/c.d" and needs at least four bytes; call it before Serialize
        /// for the value to be sent.
        /// </summary>
        public void SetBSPVersion(byte[] a_bspver)
        {
            m_bspversion = a_bspver[0] + "." + a_bspver[1] + "/" + a_bspver[2] + "." + a_bspver[3];
        }
    }

    /// <summary>
    /// Builds a 712-byte setup body whose few written fields depend on the stored mode; every other
    /// byte keeps what the caller's array held, which is zeros in a freshly allocated array.
    /// </summary>
    class SetupRequestMessage : Message
    {
        ScannerMode m_mode;

        public SetupRequestMessage(uint a_mode)
        {
            cmd_code = 4;
            size_in_bytes = 712;
            // Any uint is accepted by the cast; only the UddsCalibration, PrintTest and
            // CountOnlyMode values change the output.
            m_mode = (ScannerMode)a_mode;
        }

        /// <summary>
        /// Returns the size of the data when serialized into a byte array.
        /// </summary>
        /// <returns></returns>
        public override int GetSizeInBytes()
        {
            int nSizeInBytes = 712;
            return nSizeInBytes;
        }


        public override void Serialize(byte[] array)
        {
            uint offset = 0;

            AddMessageData(array, ref offset, cmd_code);//CMD
            AddMessageData(array, ref offset, size_in_bytes); //MsgLen
            // The mode and submode words are always written as 0, whatever m_mode holds.
            AddMessageData(array, ref offset, 0x0);  //mode
            AddMessageData(array, ref offset, 0x0);  //SubMode
            AddMessageData(array, ref offset, 0x1);  //PaperPath
            AddMessageData(array, ref offset, 15);   //PaperSource
            AddMessageData(array, ref offset, 0);    //AutoAssignCount
            AddMessageData(array, ref offset, 1);    //NumCounters

            if (m_mode == ScannerMode.UddsCalibration)
            {
                // Byte 48 is word 12, four words past the end of the 8-word block written above;
                // only UDDS calibration sets it to 1.
                offset = (32 + 4 * 4); //new uint[NUM_COUNTERS]; skip 4 entries
                AddMessageData(array, ref offset, 1);
            }

            // Byte 92 (word 23) holds the bundle size of 4 in every mode; this write does not
            // depend on the earlier jump.
            offset = 23 * 4;                          //CountSettings[1] UINT
            AddMessageData(array, ref offset, 4);    //BundleSize

            // Byte 104 (word 26) is 1 only in print-test mode.
            offset = 26 * 4;

            if (m_mode == ScannerMode.PrintTest)   //Print Test flag
                AddMessageData(array, ref offset, 1);
            else
                AddMessageData(array, ref offset, 0);

            // Byte 532 (word 133) starts four consecutive flag words at 532, 536, 540 and 544,
            // ending at byte 548, well inside 712.
            offset = 133 * 4;

            if (m_mode == ScannerMode.PrintTest)   //grab image
                AddMessageData(array, ref offset, 1);
            else
                AddMessageData(array, ref offset, 0);

            // The word at byte 536 is 1 only in count-only mode.
            if (m_mode == ScannerMode.CountOnlyMode)
                AddMessageData(array, ref offset, 1);
            else
                AddMessageData(array, ref offset, 0);

            // The two words at bytes 540 and 544 are 2 and 2 for UDDS calibration, and 0 and 0xFF
            // in every other mode.
            if (m_mode == ScannerMode.UddsCalibration)
            {
                AddMessageData(array, ref offset, 2);
                AddMessageData(array, ref offset, 2);
            }
            else
            {
                AddMessageData(array, ref offset, 0);
                AddMessageData(array, ref offset, 0xFF);
            }
        }
    }

    /// <summary>
    /// A 12-byte reply whose status word is always 1.
    /// </summary>
    class SetupResponseMessage : Message
    {
        public SetupResponseMessage()
        {

            cmd_code = 5;
            size_in_bytes = 12;
        }

        /// <summary>
        /// Returns the size of the data when serialized into a byte array.
        /// </summary>
        /// <returns></returns>
        public override int GetSizeInBytes()
        {
            int nSizeInBytes = 12;
            return nSizeInBytes;
        }


        public override void Serialize(byte[] array)
        {
            uint offset = 0;

            AddMessageData(array, ref offset, cmd_code);//CMD
            AddMessageData(array, ref offset, size_in_bytes); //Message Size
            AddMessageData(array, ref offset, 0x1);  //Status
        }
    }

    /// <summary>
    /// A 12-byte request carrying a PaperSource value as its single body word.
    /// </summary>
    class MoveElevatorMessage : Message
    {
        private PaperSource m_papersource;

        public MoveElevatorMessage(PaperSource a_papersource)
        {
            cmd_code = 8;
            size_in_bytes = 12;
            m_papersource = a_papersource;
        }

        public override int GetSizeInBytes()
        {
            int nSizeInBytes = 12;

            return nSizeInBytes;
        }

        public override void Serialize(byte[] array)
        {
            uint offset = 0;

            AddMessageData(array, ref offset, cmd_code);
            AddMessageData(array, ref offset, size_in_bytes);
            // The enum is sent as its underlying number, so the receiver sees whatever value the
            // enum member holds.
            AddMessageData(array, ref offset, (uint)m_papersource);
        }
    }

    /// <summary>
    /// Only a header: it inherits the base 8-byte GetSizeInBytes and Serialize, so its
    /// size_in_bytes field is never read.
    /// </summary>
    class StartTransport : Message
    {
        public StartTransport()
        {
            cmd_code = 6;
            size_in_bytes = 8;
        }
    }

    /// <summary>
    /// Unlike StartTransport it carries one body word, always 0, making it 12 bytes.
    /// </summary>
    class StopTransport : Message
    {
        public StopTransport()
        {
            cmd_code = 7;
            size_in_bytes = 12;
        }

        public override int GetSizeInBytes()
        {
            int nSizeInBytes = 12;

            return nSizeInBytes;
        }

        public override void Serialize(byte[] array)
        {
            uint offset = 0;

            AddMessageData(array, ref offset, cmd_code);
            AddMessageData(array, ref offset, size_in_bytes);
            AddMessageData(array, ref offset, 0);
        }
    }

    /// <summary>
    /// Header-only message using the base serialization; the same applies to LowerElevatorMessage
    /// and CycleTransportMessage below.
    /// </summary>
    class PauseMessage : Message
    {
        public PauseMessage()
        {
            cmd_code = 10;
            size_in_bytes = 8;
        }
    }

    class LowerElevatorMessage : Message
    {
        public LowerElevatorMessage()
        {
            cmd_code = 9;
            size_in_bytes = 8;
        }
    }

    class CycleTransportMessage : Message
    {
        public CycleTransportMessage()
        {
            cmd_code = 12;
            size_in_bytes = 8;
        }
    }

    /// <summary>
    /// A 16-byte message: header, calibration type, then the selected flag stored as 1 or 0.
    /// </summary>
    class CalibrationMessage : Message
    {
        private CalibrationType calibration;
        private int is_selected;

        public CalibrationMessage(CalibrationType calType, bool isSelected)
        {
            cmd_code = 35;
            size_in_bytes = 16;
            calibration = calType;
            // The bool is kept as an int so Serialize can write it as a full word.
            if (isSelected == true)
            {
                is_selected = 1;
            }
            else
            {
                is_selected = 0;
            }
        }

        /// <summary>
        /// Returns the size of the data of the message when serialized to a byte array.
        /// </summary>
        /// <returns></returns>
        public override int GetSizeInBytes()
        {
            int nSizeInBytes = 16;
            return nSizeInBytes;
        }

        /// <summary>
        /// Serialized this message to a byte array.
        /// </summary>
        /// <param name="array">byte array contain the flat serialized message</param>
        public override void Serialize(byte[] array)
        {
            uint offset = 0;
            AddMessageData(array, ref offset, cmd_code);
            AddMessageData(array, ref offset, size_in_bytes);
            AddMessageData(array, ref offset, (uint)calibration);
            AddMessageData(array, ref offset, (uint)is_selected);
        }

    }

    /// <summary>
    /// A 20-byte message like CalibrationMessage but with command 34 and one extra word.
    /// </summary>
    class ScannerTestMessage : Message
    {
        private TestType scanner_test;
        private int is_selected;

        public ScannerTestMessage(TestType testType, bool isSelected)
        {
            cmd_code = 34;
            size_in_bytes = 20;
            scanner_test = testType;
            if (isSelected == true)
            {
                is_selected = 1;
            }
            else
            {
                is_selected = 0;
            }
        }

        /// <summary>
        /// Returns the size of the data of the message when serialized to a byte array.
        /// </summary>
        /// <returns></returns>
        public override int GetSizeInBytes()
        {
            int nSizeInBytes = 20;
            return nSizeInBytes;
        }

        /// <summary>
        /// Serializes the message to a byte array.
        /// </summary>
        /// <param name="array">byte array contain the flat serialized message</param>
        public override void Serialize(byte[] array)
        {
            uint offset = 0;
            AddMessageData(array, ref offset, cmd_code);
            AddMessageData(array, ref offset, size_in_bytes);
            AddMessageData(array, ref offset, (uint)scanner_test);
            AddMessageData(array, ref offset, (uint)is_selected);
            // The last word is always 1, whatever the test or flag.
            AddMessageData(array, ref offset, 1); // check box set
        }

    }

    /// <summary>
    /// Carries an arbitrary byte payload after the header, sized at construction from the supplied
    /// array.
    /// </summary>
    class DownloadMessage : Message
    {
        /// <summary>
        /// Used to transfer the entire file to the scanner in this message.  This
        /// file is used to release a new version of software to the UI.
        /// </summary>
        private byte[] m_downloaddata;

        /// <summary>
        /// Constructor for the download message, constructs a new byte array
        /// for the download file data.
        /// </summary>
        /// <param name="a_downloaddata"></param>
        public DownloadMessage(byte[] a_downloaddata)
        {
            cmd_code = 16;
            // With a 100-byte payload this is 108, the same value GetSizeInBytes returns.
            size_in_bytes = (uint)(8 + a_downloaddata.Length);

            // A private copy, so later changes to the caller's array do not change what is sent.
            m_downloaddata = new byte[a_downloaddata.Length];
            Array.Copy(a_downloaddata, m_downloaddata, a_downloaddata.Length);
        }

        /// <summary>
        /// Returns the size of the data of the message when serialized to a byte array.
        /// </summary>
        /// <returns></returns>
        public override int GetSizeInBytes()
        {
            int nSizeInBytes = 8 + m_downloaddata.Length;
            return nSizeInBytes;
        }

        /// <summary>
        /// Serializes this message into a a byte array.  This function assumes that the
        /// caller has verified that the array is big enough to contain the data being added.
        /// </summary>
        /// <param name="array"></param>
        public override void Serialize(byte[] array)
        {
            uint offset = 0;
            AddMessageData(array, ref offset, cmd_code);
            AddMessageData(array, ref offset, size_in_bytes);
            // The payload is copied raw, not word by word, so it keeps its own byte order. This
            // copy is not guarded, so an array shorter than GetSizeInBytes() throws out of
            // Serialize, unlike the header writes.
            Array.Copy(m_downloaddata, 0, array, offset, m_downloaddata.Length);
        }
    }

    /// <summary>
    /// A 12-byte reply carrying one DownloadStates value.
    /// </summary>
    class DownloadResponseMessage : Message
    {
        private DownloadStates m_status;

        /// <summary>
        /// This constructor for the download response message, this function
        /// only constructs 1 download response, since this function is expecting
        /// the start of download to occur from the pc first, in the UI only.
        /// </summary>
        /// <param name="dlState"></param>
        public DownloadResponseMessage(DownloadStates dlState)
        {
            cmd_code = 17;
            size_in_bytes = 12;
            m_status = dlState;
        }

        /// <summary>
        /// Returns the size of the data of the message when serialized to a byte array.
        /// </summary>
        /// <returns></returns>
        public override int GetSizeInBytes()
        {
            int nSizeInBytes = 12;
            return nSizeInBytes;
        }

        /// <summary>
        /// Serializes this message into a a byte array.  Notes are not changed in this function.
        /// </summary>
        /// <param name="array"></param>
        public override void Serialize(byte[] array)
        {
            uint offset = 0;

            AddMessageData(array, ref offset, cmd_code);     //CMD
            AddMessageData(array, ref offset, size_in_bytes); //Message Size
            AddMessageData(array, ref offset, (uint)m_status);    //Status
        }
    }

    /// <summary>
    /// Same layout and copy rules as DownloadMessage but with command 18.
    /// </summary>
    class WriteFileMessage : Message
    {
        /// <summary>
        /// Used to transfer the entire file to the scanner in this message.  This
        /// file is used to write specific pre-defined files to the scanner.
        /// </summary>
        private byte[] m_filedata;

        /// <summary>
        /// Constructor for the WriteFile message, constructs a new byte array
        /// for the WriteFile file data.
        /// </summary>
        /// <param name="a_filedata"></param>
        public WriteFileMessage(byte[] a_filedata)
        {
            cmd_code = 18;
            // Size is 8 plus the payload length, so an empty array gives an 8-byte message and a
            // null one throws here.
            size_in_bytes = (uint)(8 + a_filedata.Length);

            m_filedata = new byte[a_filedata.Length];
            Array.Copy(a_filedata, m_filedata, m_filedata.Length);
        }

        /// <summary>
        /// Returns the size of the data of the message when serialized to a byte array.
        /// </summary>
        /// <returns></returns>
        public override int GetSizeInBytes()
        {
            int nSizeInBytes = 8 + m_filedata.Length;
            return nSizeInBytes;
        }

        /// <summary>
        /// Serializes this message into a a byte array.  This function assumes that the
        /// caller has verified that the array is big enough to contain the data being added.
        /// </summary>
        /// <param name="array"></param>
        public override void Serialize(byte[] array)
        {
            uint offset = 0;
            AddMessageData(array, ref offset, cmd_code);
            AddMessageData(array, ref offset, size_in_bytes);
            // Copied raw after the header. A buffer smaller than GetSizeInBytes() throws out of
            // Serialize.
            Array.Copy(m_filedata, 0, array, offset, m_filedata.Length);
        }
    }

    /// <summary>
    /// Header-only messages using the base serialization; EndOfJobMessage and
    /// EnterStandbyResponseMessage below follow the same pattern.
    /// </summary>
    class ActivityNotificationMessage : Message
    {
        public ActivityNotificationMessage()
        {
            cmd_code = 40;
            size_in_bytes = 8;
        }
    }

    class EndOfJobMessage : Message
    {
        public EndOfJobMessage()
        {
            cmd_code = 15;
            size_in_bytes = 8;
        }
    }

    class EnterStandbyResponseMessage : Message
    {
        public EnterStandbyResponseMessage()
        {
            cmd_code = 54;  // enter standby response command
            size_in_bytes = 8;
        }
    }

    /// <summary>
    /// A 24-byte message: the header followed by the four version components, one word each.
    /// </summary>
    class AppVersionMessage : Message
    {
        private uint major;
        private uint minor;
        private uint build;
        private uint revision;

        public AppVersionMessage(uint a_major, uint a_minor, uint a_build, uint a_revision)
        {

            cmd_code = 20;
            // Six words: two for the header and four for the version parts.
            size_in_bytes = 4 * 6;
            major = a_major;
            minor = a_minor;
            build = a_build;
            revision = a_revision;
        }

        /// <summary>
        /// Returns the size of the data of the message when serialized to a byte array.
        /// </summary>
        /// <returns></returns>
        public override int GetSizeInBytes()
        {
            int nSizeInBytes = 4 * 6;
            return nSizeInBytes;
        }

        public override void Serialize(byte[] array)
        {
            uint offset = 0;

            AddMessageData(array, ref offset, cmd_code);
            AddMessageData(array, ref offset, size_in_bytes);
            // Components are written in the order given to the constructor; the
            // Messages.AppVersion factory passes them as they appear in the assembly version.
            AddMessageData(array, ref offset, major);
            AddMessageData(array, ref offset, minor);
            AddMessageData(array, ref offset, build);
            AddMessageData(array, ref offset, revision);
        }
    }

    /// <summary>
    /// Command 0x15 (21) with one body word holding the printer state exactly as passed.
    /// </summary>
    class TogglePrinterMessage : Message
    {
        private uint printerstate;

        public TogglePrinterMessage(uint a_printerstate)
        {
            cmd_code = 0x15;
            size_in_bytes = 12;
            printerstate = a_printerstate;
        }

        /// <summary>
        /// Returns the size of the data of the message when serialized to a byte array.
        /// </summary>
        /// <returns></returns>
        public override int GetSizeInBytes()
        {
            int nSizeInBytes = 12;
            return nSizeInBytes;
        }

        public override void Serialize(byte[] array)
        {
            uint offset = 0;
            AddMessageData(array, ref offset, cmd_code);
            AddMessageData(array, ref offset, size_in_bytes);
            AddMessageData(array, ref offset, printerstate);
        }
    }

    class PrintOffsetMessage : Message
    {
        private int printOffset;

        public PrintOffsetMessage(int a_PrintOffset)
        {
            cmd_code = 0x16;
            size_in_bytes = 12;
            printOffset = a_PrintOffset;
        }

        /// <summary>
        /// Returns the size of the data of the message when serialized to a byte array.
        /// </summary>
        /// <returns></returns>
        public override int GetSizeInBytes()
        {
            int nSizeInBytes = 12;
            return nSizeInBytes;
        }

        public override void Serialize(byte[] array)
        {
            uint offset = 0;
            AddMessageData(array, ref offset, cmd_code);
            AddMessageData(array, ref offset, size_in_bytes);
            // The cast keeps the bit pattern, so -3 is sent as 0xFFFFFFFD, bytes FF FF FF FD.
            AddMessageData(array, ref offset, (uint)printOffset);
        }
    }

    /// <summary>
    /// The override returns 8, the same as the base, and the base Serialize writes the header-only
    /// message.
    /// </summary>
    class ScannerLifeDataRequestMessage : Message
    {
        public ScannerLifeDataRequestMessage()
        {
            cmd_code = 29;
            size_in_bytes = 8;
        }

        /// <summary>
        /// Returns the size of the data of the message when serialized to a byte array.
        /// </summary>
        /// <returns></returns>
        public override int GetSizeInBytes()
        {
            int nSizeInBytes = 8;
            return nSizeInBytes;
        }
    }

    /// <summary>
    /// A 12-byte reply; a negative serial number is sent as its two's-complement bit pattern.
    /// </summary>
    class SerialNumberResponseMessage : Message
    {
        private int serialnumber;

        public SerialNumberResponseMessage(int a_serialnumber)
        {
            cmd_code = 59;
            size_in_bytes = 12;
            serialnumber = a_serialnumber;
        }

        /// <summary>
        /// Returns the size of the data of the message when serialized to a byte array.
        /// </summary>
        /// <returns></returns>
        public override int GetSizeInBytes()
        {
            int nSizeInBytes = 12;
            return nSizeInBytes;
        }

        public override void Serialize(byte[] array)
        {
            uint offset = 0;
            AddMessageData(array, ref offset, cmd_code);
            AddMessageData(array, ref offset, size_in_bytes);
            AddMessageData(array, ref offset, (uint)serialnumber);
        }
    }

    /// <summary>
    /// A 20-byte message: header, event code, then two zero words.
    /// </summary>
    class EventNotificationMessage : Message
    {
        private int eventcode;

        public EventNotificationMessage(int a_eventcode)
        {
            cmd_code = 0x17; // 23d
            size_in_bytes = 20;
            eventcode = a_eventcode;
        }

        /// <summary>
        /// Returns the size of the data of the message when serialized to a byte array.
        /// </summary>
        /// <returns></returns>
        public override int GetSizeInBytes()
        {
            int nSizeInBytes = 20;
            return nSizeInBytes;
        }

        public override void Serialize(byte[] array)
        {
            uint offset = 0;
            AddMessageData(array, ref offset, cmd_code);
            AddMessageData(array, ref offset, size_in_bytes);
            AddMessageData(array, ref offset, (uint)eventcode);
            // The two trailing words are always 0.
            AddMessageData(array, ref offset, 0);
            AddMessageData(array, ref offset, 0);
        }
    }

    /// <summary>
    /// Command 0x40 (64) with the stacker option as its single body word.
    /// </summary>
    class StackerOptionMessage : Message
    {
        private int stackeroption;
        public StackerOptionMessage(int a_stackeroption)
        {
            cmd_code = 0x40;
            size_in_bytes = 12;
            stackeroption = a_stackeroption;
        }

        /// <summary>
        /// Returns the size of the data of the message when serialized to a byte array.
        /// </summary>
        /// <returns></returns>
        public override int GetSizeInBytes()
        {
            int nSizeInBytes = 12;
            return nSizeInBytes;
        }

        /// <summary>
        /// Serializes this message into a a byte array.  Notes are not changed in this function.
        /// </summary>
        /// <param name="array"></param>
        public override void Serialize(byte[] array)
        {
            uint offset = 0;
            AddMessageData(array, ref offset, cmd_code);     //CMD
            AddMessageData(array, ref offset, size_in_bytes); //Message Size
            // A negative value is sent as its two's-complement bit pattern, the same as in the
            // classes below.
            AddMessageData(array, ref offset, (uint)stackeroption);    //Status
        }
    }

    /// <summary>
    /// Command 0x41 (65) with one body word holding the elevator state as passed.
    /// </summary>
    class ActiveElevatorStateMessage : Message
    {
        private int activeelevatorstate;
        public ActiveElevatorStateMessage(int a_activeelevatorstate)
        {
            cmd_code = 0x41;
            size_in_bytes = 12;
            activeelevatorstate = a_activeelevatorstate;
        }

        /// <summary>
        /// Returns the size of the data of the message when serialized to a byte array.
        /// </summary>
        /// <returns></returns>
        public override int GetSizeInBytes()
        {
            int nSizeInBytes = 12;
            return nSizeInBytes;
        }

        /// <summary>
        /// Serializes this message into a a byte array.  Notes are not changed in this function.
        /// </summary>
        /// <param name="array"></param>
        public override void Serialize(byte[] array)
        {
            uint offset = 0;
            AddMessageData(array, ref offset, cmd_code);     //CMD
            AddMessageData(array, ref offset, size_in_bytes); //Message Size
            AddMessageData(array, ref offset, (uint)activeelevatorstate);    //Status
        }
    }

    /// <summary>
    /// Command 0x3D (61) with the multifeed state as its single body word.
    /// </summary>
    class SuspendMultifeedMessage : Message
    {
        private int multifeedstate;
        public SuspendMultifeedMessage(int a_multifeedstate)
        {
            cmd_code = 0x3D;
            size_in_bytes = 12;
            multifeedstate = a_multifeedstate;
        }

        /// <summary>
        /// Returns the size of the data of the message when serialized to a byte array.
        /// </summary>
        /// <returns></returns>
        public override int GetSizeInBytes()
        {
            int nSizeInBytes = 12;
            return nSizeInBytes;
        }

        /// <summary>
        /// Serializes this message into a a byte array.  Notes are not changed in this function.
        /// </summary>
        /// <param name="array"></param>
        public override void Serialize(byte[] array)
        {
            uint offset = 0;
            AddMessageData(array, ref offset, cmd_code);     //CMD
            AddMessageData(array, ref offset, size_in_bytes); //Message Size
            AddMessageData(array, ref offset, (uint)multifeedstate);    //suspend multifeed option
        }
    }

    /// <summary>
    /// Command 0x3F (63) with one body word, the constructor argument unchanged.
    /// </summary>
    class OverrideMaxLengthMessage : Message
    {
        private int overridemaxlength;
        public OverrideMaxLengthMessage(int a_overridemaxlength)
        {
            cmd_code = 0x3F;
            size_in_bytes = 12;
            overridemaxlength = a_overridemaxlength;
        }

        /// <summary>
        /// Returns the size of the data of the message when serialized to a byte array.
        /// </summary>
        /// <returns></returns>
        public override int GetSizeInBytes()
        {
            int nSizeInBytes = 12;
            return nSizeInBytes;
        }

        /// <summary>
        /// Serializes this message into a a byte array.  Notes are not changed in this function.
        /// </summary>
        /// <param name="array"></param>
        public override void Serialize(byte[] array)
        {
            uint offset = 0;
            AddMessageData(array, ref offset, cmd_code);     //CMD
            AddMessageData(array, ref offset, size_in_bytes); //Message Size
            AddMessageData(array, ref offset, (uint)overridemaxlength);    //Status
        }
    }
}
