/*
 * Routes commands from the scanner control board to handler methods by command number, and turns
 * some of them into scanner state changes. All handlers share the main UI reference for reading
 * and setting state. They also share the message manager, which sends internal messages tagged
 * with this board's client type. Events and transport inactivity stop the transport, document info
 * starts a scan that was waiting, and a write-file response releases a queued elevator move.
 */
using System;
using System.Net;
using System.Configuration;

namespace EvteTo
{
    public class SCBComm : ExternalComm
    {
        #region fields
        static string SCB_IPAddress = ConfigurationManager.AppSettings["SCBAddress"] ?? "10.0.0.2";
        static int ClientPort = 5005;
        static int ServerPort = 5006;
        #endregion

        #region constructor
        /// <summary>
        /// Passes the fixed board address and both ports to the base class. It then stores the UI
        /// that the handlers report to and the client type stamped on every internal message.
        /// </summary>
        public SCBComm(MainUi mainUi)
            : base(SCB_IPAddress, ClientPort, ServerPort)
        {
            m_rMainUi = mainUi;
            m_clientType = OCPClient.SCB;
        }
        #endregion

        #region methods

        /// <summary>
        /// Initializes m_CommandMethod array with desired methods
        /// </summary>
        public override void InitMethodArray()
        {
            // Slots are indexed by command number, so the length must stay above the highest
            // number registered, 103 here. Numbers without an assignment are left null.
            m_CommandMethod = new CommandMethod[104];
            //Cmd 0
            m_CommandMethod[0] = NoOperation;
            m_CommandMethod[1] = ImAliveCmd;
            m_CommandMethod[2] = MachineTypeCmd;
            m_CommandMethod[3] = MachineTypeResponse;   // cmd 3
            m_CommandMethod[4] = SetupCmd;
            m_CommandMethod[5] = SetupResponse;
            m_CommandMethod[26] = TransportInactivity;
            m_CommandMethod[31] = ProgressBarCmd;
            m_CommandMethod[27] = ScannerStateCmd;
            m_CommandMethod[16] = FileDownloadCmd;
            m_CommandMethod[18] = WriteFileCmd;
            m_CommandMethod[53] = EnterStandbyCmd;
            m_CommandMethod[30] = ScannerLifeDataResponse;
            m_CommandMethod[24] = DocumentInfoCmd;
            m_CommandMethod[25] = PaperStatusNotification;
            // Command 23 is accepted but ignored.
            m_CommandMethod[23] = NoOperation;
            m_CommandMethod[45] = EventCmdWithText;
            m_CommandMethod[69] = ClearEventMsg;
            m_CommandMethod[72] = FileUploadResponse;
            m_CommandMethod[17] = FileDownloadResponse;
            // CMD 60 -- from SCB
            m_CommandMethod[60] = WriteFileResponse;
            m_CommandMethod[33] = PatchTestData;
            m_CommandMethod[73] = PushImage;
            m_CommandMethod[88] = UpdateIAData;
            // Diverter and Staple Detection
            m_CommandMethod[93] = GetDiverterResponse;
            m_CommandMethod[99] = GetStapleDetectionResponse;
            m_CommandMethod[97] = SetLanguage;
            m_CommandMethod[103] = NoOperation;
        }
        /// <summary>
        /// Update the progressbar on the unit.
        /// </summary>
        /// <param name="data">byte array containing MSG</param>
        private void ProgressBarCmd(byte[] data)
        {
            m_rMainUi.ProgressBarCmd(data);
        }

        protected void DocumentInfoCmd(byte[] data)
        {
            // Only a document arriving in WaitForStart moves the state to Scanning. In any other
            // state the state is left unchanged before the base handler processes the document.
            if (m_rMainUi.GetScannerState() == ScannerState.WaitForStart)
                m_rMainUi.UpdateScannerState(ScannerState.Scanning);
            base.DocumentInfoCmd(data);
        }

        private void TransportInactivity(byte[] data)
        {
          // The contents of data are not read: every inactivity report sets Idle and then requests
          // a transport stop.
          m_rMainUi.UpdateScannerState(ScannerState.Idle);
          MessageMgr.SendMessage(new InternalMsg(ScannerMessage.StopTransport, m_clientType));
        }

        /// <summary>
        /// The write file response. If a request to move the elevator was queued
        /// in the meantime, it is sent now.
        /// </summary>
        /// <param name="data">byte array containing MSG</param>
        public void WriteFileResponse(byte[] data)
        {
            // The base handling runs first, so a queued elevator move goes out only after the file
            // write is reported. If no move is queued, nothing more is sent.
            base.WriteFileResponse(data);
            // handle queued request for this command now
            if(MessageMgr.MessageQueued(ScannerMessage.MoveElevator, OCPClient.SCB))
                MessageMgr.SendQueuedMessage(ScannerMessage.MoveElevator, OCPClient.SCB);
        }
        private void EventCmd(byte[] data)
        {
          MessageMgr.SendMessage(new InternalMsg(ScannerMessage.StopTransport, m_clientType));
        }
        protected override void EventCmdWithText(byte[] data)
        {
            // Reads four bytes at offset 168, so data must hold at least 172 bytes or BitConverter
            // throws. The bytes are read as big-endian: 00 00 00 0A reads as 0x0A000000 on a
            // little-endian host, then swaps to 10 and takes the WaitForStart branch.
            uint eventInHex = BitConverter.ToUInt32(data, 168);
            eventInHex = (uint)IPAddress.NetworkToHostOrder((Int32)eventInHex);
            switch (eventInHex)
              {
                // Both groups below request a transport stop. They differ only in whether the
                // state becomes WaitForStart or Idle.
                case 2:
                case 4:
                case 10:
                    {
                      m_rMainUi.UpdateScannerState(ScannerState.WaitForStart);
                      MessageMgr.SendMessage(new InternalMsg(ScannerMessage.StopTransport, m_clientType));
                    }
                    break;
                case 0:
                case 1:
                case 3:
                case 8:
                case 9:
                    {
                      m_rMainUi.UpdateScannerState(ScannerState.Idle);
                      MessageMgr.SendMessage(new InternalMsg(ScannerMessage.StopTransport, m_clientType));
                    }
                    break;
                // Codes 11 to 13 and any unlisted code change nothing here, yet every code still
                // reaches the base handler below.
                case 11:
                case 12:
                case 13:
                    break;
                default:
                    break;
              }
            base.EventCmdWithText(data);
        }

        public override void SendThread()
        {
            base.SendThread();
        }
        #endregion
    }
}
