/*
 * Routes commands from the image processing board to handler methods by command number. Besides
 * the commands that the SCB also sends (state, events, files, images, progress, the
 * life data that answers the Information request sent to this board), only this board
 * reaches the performance meters, the energy-star countdown, the log, version and serial-number
 * requests, clear flash and the rescan notification. The board's address and ports are not given
 * by the board code: the panel listens on 5003, the port its ImAlive reports as 3, and connects
 * to the board on 5002; the address comes from the program's .config (IPBAddress).
 */
using System;
using System.Configuration;

namespace EvteTo
{
    public class IPBComm : ExternalComm
    {
        #region fields
        static string IPB_IPAddress = ConfigurationManager.AppSettings["IPBAddress"] ?? "10.0.0.3";
        static int ClientPort = 5002;
        static int ServerPort = 5003;
        #endregion

        #region constructor
        public IPBComm(MainUi mainUi)
            : base(IPB_IPAddress, ClientPort, ServerPort)
        {
            m_rMainUi = mainUi;
            m_clientType = OCPClient.IPB;
        }
        #endregion

        #region methods
        /// <summary>
        /// Initializes m_CommandMethod array with desired methods
        /// </summary>
        public override void InitMethodArray()
        {
            m_CommandMethod = new CommandMethod[104];
            m_CommandMethod[0] = NoOperation;
            m_CommandMethod[1] = ImAliveCmd;
            m_CommandMethod[16] = FileDownloadCmd;
            m_CommandMethod[17] = FileDownloadResponse;
            m_CommandMethod[18] = WriteFileCmd;
            m_CommandMethod[19] = VersionCmd;
            m_CommandMethod[27] = ScannerStateCmd;
            m_CommandMethod[30] = ScannerLifeDataResponse;
            m_CommandMethod[31] = ProgressBarCmd;
            m_CommandMethod[32] = EnergyStarCountDownCmd;
            m_CommandMethod[41] = ClearFlash;
            m_CommandMethod[43] = GetLog;
            m_CommandMethod[45] = EventCmdWithText;
            m_CommandMethod[53] = EnterStandbyCmd;
            m_CommandMethod[56] = SerialNumberCmd;
            m_CommandMethod[58] = GetSerialNumberCmd;
            m_CommandMethod[60] = WriteFileResponse;
            m_CommandMethod[68] = PerformanceMeterData;
            m_CommandMethod[69] = ClearEventMsg;
            m_CommandMethod[72] = FileUploadResponse;
            m_CommandMethod[73] = PushImage;
            m_CommandMethod[77] = RescanNotification;
            m_CommandMethod[103] = NoOperation;
        }

        private void ProgressBarCmd(byte[] data)
        {
            m_rMainUi.ProgressBarCmd(data);
        }
        #endregion
    }
}
