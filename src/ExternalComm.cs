/*
 * Runs a two-socket TCP link with a host PC from a Windows Forms control. ReceiveThread listens on
 * the local port, accepts one connection and reads length-prefixed messages, while SendThread
 * keeps connecting out to the remote address and drains a queue of outgoing Message objects. Each
 * received message is queued and handed to the UI thread through Invoke, where ProcessCommand
 * picks a handler from m_CommandMethod by message id. Three AutoResetEvents make the receive side
 * wait until that handler finishes, so only one message is handled at a time. Handlers update
 * Settings and MainUi and reply through MessageMgr, while SendMessage builds outgoing packets and
 * wakes the send thread. While a download is in progress, the receive side stops parsing headers
 * and passes raw chunks to WriteFileCmd, which writes them through FileManager or FlashUtils.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Net.Sockets;
using System.Net;
using System.Collections;
using System.Threading;
using System.Runtime.InteropServices;

namespace EvteTo
{
    /// <summary>
    /// Derives from Control so that Invoke can run received messages on the thread that owns its
    /// handle. The parameterless constructor creates no handle, sockets, queues, events or threads.
    /// </summary>
    public class ExternalComm : System.Windows.Forms.Control
    {
        #region Public Nested Types

        /// <summary>
        /// Download session data Object
        /// </summary>
        public class DownloadSessionData
        {
            /// <summary>
            /// Download status
            /// </summary>
            private DownloadStates m_downloadStatus;

            /// <summary>
            /// Download type
            /// </summary>
            private DownloadType m_downloadType;

            /// <summary>
            /// Size of the file in bytes
            /// </summary>
            private Int32 m_receiveFileSizeInBytes;

            /// <summary>
            /// Bytes Downloaded
            /// </summary>
            private Int32 m_downloadFileBytesReceived;

            /// <summary>
            /// Percentage Completed
            /// </summary>
            private Int32 m_percentcomplete;

            /// <summary>
            /// FIle Name
            /// </summary>
            private String m_strDownloadFileName;

            /// <summary>
            /// Checksum
            /// </summary>
            private byte[] m_CheckSum = new byte[16];

            /// <summary>
            /// Starts in the reset state that Init defines, so CheckSum is null after construction
            /// even though the field has an initializer.
            /// </summary>
            public DownloadSessionData() 
            {
                Init();
            }

            public void Init() 
            {
                // -1 until a FileDownload command sets the size. Init also runs through
                // ResetDownloadVariables after every finished, failed or refused download.
                m_receiveFileSizeInBytes = -1;
                m_downloadFileBytesReceived = 0;
                m_percentcomplete = 0;
                m_strDownloadFileName = "";
                m_CheckSum = null;
                m_downloadType = DownloadType.Application;
                // Any status other than IN_PROGRESS makes ReceiveThread parse 8-byte headers
                // again, so this reset also ends raw chunk mode.
                m_downloadStatus = DownloadStates.UNKNOWN;
            }
            public Int32 FileSize
            {
                get{return m_receiveFileSizeInBytes;}
                set{m_receiveFileSizeInBytes = value;}
            }

            public Int32 BytesReceived
            {
                get{return m_downloadFileBytesReceived;}
                set{m_downloadFileBytesReceived = value;}
            }

            public string FileName
            {
                get{return m_strDownloadFileName;}
                set{m_strDownloadFileName = value;}
            }

            public Int32 PercentComplete
            {
                // Integer quotient of bytes received over FileSize. FileDownloadCmd turns it into
                // PercentRemaining after the file is opened.
                get{return m_downloadFileBytesReceived / m_receiveFileSizeInBytes;}
            }

            public Int32 PercentRemaining
            {
                // Backed by m_percentcomplete. FileDownloadCmd sets it to 100 minus
                // PercentComplete, or to 0 once that reaches 100.
                get { return m_percentcomplete;}
                set { m_percentcomplete = value;}
            }

            /// <summary>
            /// Download Status
            /// </summary>
            public DownloadStates DownloadStatus
            {
                get { return m_downloadStatus; }
                set { m_downloadStatus = value; }
            }

            /// <summary>
            /// Download Type
            /// </summary>
            public DownloadType SWDownloadType
            {
                get { return m_downloadType; }
                set { m_downloadType = value; }
            }


            /// <summary>
            /// Checksum for downloaded files
            /// </summary>
            public byte[] CheckSum
            {
                // Holds the 16 bytes that FileDownloadCmd copies from the command, or all zeros
                // when the message is too short to carry them. FlashUtils and FileManager get the
                // whole session object by ref.
                get { return m_CheckSum; }
                set { m_CheckSum = value; }
            }
        }

        #endregion
        #region Protected Delegate

        /// <summary>
        /// This is the delegate for message processing. 
        /// To register, message processing functions should be of this prototype
        /// </summary>
        protected delegate void CommandMethod(byte[] data);
        #endregion

        #region Protected Member Variables

        // this thread is the main thread to execute command
        protected System.Threading.Thread m_sendToThread = null;

        // this thread is a client thread that receive c omand
        protected System.Threading.Thread m_receiveFromThread = null;

        // this is socket that handle send request.
        protected Socket m_SendSock = null;

        // this is socket that handle command that receive from client
        private Socket m_ReceiveSock = null;

        // queue that hold the response messages. to package all the message in the queue once
        protected Queue m_SendQueue;

        // queue that hold the command that request from client through TCP/IP
        protected Queue m_ReceiveQueue;  

        // event for send & receive operation, this is signal to give chance for another thread 
        protected AutoResetEvent m_syncSendEvents;
        /// <summary>
        /// Starts signalled so ReceiveThread's first WaitOne passes at once. After that, only
        /// ProcessCommand or a bad header sets it, so the socket read waits until the previous
        /// message has been handled.
        /// </summary>
        protected AutoResetEvent m_syncReceiveEvents;
        /// <summary>
        /// Set by ReceiveThread after each enqueue and consumed by ProcessCommand before it
        /// dequeues.
        /// </summary>
        protected AutoResetEvent m_syncProcessEvents;	

        // this is the array of delegate for process all the request command. the first entry in this 
        // array always have default handler
        protected CommandMethod[] m_CommandMethod;

        // this thread is Main thread.
        protected int m_sendToThreadID;

        /// <summary>
        /// Port that SendThread connects to on m_remoteAddr.
        /// </summary>
        private int m_RemotePort;
        /// <summary>
        /// Port that ReceiveThread listens on. SendMessage also passes it to Messages.ImAlive.
        /// </summary>
        private int m_LocalPort;

        private IPAddress m_remoteAddr;
        
        /// <summary>
        /// Set true by SendThread after each successful Connect; read and written through
        /// IsConnected.
        /// </summary>
        private bool m_bConnected;
        #endregion

        /// <summary>
        /// Shared by ReceiveThread, which reads DownloadStatus to choose header or raw mode, and by
        /// the UI-thread handlers that change it.
        /// </summary>
        DownloadSessionData m_downloadSessionData;
        FileManager m_fileManager;
        /// <summary>
        /// Created on first need by MachineTypeResponse or FileDownloadCmd. The .IMG path of
        /// FileDownloadCmd is the only place that sets DownloadType.OperatingSystem, and it creates
        /// this object before WriteFileCmd uses it.
        /// </summary>
        protected FlashUtils m_flashUtils;
        /// <summary>
        /// Target of every UI update the handlers make; all of those handlers run on the UI thread
        /// through Invoke.
        /// </summary>
        protected MainUi m_rMainUi;
        /// <summary>
        /// Client type stamped on the replies the handlers send. MachineTypeResponse applies
        /// scanner settings only when it is SCB.
        /// </summary>
        protected OCPClient m_clientType;
        /// <summary>
        /// Address that ReceiveThread binds to, read from the LocalAddress app setting, with a
        /// fixed fallback when the key is absent.
        /// </summary>
        private string localAddress = System.Configuration.ConfigurationManager.AppSettings["LocalAddress"] ?? "10.0.0.4";

        #region Constructors

        /// <summary>
        /// Leaves sockets, queues, events and threads unset, so none of the communication members
        /// can be used on an instance built this way.
        /// </summary>
        public ExternalComm() {}

        /// <summary>
        /// This make a TCP/IP connection. Spawn Main thread that receive, send and process command. 
        /// Spawn the client thread to accept the new request.
        /// </summary>
        /// <param name="ipAddress">IP address of client</param>
        /// <param name="remotePort">port number of client </param>
        /// <param name="localPort">local port number to listen on </param>
        public ExternalComm(String ipAddress, int remotePort, int localPort) : base()
        {
            // ReceiveThread hands each message to the UI thread with Invoke, which needs a handle.
            CreateHandle();
            //Parse IP address and port number of the client
            m_remoteAddr = IPAddress.Parse(ipAddress);
            m_RemotePort = remotePort;
            m_LocalPort = localPort;

            //Object Initialization

            //Queue that hold the request from client to host PC
            m_SendQueue = new Queue();

            //Queue that hold the response from host PC to client
            m_ReceiveQueue = new Queue();

            // events to control the comminication send & recieve.
            m_syncSendEvents = new AutoResetEvent(false);
            // Receive starts signalled so the first header read does not wait. Send and process
            // start unsignalled, so their waiters block until there is work.
            m_syncReceiveEvents = new AutoResetEvent(true);
            m_syncProcessEvents = new AutoResetEvent(false);

            //Thread Initialization
            //Thread that sne response messages to client
            m_sendToThread = new Thread(SendThread);
            //Thread that receive response from host PC
            m_receiveFromThread = new Thread(ReceiveThread);
            //Start the receive thread. to start wiath commini
            m_receiveFromThread.Start();

            //Object Initialization
            m_fileManager = new FileManager();
            // Session data starts in its Init state with DownloadStatus UNKNOWN, so ReceiveThread
            // begins in header mode. InitMethodArray, called next, is virtual and empty in this
            // class; m_CommandMethod stays null unless an override assigns it.
            m_downloadSessionData = new DownloadSessionData();

            //Init the delegate array
            InitMethodArray();
        }
        #endregion
        /// <summary>
        /// Process the send thread. package the response message form Queue and send it.
        /// </summary>
        public virtual void SendThread()
        {
            //Create from IPAddress and port number
            IPEndPoint receiveEndPoint = new IPEndPoint(m_remoteAddr ,m_RemotePort);
            // Each pass of the outer loop makes a fresh socket, so a refused or dropped connection
            // is retried after the 3-second pause at the bottom.
            bool successFlag = true;

            while(true)
            {
                successFlag = true;

                try
                {
                    //Socket Creation
                    Socket m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                    //Make a TCP/IP connection
                    m_socket.Connect(receiveEndPoint);

                    //To handle the destroy
                    m_SendSock = m_socket;
                    // m_SendSock is published before the ImAlive is queued. ScannerStateCmd also
                    // closes this socket directly on EnergyStar.
                    IsConnected = true;

                    //To make a "Im Alive" message automatically, after making a TCP/IP connection
                    // this will make the host PC to know that the connection has benn made..
                    InternalMsg internalMsg = new InternalMsg(ScannerMessage.ImAlive, m_clientType);
                    // An ImAlive is sent through MessageMgr after every successful connect,
                    // including reconnects.
                    MessageMgr.SendMessage(internalMsg);

                    SystemManager.Trace("Socket(" + m_remoteAddr + ":"+ m_RemotePort + ")Connected"); 
                }
                catch (SocketException e)
                {
                    // A failed Connect skips the send loop and goes straight to the pause and
                    // retry.
                    successFlag = false;
                    SystemManager.Trace(string.Format("Socket(" + m_remoteAddr + ":"+ m_RemotePort + ")" +
                        "Send SocketException : {0}", e.ErrorCode));
                }

                if(successFlag)
                {
                    // Connected reflects the last socket operation, so a lost link is noticed only
                    // when the loop returns here after a wake-up.
                    while (m_SendSock.Connected)
                    {									
                        // Blocks until SendMessage sets the event. One wake-up drains every queued
                        // message, so several SendMessage calls between wake-ups go out as one
                        // batch.
                        m_syncSendEvents.WaitOne();			
                        //Syncronization

                        Message dataPacket;
                        // The queue lock is held for the whole batch, socket sends included, so
                        // SendMessage calls on other threads wait until the batch is out.
                        lock(m_SendQueue.SyncRoot)
                        {
                            while(0 < m_SendQueue.Count)
                            {
                                //Remove response message from the Queue
                                dataPacket = (Message)m_SendQueue.Dequeue();

                                //GetSize Of Packets
                                Int32 nSize = dataPacket.GetSizeInBytes();
                                // GetSizeInBytes sizes the buffer exactly and Serialize fills it.
                                // The trace below reads the packet's first four bytes back as a
                                // ScannerMessage.
                                byte[] byPacket = new byte[nSize];

                                //Serialize Pacjets
                                dataPacket.Serialize(byPacket);

                                try
                                {
                                    // Send the packets through TCP/IP
                                    m_SendSock.Send(byPacket, byPacket.Length, 0);	
                                    SystemManager.Trace("Socket(" + m_remoteAddr + ":"+ m_RemotePort + ") Sent: "+(ScannerMessage)GetMsgData(byPacket,0) + "\r\n");
                                }
                                catch
                                {
                                    // A failed send is only traced; that message is dropped and
                                    // the loop goes on to the next queued one.
                                    SystemManager.Trace("Socket(" + m_remoteAddr + ":"+ m_RemotePort + ")" + "Send Socket Error: Send");
                                }

                                try
                                {
                                    dataPacket = null;
                                    byPacket = null;
                                }
                                catch
                                {
                                    SystemManager.Trace("Handled exception cleaning up messages");
                                }
                            }//End of While
                        }//lock
                    }

                    try
                    {
                        // Runs once the link is found down. A failure here, such as on a socket
                        // ScannerStateCmd has already closed, is only traced.
                        m_SendSock.Shutdown(SocketShutdown.Both);
                        m_SendSock.Close();
                        SystemManager.Trace("Socket(" + m_remoteAddr + ":"+ m_RemotePort + ")" + "Send Socket Close");
                    }
                    catch
                    {
                        SystemManager.Trace("Socket(" + m_remoteAddr + ":"+ m_RemotePort + ")" + "Send Socket Close Failure");
                    }
                }

                // Pause between connection attempts and after each lost connection; this thread
                // never leaves its outer loop.
                Thread.Sleep(3000);
            } //End of While
        }

        /// <summary>
        /// Receive a message from the host PC
        /// </summary>
        public void ReceiveThread()
        {
            // Backlog for Listen. Only one Accept is made, so this thread serves a single
            // connection for its whole life.
            int nNumberOfSlots = 10;
            IPAddress localMachineAddress = IPAddress.Parse(localAddress);
            IPEndPoint receiveEndPoint = new IPEndPoint(localMachineAddress, m_LocalPort);	// create from IPAddress and port number
            // Header buffer: a 4-byte message type, then a 4-byte total message size. Both are
            // big-endian, and the size counts these 8 bytes.
            byte[] readbuffer = new byte[8];
            // Raw chunk buffer used while a download is in progress; each Receive takes up to its
            // full length, whatever the sender's chunking.
            byte[] downloadBuffer = new byte[16392];
            int nRemaining = 0;
            int nBytesRead = 0;
            int nMessageType = 0;
            int msgsize = 0;
            // Starts non-zero so the main loop runs. It becomes 0 when the connection ends or a
            // read fails.
            int nBytesReceived = 1;

            try
            {
                Socket localreceivesocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                localreceivesocket.Bind(receiveEndPoint);
                localreceivesocket.Listen(nNumberOfSlots);

                // Blocks until the host connects. If bind, listen or accept fails, m_ReceiveSock
                // stays null, the first Receive below throws, and the catch ends the loop.
                m_ReceiveSock = localreceivesocket.Accept();

                SystemManager.Trace("Socket(" + localMachineAddress + ":"+ m_LocalPort + ")" +
                    "Accept Connection");
            }
            catch
            {
                SystemManager.Trace("Socket(" + localMachineAddress + ":"+ m_LocalPort + ")" + 
                    "Receive Socket Error: Bind-Listen-Accept");
            }

            // start the main threa. to send the response.
            nBytesReceived = 1;
            // The send thread starts only after the accept attempt, whether or not that attempt
            // succeeded.
            m_sendToThread.Start();
                
            while(0 != nBytesReceived)
            {
                // Waits until ProcessCommand has handled the previous message, so the mode check
                // below sees any download state that message set.
                m_syncReceiveEvents.WaitOne();			// wait for starting operation

                m_syncReceiveEvents.Reset();				// process one needs to complete to proceed

                byte[] qData = null;

                // The mode is chosen for each read. Once FileDownloadCmd sets IN_PROGRESS, every
                // following read is treated as file data without a header until the session is
                // reset.
                if(m_downloadSessionData.DownloadStatus != DownloadStates.IN_PROGRESS)
                {

                    // receive the message type and size from the host PC. that 
                    // should presize 8 bytes. the message type will be 4 bytes followed by size of 
                    // message that 4 bytes also.
                    try
                    {
                        nBytesReceived = m_ReceiveSock.Receive(readbuffer, readbuffer.Length, 0);
                        // TCP may deliver the header in pieces: the rest is read until all 8
                        // bytes are in or the connection ends.
                        for(int n = nBytesReceived; 0 < n && nBytesReceived < readbuffer.Length; nBytesReceived += n)
                        {
                            // Example: a first read of 3 bytes leaves n at 3. The next call reads
                            // into offset 3 for up to 5 bytes, and a return of 5 brings the count
                            // to 8, which ends the loop. A return of 0 stops the loop with the
                            // count still short.
                            n = m_ReceiveSock.Receive(readbuffer, nBytesReceived, readbuffer.Length - nBytesReceived, 0);
                        }
                    }
                    catch
                    {
                        nBytesReceived = 0;
                        SystemManager.Trace("Socket(" + localMachineAddress + ":"+ m_LocalPort + ")" 
                            + "Socket Receive Header Failed:");
                    }
                    // A connection that ended or failed before a whole header ends the loop, so
                    // the last header is not handled again.
                    if(nBytesReceived < readbuffer.Length)
                    {
                        break;
                    }
                    nBytesRead = 0;

                    // Both words are converted from network order. msgsize includes the 8 header
                    // bytes, so a header-only message has size 8.
                    nMessageType = GetMsgData(readbuffer,nBytesRead);
                    nBytesRead += sizeof(Int32);
                    msgsize = GetMsgData(readbuffer,nBytesRead);
                    nBytesRead += sizeof(Int32);


                    // get remaining to receive
                    nRemaining = msgsize - nBytesRead;
                
                    // Worked cases: size 8 gives nRemaining 0 and an 8-byte qData holding just the
                    // header. Size 20 gives 12 body bytes, read into qData from offset 8. Any size
                    // below 8 goes to the bad-header branch.
                    if(0 == nRemaining)
                    {
                        try
                        {
                            qData = new byte[msgsize];
                            Array.Copy(readbuffer,qData,nBytesRead);
                        
                            SystemManager.Trace("Socket(" + localMachineAddress + ":"+ m_LocalPort + ")" +
                                "Rec:" + (ScannerMessage)nMessageType + " of size : " + msgsize);
                        }
                        catch
                        {
                            SystemManager.Trace("Socket(" + localMachineAddress + ":"+ m_LocalPort + 
                                ") Socket Receive Failed:");
                        }
                    }
                    else if(0 < nRemaining)
                    {
                        // The header is kept at the start of qData, so handlers find the message
                        // type at offset 0 and their own fields from offset 8.
                        qData = new byte[msgsize];
                        Array.Copy(readbuffer,qData,nBytesRead);
                        //receive command data from host PC
                        try
                        {
                            // A connection closed mid-body returns 0, which ends the loop.
                            while(0 < nRemaining && 0 < nBytesReceived)
                            {
                                // Each call fills the next gap, because TCP may split the body
                                // into any number of pieces.
                                nBytesReceived = m_ReceiveSock.Receive(qData, nBytesRead, nRemaining, 0);
                                nRemaining = nRemaining - nBytesReceived;
                                nBytesRead = nBytesRead + nBytesReceived;
                            }
                        }
                        catch
                        {
                            SystemManager.Trace("Socket(" + localMachineAddress + ":"+ m_LocalPort + 
                                ") Socket Receive Failed:");
                        }
                        // If the body stopped short, qData is still queued with its unread tail
                        // left as zeros. The 0 left in nBytesReceived then ends the outer loop
                        // after that entry is handled.
                        SystemManager.Trace(string.Format("Socket({0}:{1}) Receive Command {2} of size : {3}",localMachineAddress,
                            m_LocalPort,(ScannerMessage)nMessageType,msgsize));
                    }
                    else
                    {
                        SystemManager.Trace("Socket(" + localMachineAddress + ":"+ m_LocalPort + ")" + 
                            "Rec Bad Header:" + SystemManager.ToHexString( readbuffer));
                        // Nothing is handed on, so the next header is read at once.
                        m_syncReceiveEvents.Set();
                        continue;
                    }
                }
                else
                {
                    try
                    {
                        // No header is parsed here. Whatever arrives, up to 16392 bytes, becomes
                        // one WriteFile payload, so chunk boundaries follow the sender's writes
                        // and TCP.
                        nBytesReceived = m_ReceiveSock.Receive(downloadBuffer, downloadBuffer.Length, 0);
                    }
                    catch
                    {
                        nBytesReceived = 0;
                        SystemManager.Trace("Socket(" + localMachineAddress + ":"+ m_LocalPort + ")" + 
                            "Socket Receive Download Failed:");
                    }
                    // qData is sized to the bytes actually read. A read of 0 yields an empty
                    // array, which is still queued and handled before the loop condition sees the
                    // 0.
                    qData = new byte[nBytesReceived];
                    Array.Copy(downloadBuffer,qData,nBytesReceived);
                }

                // Add the data to processing queue
                //Synchronization

                lock(m_ReceiveQueue.SyncRoot)
                {
                    // The array now belongs to the queue; ProcessCommand dequeues exactly one
                    // entry per enqueue.
                    m_ReceiveQueue.Enqueue(qData);
                    qData = null;
                }
                // Set before Invoke, so the WaitOne in ProcessCommand passes at once.
                m_syncProcessEvents.Set();

                // process command in main thread.
                try
                {
                    // Invoke blocks this thread until ProcessCommand finishes on the UI thread,
                    // which needs the handle created in the constructor.
                    this.Invoke(new EventHandler(ProcessCommand));
                }
                catch(Exception e)
                {
                    SystemManager.Trace("Socket(" + localMachineAddress + ":"+ m_LocalPort + ")" + (e.Message));
                }
            }

            // exit the main thread when TCP/IP connection is lost.
            try
            {
                // Only the accepted socket is closed. The thread then returns, and no further
                // connection is accepted.
                m_ReceiveSock.Close();
                SystemManager.Trace("Socket(" + localMachineAddress + ":"+ m_LocalPort + 
                    ") Receive Socket Close");
            }
            catch
            {
                SystemManager.Trace("Socket(" + localMachineAddress + ":"+ m_LocalPort + ") Socket Close Failed:");
            }
        }


        /// <summary>
        /// Runs on the UI thread through Invoke. It handles exactly one queued entry, then lets
        /// ReceiveThread read the next.
        /// </summary>
        private void ProcessCommand(object sender, EventArgs e)
        {
            byte[] request = null;
            // ReceiveThread already set this before the Invoke, so the wait normally returns at
            // once.
            m_syncProcessEvents.WaitOne();

            m_syncProcessEvents.Reset();

            lock(m_ReceiveQueue.SyncRoot)
            {
                request = (byte [])m_ReceiveQueue.Dequeue();
                int qSize = m_ReceiveQueue.Count;
            }
            ScannerMessage msg;
            // Raw chunks carry no message id, so during a download every entry is dispatched as
            // WriteFile.
            if(m_downloadSessionData.DownloadStatus == DownloadStates.IN_PROGRESS)
            {
                msg = ScannerMessage.WriteFile;
            }
            else
            {
                // The message id is the first big-endian Int32 of the header-prefixed buffer.
                int d = BitConverter.ToInt32(request,0); 
                d = System.Net.IPAddress.NetworkToHostOrder( d );
                msg = (ScannerMessage)d;
            }

            // Ids of 103 and above are dropped without a trace. Negative ids pass this check but
            // make the array index throw, which is caught and traced like any handler exception.
            if(103 > (int)msg)
            {
                try
                {
                    m_CommandMethod[(int)msg](request);
                    SystemManager.Trace("Command " + msg + " processed\r\n");
                }
                catch(Exception ex)
                {
                    SystemManager.Trace(ex.Message);
                }
            }
            request = null;
            // Set even when the handler threw, so one failing message does not stop the receive
            // loop.
            m_syncReceiveEvents.Set();
        }

        /// <summary>
        /// Fills bytes 2 and 3 of a caller-supplied array of at least 4 bytes with the major and
        /// minor BSP version, and stores the version as a double in Settings.WindowsCEBspVersion.
        /// </summary>
        private void GetBSPVersion(ref byte[] a_bspVersion)
        {
            if(m_flashUtils != null)
                m_flashUtils.GetBSPVersion(ref a_bspVersion);
            // Read the BSP version from the file on the scanner

            String bspVersion = "0.5";

            try
            {
                // Uses the file's first line. Any read error other than a missing file propagates
                // to the caller, SendMessage.
                using (StreamReader fileReader = new StreamReader ("\\Windows\\BSPVer.txt"))
                {
                    bspVersion = fileReader.ReadLine();
                    fileReader.Close();
                }
            }
            catch (FileNotFoundException e)
            {
                SystemManager.Trace (e.Message);
                bspVersion = "0.5";
            }

            //Convert our stringized version to a byte array
            //In other words
            // 0.5 ==> {0x00,0x00,0x00,0x5}

            String[] strValues = bspVersion.Split('.');
                
            // Example: a line of "1.2" splits into 1 and 2, giving a_bspVersion[2]=1,
            // a_bspVersion[3]=2 and WindowsCEBspVersion 1.2. A line without a dot makes
            // strValues[1] throw.
            uint major = Convert.ToUInt32(strValues[0]);
            uint minor = Convert.ToUInt32(strValues[1]);

            a_bspVersion[2] = (byte)major;
            a_bspVersion[3] = (byte)minor;

            Settings.WindowsCEBspVersion = major + (minor * 0.1);
        }

        /// <summary>
        /// Builds the outgoing Message for an InternalMsg from its Msg id, using MsgType, MsgData
        /// or Data as the parameter where the id needs one, then queues it for SendThread. Ids
        /// without a case are traced and nothing is queued.
        /// </summary>
        public void SendMessage(InternalMsg a_internalmsg)
        {
            Message commandResponse = null;
            ScannerMessage m = a_internalmsg.Msg;

            switch(m)
            {
                case ScannerMessage.ImAlive:
                    commandResponse = Messages.ImAlive((uint)m_LocalPort);
                    break;
                case ScannerMessage.MachineType:
                    commandResponse = Messages.MachineTypeRequest();
                    // A fresh 4-byte buffer whose bytes 2 and 3 GetBSPVersion fills; bytes 0 and 1
                    // stay zero.
                    byte[] bspVersionMT = new byte[4]; 
                    GetBSPVersion(ref bspVersionMT);
                    ((MachineTypeRequest)commandResponse).SetBSPVersion( bspVersionMT );
                    break;
                case ScannerMessage.MachineTypeResponse:
                    commandResponse = Messages.MachineTypeResponse();
                    byte[] bspVersionMR = new byte[4]; 
                    GetBSPVersion(ref bspVersionMR);
                    ((MachineTypeResponseMessage)commandResponse).SetBSPVersion(bspVersionMR);
                    break;
                case ScannerMessage.MoveElevator:
                    commandResponse = Messages.MoveElevator((PaperSource)a_internalmsg.MsgType);
                    break;
                case ScannerMessage.ActivityNotification:
                    commandResponse = Messages.ActivityNotification();
                    break;
                case ScannerMessage.EndOfJob:
                    commandResponse = Messages.EndOfJob();
                    break;
                case ScannerMessage.TestNotify:
                    // MsgType selects the test, and each case also switches the UI to the matching
                    // ScannerMode. With an unlisted test type, no mode is set and commandResponse
                    // stays null.
                    switch(a_internalmsg.MsgType)
                    {
                        case (int)TestType.CountOnly:
                            commandResponse = Messages.CountOnlyMode(true);
                            m_rMainUi.SetScannerMode(ScannerMode.CountOnlyMode);
                            break;
                        case (int)TestType.CountOnlyModeMultifeed:
                                commandResponse = Messages.CountOnlyModeWithMultifeed(true);
                            m_rMainUi.SetScannerMode(ScannerMode.CountOnlyModeWithMultifeed);
                            break;
                        case (int)TestType.CountOnlySimpleSorting:
                            commandResponse = Messages.CountOnlyModeSimpleSorting(true);
                            m_rMainUi.SetScannerMode(ScannerMode.CountOnlyModeSimpleSorting);
                            break;
                        case (int)TestType.CountOnlyPatchSorting:
                            commandResponse = Messages.CountOnlyModePatchSorting(true);
                            m_rMainUi.SetScannerMode(ScannerMode.CountOnlyModePatchSorting);
                            break;
                        case (int)TestType.CountOnlyBarcodeSorting:
                            commandResponse = Messages.CountOnlyModeBarcodeSorting(true);
                            m_rMainUi.SetScannerMode(ScannerMode.CountOnlyModeBarcodeSorting);
                            break;
                        case (int)TestType.SelfTest:
                            m_rMainUi.SetScannerMode(ScannerMode.SelfTest);
                            commandResponse = Messages.SelfTest();
                            break;
                        case (int)TestType.PatchTest:
                            commandResponse = Messages.PatchTest(true);
                            m_rMainUi.SetScannerMode(ScannerMode.PatchTest);
                            break;
                        case (int)TestType.PatchReaderTest:
                            commandResponse = Messages.PatchReaderTest(true);
                            m_rMainUi.SetScannerMode(ScannerMode.PatchReaderTest);
                            break;
                        case (int)TestType.PrintTest:
                            commandResponse = Messages.PrintTest(true);
                            m_rMainUi.SetScannerMode(ScannerMode.PrintTest);
                            break;
                          default:
                            break;
                    }
                    break;
                case ScannerMessage.CalibrationRun:
                    // MsgType 0 selects image calibration and 2 selects UDDS calibration. Other
                    // values set no mode and leave commandResponse null.
                    switch(a_internalmsg.MsgType)
                    {
                        case 0:
                            m_rMainUi.SetScannerMode(ScannerMode.ImageCalibration);
                            commandResponse = Messages.ImageCalibration(true);
                            break;
                        case 2:
                            m_rMainUi.SetScannerMode(ScannerMode.UddsCalibration);
                            commandResponse = Messages.UddsCalibration(true);
                            break;
                        default:
                            break;
                    }
                    break;
                case ScannerMessage.EnterStandyResponse:
                    commandResponse = Messages.EnterStandbyResponse();
                    break;
                case ScannerMessage.VersionReponse:
                    commandResponse = Messages.AppVersion();
                    break;
                case ScannerMessage.ScannerLifeData:
                    commandResponse = Messages.ScannerLifeDataRequest();
                    break;
                case ScannerMessage.CycleTransport:
                    commandResponse = Messages.CycleTransport();
                    break;
                case ScannerMessage.LowerElevator:
                    commandResponse = Messages.LowerElevator();
                    break;
                case ScannerMessage.SetUp:
                    commandResponse = Messages.SetupRequest((uint)a_internalmsg.MsgType);
                    break;
                case ScannerMessage.SetUpResponse:
                    commandResponse = Messages.SetupResponse();
                    break;
                case ScannerMessage.StopTransport:
                    commandResponse = Messages.StopTransport();
                    break;
                case ScannerMessage.FileDownloadResponse:
                    commandResponse = Messages.DownloadResponse((DownloadStates)a_internalmsg.MsgType);
                    break;
                case ScannerMessage.GetSerialNumberResponse:
                    commandResponse = Messages.SerialNumberResponse((int)a_internalmsg.MsgType);
                    break;
                case ScannerMessage.Event:
                    commandResponse = Messages.EventNotification((int)a_internalmsg.MsgType);
                    break;
                case ScannerMessage.PrintOffset:
                    commandResponse = Messages.PrintOffset((int)a_internalmsg.MsgType);
                    break;
                case ScannerMessage.SuspendPrinting:
                    commandResponse = Messages.TogglePrinter((uint)a_internalmsg.MsgType);
                    break;
                case ScannerMessage.StackerOptionOverride:
                    commandResponse = Messages.StackerOptionOverride(a_internalmsg.MsgType);
                    break;
                case ScannerMessage.EnableActiveElevator:
                    commandResponse = Messages.ActiveElevatorState(a_internalmsg.MsgType);
                    break;
                case ScannerMessage.SuspendMultifeeds:
                    commandResponse = Messages.SuspendMultifeeds(a_internalmsg.MsgType);
                    break;
                case ScannerMessage.MaxDocLenghtOverride:
                    commandResponse = Messages.OverrideMaxLength(a_internalmsg.MsgType);
                    break;
                case ScannerMessage.UDDSSensorSelect:
                    commandResponse = Messages.UDDSSensorSelect();
                    break;
                case ScannerMessage.ResetPerformanceMeter:
                    commandResponse = Messages.ResetPerformanceMeter((int)a_internalmsg.MsgType);
                    break;
                case ScannerMessage.GetPerformanceMeterReq:
                    commandResponse = Messages.GetPerformanceMeters();
                    break;
                case ScannerMessage.GetLogResponse:
                    commandResponse = Messages.GetLogResponse();
                    break;
                case ScannerMessage.Rescan:
                    commandResponse = Messages.Rescan(a_internalmsg.MsgType);
                    break;
                case ScannerMessage.DualStackingCmd:
                    // MsgType is narrowed to a byte before the DualStacking cast, so only its low
                    // 8 bits count.
                    commandResponse = Messages.SetDualStacking((DualStacking)(byte)a_internalmsg.MsgType);
                    break;
                case ScannerMessage.DualStackingOverride:
                    commandResponse = Messages.SetDualStackingOverride(a_internalmsg.MsgType);
                    break;
                case ScannerMessage.FileUploadCmd:
                    commandResponse = Messages.FileUpload((int)a_internalmsg.MsgType);
                    break;
                case ScannerMessage.FileDownload:
                    commandResponse = Messages.Download(a_internalmsg.Data);
                    break;
                case ScannerMessage.WriteFile:
                    commandResponse = Messages.WriteFile(a_internalmsg.Data);
                    break;
                case ScannerMessage.IncrementImageAddress:
                    commandResponse = Messages.IncrementImageAddress((uint)a_internalmsg.MsgType);
                    break;
                case ScannerMessage.OmitPatch:
                    // Only a MsgType of exactly 1 turns omitting on.
                    commandResponse = Messages.OmitPatch((int)a_internalmsg.MsgType == 1);
                    break;
                case ScannerMessage.EndOfBatch:
                    commandResponse = Messages.EndBatch();
                    break;
                case ScannerMessage.DualStackingTogglePatchCmd:
                    // The value comes from Settings.ExitTogglePatch, which MachineTypeResponse
                    // sets, not from the message.
                    commandResponse = Messages.SetExitStackTogglePatch((uint)Settings.ExitTogglePatch);
                    break;
                case ScannerMessage.GetDiverterPosition:
                    commandResponse = Messages.GetDiverterPosition((uint)a_internalmsg.MsgType);
                    break;
                case ScannerMessage.SetDiverterPosition:
                    // The only case that uses MsgData as well as MsgType.
                    commandResponse = Messages.SetDiverterPosition((uint)a_internalmsg.MsgType, (uint)a_internalmsg.MsgData);
                    break;
                case ScannerMessage.PrintCountAdjust:
                    commandResponse = Messages.PrintCountAdjust((uint)a_internalmsg.MsgType);
                    break;
                case ScannerMessage.UpdateIAData:
                    commandResponse = Messages.UpdateIAData();
                    break;
                case ScannerMessage.GetStapleDetection:
                    commandResponse = Messages.GetStapleDetection();
                    break;
                case ScannerMessage.SetStapleDetection:
                    commandResponse = Messages.SetStapleDetection((uint)a_internalmsg.MsgType);
                    break;
                default:
                    SystemManager.Trace ("Attempted to send unknown message : " + a_internalmsg.Msg);
                    return;
            }

            // Enqueue and Set happen under the queue lock, so SendThread, which drains under the
            // same lock, cannot miss an entry. This call waits here while a batch is being sent.
            lock(m_SendQueue.SyncRoot)
            {
                SystemManager.Trace("Enqueue : " + a_internalmsg.Msg.ToString());
                m_SendQueue.Enqueue(commandResponse);
                m_syncSendEvents.Set();

                // clean up
                a_internalmsg = null;
            }
        }

        /// <summary>
        /// Has no effect beyond a trace.
        /// </summary>
        protected void NoOperation(byte [] data)
        {
            SystemManager.Trace("No Operation Message Handled");
        }
        /// <summary>
        /// The peer's ImAlive resets the UI state to Init. ScannerStateCmd applies the first
        /// WaitForStart or Diagnostics only from Init.
        /// </summary>
        protected void ImAliveCmd( byte[] data )
        {
            m_rMainUi.UpdateScannerState(ScannerState.Init);
        }

        protected void DocumentInfoCmd(byte[] data)
        {
            m_rMainUi.DocumentInfo(data);
        }
        protected void RescanNotification(byte[] data)
        {
            m_rMainUi.RescanNotification(data);
        }
        /// <summary>
        /// Reads the machine type message by fixed byte offsets into big-endian Int32 fields and,
        /// for an SCB client, stores the scanner's capabilities in Settings. A short buffer makes
        /// GetMsgData return 0 for the missing fields.
        /// </summary>
        protected void MachineTypeResponse(byte [] data)
        {
            SystemManager.Trace( ">>>ExternalComm::MachineTypeResponse" );
            // Offsets count from the start of the header-prefixed buffer: 8 is status, 16 and 20
            // the printers, 28 language, 40 model, 124 patch source, 128 and 132 toggle patch, 136
            // IDP, 160 diverters, 164 staple detection and 168 longevity.
            int status = GetMsgData(data, 8 );
            int lowResPrinter = GetMsgData(data, 16 );
            int highResPrinter = GetMsgData(data, 20 );
            Settings.LanguageType ht = ( Settings.LanguageType )( uint )GetMsgData( data, 28);
            BlazeModel scannerModel = (BlazeModel)GetMsgData(data, 40 );
            PatchDetectionSource patchDetectionSource = (PatchDetectionSource)GetMsgData(data, 124);
            int cdsExitStackTogglePatch = GetMsgData(data, 128);
            int exitStackTogglePatch = GetMsgData(data, 132);
            int idpInstalled = GetMsgData(data, 136);

            DiverterType divertersPresent = (DiverterType)(uint)GetMsgData(data, 160);
            int stapleDetectionPresent = GetMsgData(data,164);

            bool LongivityMode = (GetMsgData(data, 168) == 1);

            SystemManager.Trace("ClientType = " + m_clientType);
            SystemManager.Trace("Status = " + status);
            SystemManager.Trace("LowResPrinter = " + lowResPrinter);
            SystemManager.Trace("HighResPrinter = " + highResPrinter);
            SystemManager.Trace("Language = " + ht);
            SystemManager.Trace("BlazeModel = " + scannerModel);
            

            if(m_clientType == OCPClient.SCB)
            {
                // Count-only mode is on when the word at offset 12 is 0.
                Settings.SCBCountOnlyMode = (GetMsgData(data, 12) == 0);
                SystemManager.Trace("SCBCountOnlyMode = " + Settings.SCBCountOnlyMode);

                if(Settings.SCBCountOnlyMode)
                {
                    // Update the scanner state
                    m_rMainUi.UpdateScannerState(ScannerState.Idle);

                    // Sends an Init event when the file is absent. The 150 ms sleep runs on the UI
                    // thread and delays the next handler.
                    if (!File.Exists("\\Hard Disk\\EvteTo.exe"))
                    {
                        InternalMsg internalMsg = new InternalMsg(ScannerMessage.Event, m_clientType, (int)EventCommandWithText.Init);
                        MessageMgr.SendMessage(internalMsg);
                        System.Threading.Thread.Sleep(150);
                    }
                }

                // Settings are written and FlashUtils is updated only when the reported model
                // differs from the stored one.
                if(Settings.ScannerModel != scannerModel)
                {
                    Settings.ScannerModel = scannerModel;
                    Settings.WriteSettings();
                    if(m_flashUtils == null)
                        m_flashUtils = new FlashUtils();
                    m_flashUtils.SetScannerModel(scannerModel);
                }

                Settings.ActiveElevatorEnabled = (GetMsgData(data,76 ) == 1);
                SystemManager.Trace("ActiveElevatorEnabled = " + Settings.ActiveElevatorEnabled);

                Settings.DualStacking = (DualStacking)(byte)GetMsgData(data, 120);
                SystemManager.Trace("DualStacking = " + Settings.DualStacking);

                // A printer counts as installed when the low-resolution printer word is nonzero;
                // the high-resolution word is only traced.
                Settings.PrinterInstalled = (lowResPrinter == 0) ? false:true;
                SystemManager.Trace("PrinterInstalled = " + Settings.PrinterInstalled);

                Settings.PatchDetectionSource = patchDetectionSource;
                SystemManager.Trace("Patch Detection Source = " + Settings.PatchDetectionSource);

                // Set the exit stack toggle patch
                Settings.ExitTogglePatch = exitStackTogglePatch;
                SystemManager.Trace("CDS Toggle Patch Enabled = " + (cdsExitStackTogglePatch != 0));
                SystemManager.Trace("CDS Toggle Patch = " + exitStackTogglePatch);

                Settings.IDPEnabled = (idpInstalled == 1) ? true : false;
                SystemManager.Trace("IDP Installed = " + Settings.IDPEnabled);

                Settings.DivertersPresent = divertersPresent;
                SystemManager.Trace("Diverters = " + divertersPresent);

                Settings.StapleDetectionPresent = (stapleDetectionPresent == 1) ? true : false;
                SystemManager.Trace("Staple Detection Present = " + Settings.StapleDetectionPresent);

                // On BlazeII, the diverter position and the staple detection state are requested
                // only when the hardware reports having them, each followed by a 50 ms sleep on
                // the UI thread.
                if(Settings.GetBlazePlatform() == BlazePlatform.BlazeII)
                {
                    if(divertersPresent == DiverterType.RearExitDiverter || 
                        divertersPresent == DiverterType.RearExitAndTrayDiverters)
                    {
                        // MsgType 1 becomes the selector that SendMessage passes to
                        // Messages.GetDiverterPosition.
                        MessageMgr.SendMessage(new InternalMsg(ScannerMessage.GetDiverterPosition, OCPClient.SCB, 1));
                        System.Threading.Thread.Sleep(50);
                    }
                    if(stapleDetectionPresent == 1)
                    {
                        MessageMgr.SendMessage(new InternalMsg(ScannerMessage.GetStapleDetection, OCPClient.SCB));
                        System.Threading.Thread.Sleep(50);
                    }
                }
            }
            else
            {
                // For other clients, only count-only mode is cleared; the remaining fields are
                // traced or ignored.
                Settings.SCBCountOnlyMode = false;
                SystemManager.Trace("LongivityMode = " + LongivityMode);
            }
        }

        /// <summary>
        /// Ignores the request body and asks for a GetLogResponse for the same client type.
        /// </summary>
        protected void GetLog(byte[] data)
        {
            // Send Event message
            MessageMgr.SendMessage(new InternalMsg(ScannerMessage.GetLogResponse, m_clientType));
        }

        /// <summary>
        /// Applies the incoming machine type data first, then replies with this side's
        /// MachineTypeResponse, whose BSP version SendMessage fills in.
        /// </summary>
        protected void MachineTypeCmd(byte[] data)
        {
            MachineTypeResponse(data);

            InternalMsg intMsg = new InternalMsg(ScannerMessage.MachineTypeResponse, m_clientType);
            MessageMgr.SendMessage( intMsg );
        }

        /// <summary>
        /// Header words at 8, 12 and 16 give the image number, side and format. The image bytes
        /// start at offset 20 and go to the UI as a MemoryStream.
        /// </summary>
        protected void PushImage( byte[] data)
        {
            int imageNum = GetMsgData(data, 8);
            int msgSide = GetMsgData(data, 12);
            ImageFormat msgFormat = (ImageFormat)GetMsgData(data, 16);

            SystemManager.Trace("PushImage : Side : " + msgSide + "  Format : " + msgFormat);
            byte[] bit = null;
            MemoryStream msStreamIn = null;
            try
            {
                // A buffer shorter than 20 bytes makes this throw, leaving msStreamIn null, and
                // UpdatePreviewImage is still called with it.
                bit = new byte[data.Length-20]; 
                Array.Copy(data, 20, bit, 0, data.Length-20);
                msStreamIn = new MemoryStream(bit);
            }
            catch
            {
                if(bit != null) bit = null ;
                SystemManager.Trace(string.Format("Exception creating MemoryStream {0},{1},{2}", imageNum, msgSide, msgFormat));
            }
            
            try
            {
                m_rMainUi.UpdatePreviewImage( msStreamIn, msgSide, msgFormat);
            }
            catch
            {
                // This method disposes the stream only when UpdatePreviewImage throws.
                msStreamIn.Dispose();
                msStreamIn = null;
            }
        }

        /// <summary>
        /// The new state is the big-endian word at offset 8.
        /// </summary>
        protected void ScannerStateCmd( byte[] data )
        {
            int status = System.BitConverter.ToInt32( data, 8 );
            status = IPAddress.NetworkToHostOrder( status );

            // The first WaitForStart or Diagnostics seen while the UI is in Init is applied here,
            // and the method then returns, so the general update at the end is skipped for it.
            if ( (int)ScannerState.WaitForStart == status || status == (int)ScannerState.Diagnostics )
            {
                if ( ( int )ScannerState.Init == ( int )m_rMainUi.GetScannerState() )
                {
                    m_rMainUi.UpdateScannerState ( (ScannerState) status );

                    // 0 means not yet recorded, so the send thread's id is stored only once.
                    if ( 0 == m_sendToThreadID )
                        m_sendToThreadID = m_sendToThread.ManagedThreadId; // main thread id.

                    // Sends the same Init event that MachineTypeResponse sends when the file is
                    // absent, here after a 150 ms pause.
                    if (!File.Exists("\\Hard Disk\\EvteTo.exe"))
                    {
                        System.Threading.Thread.Sleep(150);
                        InternalMsg internalMsg = new InternalMsg(ScannerMessage.Event, m_clientType, (int)EventCommandWithText.Init);
                        MessageMgr.SendMessage(internalMsg);
                        return;
                    }
                    return;
                }
            }

            // EnergyStar closes the outgoing socket instead of changing the UI state. SendThread's
            // send loop runs only while this socket reports Connected, and after leaving that loop
            // the thread reconnects every 3 seconds.
            if ( (int)ScannerState.EnergyStar == status )
            {
                // Energy Star Mode
                // close down the socket.
                try
                {
                    m_SendSock.Shutdown(SocketShutdown.Both);
                    m_SendSock.Close();
                    SystemManager.Trace("Energy Star Send Socket Close");
                }
                catch
                {
                    SystemManager.Trace("Energy Star Socket Close Failure");
                }
            }
            else
            {
                m_rMainUi.UpdateScannerState( (ScannerState) status );
            }

        }

        /// <summary>
        /// Status 1 at offset 8 means the setup was accepted, and the UI then goes to
        /// Settings.SCBMode and WaitForStart. Any other value is only traced.
        /// </summary>
        protected void SetupResponse( byte[] data )
        {
            int status = GetMsgData( data, 8 );
            if ( 1 == status )
            {
                // Enter Count Only if that is what was set via the Testing screen earlier
                m_rMainUi.SetScannerMode ( Settings.SCBMode );
                m_rMainUi.UpdateScannerState( ScannerState.WaitForStart );
            }
            else
            {
                SystemManager.Trace("Setup Failed");
            }
        }

        protected virtual void ClearEventMsg( byte [] data )
        {
            m_rMainUi.ClearEvent( data );
        }

        protected virtual void EventCmdWithText( byte[] data )
        {
            m_rMainUi.EventCmdWithText( data );
        }

        protected virtual void PaperStatusNotification( byte[] data )
        {
            m_rMainUi.PaperStatusNotification( data );
        }

        public bool IsConnected
        {
            get
            {
                return m_bConnected;
            }
            set
            {
                m_bConnected = value;
            }
        }

        /// <summary>
        /// this file download command info.
        /// </summary>
        /// <param name="msgData">The Package in bytes</param>
        public void FileDownloadCmd(byte[] msgData)
        {
            //Recieve the filesize
            int idx = 0;
            // The command, client type and sequence words are read only to step idx; their values
            // are not used.
            GetMsgData(msgData,idx);
            idx += sizeof(Int32);//command 

            GetMsgData(msgData,idx);
            idx += sizeof(Int32);//ClientType

            GetMsgData(msgData,idx);
            idx += sizeof(Int32);//Sequence

            // File size is at offset 12, and the name length in bytes is at offset 16.
            m_downloadSessionData.FileSize = GetMsgData(msgData,idx);
            idx += sizeof(Int32);

            Int32 strSize =  GetMsgData(msgData,idx);
            idx += sizeof(Int32);

            // The name is UTF-16 big-endian, strSize bytes from offset 20. The field is 128 bytes
            // long whatever the name's length, so the checksum starts at 148.
            m_downloadSessionData.FileName = System.Text.Encoding.BigEndianUnicode.GetString(msgData, idx, strSize);
            idx += 128;//FileName field

            byte[] checksum = new byte[16];

            // zero out the CheckSum
            for ( int i=0; i<checksum.Length; i++ )
            {
                checksum[i] = 0;
            }

            //copy the checksum value to chechsum array
            try
            {
                // A copy is tried only when the message has bytes past offset 148. Fewer than 16
                // there makes Array.Copy throw; the exception is caught and the checksum stays all
                // zero.
                if ( msgData.Length > idx )
                    Array.Copy(msgData, idx, checksum, 0, 16);
            }
            catch(Exception e)
            {
                SystemManager.Trace(e.Message);
            }

            m_downloadSessionData.CheckSum = checksum;//checksum value for md5 verification
            // Default type; the .IMG branch below changes it to OperatingSystem for the three
            // known image names.
            m_downloadSessionData.SWDownloadType = DownloadType.Application;

            bool bOpenSuccess = false;

            //check if the file is *.img (contains binary image of the operation system)
            if(m_downloadSessionData.FileName.ToUpper().Contains(".IMG"))
            {
                // Image files go to flash through FlashUtils instead of FileManager; upper-casing
                // makes the name tests case-insensitive.
                if(m_flashUtils == null)
                    m_flashUtils = new FlashUtils();
                m_flashUtils.PrepareForDownload(ref m_downloadSessionData);

                // Example: "nk.img" fails the XLDR and EBOOT tests and selects NK. A name like
                // "app.img" matches none and gets a reply of 0 without starting a download.
                if(m_downloadSessionData.FileName.ToUpper().Contains("XLDR.IMG") == true)
                {
                    m_flashUtils.SetFlashdownloadType(FlashDownloadType.XLDR);
                    m_downloadSessionData.SWDownloadType = DownloadType.OperatingSystem;
                }
                else if(m_downloadSessionData.FileName.ToUpper().Contains("EBOOT.IMG") == true)
                {
                    m_flashUtils.SetFlashdownloadType(FlashDownloadType.EBOOT);
                    m_downloadSessionData.SWDownloadType = DownloadType.OperatingSystem;
                }
                else if(m_downloadSessionData.FileName.ToUpper().Contains("NK.IMG") == true)
                {
                    m_flashUtils.SetFlashdownloadType(FlashDownloadType.NK);
                    m_downloadSessionData.SWDownloadType = DownloadType.OperatingSystem;
                }
                else
                {
                    SystemManager.Trace("Unknown file : " + m_downloadSessionData.FileName + " recieved for download");
                    MessageMgr.SendMessage(new InternalMsg(ScannerMessage.FileDownloadResponse, m_clientType, 0));
                    return;
                }

                // Replies 1 and sets IN_PROGRESS. ReceiveThread waits for this handler to finish,
                // so its very next read is already in raw chunk mode.
                MessageMgr.SendMessage(new InternalMsg(ScannerMessage.FileDownloadResponse, m_clientType, 1));
                m_downloadSessionData.DownloadStatus = DownloadStates.IN_PROGRESS;
                SystemManager.Trace("Download Begin");
                return;
            }
            else
            {
                //open the file in the receiving Directory
                bOpenSuccess = m_fileManager.OpenFile(ref m_downloadSessionData);

                // Example: with PercentComplete 0 after opening, PercentRemaining becomes 100.
                if(100 > m_downloadSessionData.PercentComplete)
                    m_downloadSessionData.PercentRemaining = 100 - m_downloadSessionData.PercentComplete;
                else
                    m_downloadSessionData.PercentRemaining = 0;
            }

            // A failed open replies 0 and resets the session, so ReceiveThread stays in header
            // mode.
            if(bOpenSuccess == true)
            {
                m_downloadSessionData.DownloadStatus = DownloadStates.IN_PROGRESS;
                SystemManager.Trace("Download Begin");
            
                MessageMgr.SendMessage(new InternalMsg(ScannerMessage.FileDownloadResponse, m_clientType, 1));
            }
            else
            {
                MessageMgr.SendMessage(new InternalMsg(ScannerMessage.FileDownloadResponse, m_clientType, 0));

                ResetDownloadVariables();// reset to old values
                SystemManager.Trace("Download Cancel: No storage space");
            }
        }

        /// <summary>
        /// Status word at offset 8. A value of 1 asks MessageMgr for the queued WriteFile to the
        /// same client; other values are only traced.
        /// </summary>
        public void FileDownloadResponse(byte[] data)
        {
            //Get Message Type from byte array
            int nMessageType = GetMsgData(data, 8);

            SystemManager.Trace("File Download Response : " + nMessageType);

            if(nMessageType == 1)
                MessageMgr.SendQueuedMessage(ScannerMessage.WriteFile, m_clientType);

        }

        public void PatchTestData(byte[] data)
        {
            m_rMainUi.PatchTestData( data );
        }

        /// <summary>
        /// Offset 8 is the peer's status, which goes to the UI; offset 12, a byte count, is only
        /// traced.
        /// </summary>
        public void WriteFileResponse(byte[] data)
        {
            // Get Msgs from Packet
            int nMessageType2 = GetMsgData(data, 8);
            int nNumBytesReceivedTo = GetMsgData(data, 12);

            m_rMainUi.WriteFileComplete(nMessageType2);
            
            SystemManager.Trace("Write File Response : " + nMessageType2 + " " + nNumBytesReceivedTo);
        }

        /// <summary>
        /// Writes one chunk of download data. Once FileSize bytes have arrived, it finishes the
        /// session and replies with FileDownloadResponse 1 or 0.
        /// </summary>
        public void WriteFileCmd(byte[] data)
        {
            // Make sure your in the right directory you should be in.
            Int32 sizeLeft = 0;
            DownloadStates status = DownloadStates.FAIL;

            ScannerMessage msgId = (ScannerMessage)GetMsgData(data, 0);
            int headerSize = 0;
            // Only the session's first chunk, while BytesReceived is still 0, is checked for a
            // WriteFile header; when its first big-endian word is the WriteFile id, 8 bytes are
            // skipped. Later chunks are raw file bytes from offset 0.
            if(msgId == ScannerMessage.WriteFile && 
                m_downloadSessionData.BytesReceived == 0)
            {
                headerSize = 8;
                if(m_downloadSessionData.SWDownloadType == DownloadType.Application)
                {
                    //write the data in to file that is byte array   
                    if(m_fileManager.WriteFile(data, 8, data.Length-8))
                    {
                        status = DownloadStates.SUCCESS;
                    }
                }
                else if(m_downloadSessionData.SWDownloadType == DownloadType.OperatingSystem)
                {
                    // FlashUtils reports its own DownloadStates value. Anything other than SUCCESS
                    // or FAIL falls to the in-progress branch below without counting the bytes.
                    status = m_flashUtils.DownloadBinaryImage(data, 8, data.Length-8);
                }
                else
                {
                    SystemManager.Trace("Unknown download type");
                }
                
            }
            else
            {
                //write the data in to file that is byte array   
                if(m_downloadSessionData.SWDownloadType == DownloadType.Application)
                {
                    if(m_fileManager.WriteFile(data, 0, data.Length))
                {
                        status = DownloadStates.SUCCESS;
                }
                }
                else if(m_downloadSessionData.SWDownloadType == DownloadType.OperatingSystem)
                {
                    status = m_flashUtils.DownloadBinaryImage(data, 0, data.Length);
                }
                else
                {
                    SystemManager.Trace("Unknown download type");
                }
            }

            // Example: with FileSize 20000, a first chunk of 16392 bytes that carries the header
            // adds 16384. A second raw chunk of 3616 brings BytesReceived to 20000 and sizeLeft to
            // 0, which completes the download.
            if(status == DownloadStates.SUCCESS)
            {
                //Increment Receive total bytes received (of the file: without the first chunk's header)
                m_downloadSessionData.BytesReceived += data.Length - headerSize;

                //Find out size is complete
                sizeLeft = m_downloadSessionData.FileSize - m_downloadSessionData.BytesReceived;

                //check if it is less than zero
                if(0 >= sizeLeft)
                {
                    //close the dile
                    if(m_downloadSessionData.SWDownloadType == DownloadType.Application)
                    {
                    // Only application downloads have a FileManager file to close; a failed close
                    // turns the result into FAIL.
                    if(m_fileManager.CloseFile() ==  false)
                    {
                        status = DownloadStates.FAIL;
                    }
                    }

                    if(status == DownloadStates.SUCCESS)
                    {
                        MessageMgr.SendMessage(new InternalMsg(ScannerMessage.FileDownloadResponse, m_clientType, 1));
                        m_downloadSessionData.DownloadStatus = DownloadStates.SUCCESS;

                        SystemManager.Trace("Download Complete");
                    }
                    else
                    {
                        MessageMgr.SendMessage(new InternalMsg(ScannerMessage.FileDownloadResponse, m_clientType, 0));
                        m_downloadSessionData.DownloadStatus = DownloadStates.FAIL;
                        SystemManager.Trace("Download Failed");
                    }
                    // Re-enables the UI's parent control whether the download succeeded or failed.
                    m_rMainUi.ControlParent.Enabled = true;
                    // Returns DownloadStatus to UNKNOWN, replacing the SUCCESS or FAIL just set,
                    // and puts ReceiveThread back in header mode.
                    ResetDownloadVariables();
                }

            }//if (status == DownloadStates.SUCCESS)
            else
            {
                // On FAIL, the file is closed and the session reset, whatever the download type.
                if(status == DownloadStates.FAIL)
                {
                    MessageMgr.SendMessage(new InternalMsg(ScannerMessage.FileDownloadResponse, m_clientType, 0));
                    m_fileManager.CloseFile();
                    ResetDownloadVariables();
                    SystemManager.Trace("Download Failed");
                }
                else
                {
                    SystemManager.Trace("Download In Progress...");
                    sizeLeft = m_downloadSessionData.FileSize - m_downloadSessionData.BytesReceived;

                    if(0 >= sizeLeft)
                    {
                        SystemManager.Trace("Checking md5 and flashing...");
                    }
                }
            }
        }
        public void ScannerLifeDataResponse(byte[] data)
        {
            m_rMainUi.ScannerLifeDataResponse( data );
        }

        /// <summary>
        /// Words at offsets 0 and 4 are read and discarded. The reason code at 8 and the time in
        /// seconds at 12 go to the UI, with 0 as the third argument.
        /// </summary>
        public void EnergyStarCountDownCmd(byte[] data)
        {
            GetMsgData(data, 0);
            GetMsgData(data, 4);
            uint reasonCode = (uint)GetMsgData(data, 8);
            uint timeSec = (uint)GetMsgData(data, 12);
            m_rMainUi.EnergyStarCountDown(reasonCode, timeSec, 0);
        }

        /// <summary>
        /// Initialize the job format from the host setup data
        /// </summary>
        /// <param name="data"></param>
        protected void SetupCmd(byte[] data) 
        {
            // A parse failure is only traced; the reply and the mode selection below still run
            // with whatever JobSetup holds.
            try
            {
                JobSetup.Init(data);
            }
            catch
            {
                SystemManager.Trace("Caught exception parsing setup cmd");
            }
            
            JobOverrides.Init();
            // The SetUpResponse is sent before the mode is chosen.
            MessageMgr.SendMessage(new InternalMsg(ScannerMessage.SetUpResponse, m_clientType));

            // Precedence: any calibration wins, then count-only without a print or patch test,
            // then print test, patch test and patch reader test. Only when none applies is the
            // diagnostic session flag cleared and the indexing format checked.
            if( CalibrationType.NoCalibration != JobSetup.Calibration )
            {
                switch( JobSetup.Calibration )
                {
                    case CalibrationType.ImageCalibration:
                        m_rMainUi.ClearCountAreaText();
                        m_rMainUi.SetScannerMode( ScannerMode.ImageCalibration );
                        break;
                    case CalibrationType.MechanicalCalibration:
                        m_rMainUi.ClearCountAreaText();
                        m_rMainUi.SetScannerMode( ScannerMode.MechCalibration );
                        break;
                    case CalibrationType.UDDSCalibration:
                        m_rMainUi.ClearCountAreaText();
                        m_rMainUi.SetScannerMode( ScannerMode.UddsCalibration );
                        break;
                    case CalibrationType.PatchReaderCalibration:
                    m_rMainUi.ClearCountAreaText();
                        m_rMainUi.SetScannerMode( ScannerMode.PatchReaderCalibration);
                        break;
                    case CalibrationType.MicrophoneTestCal:
                        {
                            m_rMainUi.ClearCountAreaText();
                            m_rMainUi.SetScannerMode(ScannerMode.MicrophoneTestCal);
                        }
                        break;
                    default:
                        // An unlisted calibration type sets ScannerMode.None and still returns
                        // early.
                        m_rMainUi.SetScannerMode( ScannerMode.None );
                        break;
                }
                return;
            }
            if( JobSetup.CountOnlyMode && !JobSetup.PrintTestEnabled && PatchTestType.None == JobSetup.PatchTest )
            {
                m_rMainUi.SetScannerMode( ScannerMode.CountOnlyMode );
                return;
            }
            if( JobSetup.PrintTestEnabled )
            {
                m_rMainUi.SetScannerMode( ScannerMode.PrintTest );
                return;
            }
            if( PatchTestType.PatchTest == JobSetup.PatchTest )
            {
                m_rMainUi.SetScannerMode( ScannerMode.PatchTest );
                return;
            }
            if( PatchTestType.PatchReaderTest == JobSetup.PatchTest )
            {
                m_rMainUi.SetScannerMode( ScannerMode.PatchReaderTest );
                return;
            }
            Settings.DiagnosicSession = false;
            m_rMainUi.SetScannerMode( ScannerMode.None );
            m_rMainUi.CheckIndexingFormatChange();
        }

        protected void UpdateIAData(byte[] data)
        {
            m_rMainUi.UpdateIAData(data);
        }
        
        protected void GetDiverterResponse(byte[] data)
        {
            // The type at offset 8 is tested as flags. Rear exit is checked first, so a value with
            // both the rear exit and tray bits updates only the rear exit position.
            DiverterType diverterType = (DiverterType)(uint)GetMsgData(data, 8);
            DiverterPosition diverterPosition = (DiverterPosition)GetMsgData(data, 12);
            
            SystemManager.Trace("Get Diverter response : " + diverterType + " = " + diverterPosition);

            if((diverterType & DiverterType.RearExitDiverter) == DiverterType.RearExitDiverter)
            {
                Settings.RearExitDiverterPosition = diverterPosition;
            }
            else if((diverterType & DiverterType.TrayDiverter) == DiverterType.TrayDiverter)
            {
                Settings.TrayDiverterPosition = diverterPosition;
            }
        }

        protected void GetStapleDetectionResponse(byte[] data)
        {
            // Any nonzero word at offset 8 means enabled.
            Settings.StapleDetectionEnabled = Convert.ToBoolean(GetMsgData(data, 8));
            SystemManager.Trace("Staple Detection = " + Settings.StapleDetectionEnabled);
        }

        protected void GetRearExitPatchSortingResponse(byte[] data)
        {
            Settings.RearExitPatchSorting = (RearExitSorting)GetMsgData(data, 8);
            SystemManager.Trace("Rear Exit Patch Sorting = " + Settings.RearExitPatchSorting);
        }

        /// <summary>
        /// Saves settings before replying. The reply goes to OCPClient.IPB, whichever client sent
        /// the command.
        /// </summary>
        protected void EnterStandbyCmd( byte[] data )
        {
            // Write the settings file
            Settings.WriteSettings();

            MessageMgr.SendMessage(new InternalMsg(ScannerMessage.EnterStandyResponse, OCPClient.IPB));
        }

        /// <summary>
        /// Deletes the touch calibration file and the alternate parameter file when present. The
        /// first error stops the rest and is only traced.
        /// </summary>
        protected void ClearFlash( byte[] data)
        {
            try
            {
                if (File.Exists("\\.\\Hard Disk\\TouchCal.Dat"))
                {
                    File.Delete("\\.\\Hard Disk\\TouchCal.Dat");
                }

                if (File.Exists("\\.\\Hard Disk\\" + ParameterFile.sOcpAltParamFile))
                {
                    File.Delete("\\.\\Hard Disk\\" + ParameterFile.sOcpAltParamFile);
                }
            }
            catch (Exception exception)
            {
                SystemManager.Trace(exception.Message);
            }
        }

        protected void PerformanceMeterData( byte[] data )
        {
            m_rMainUi.PerformanceMeterData( data );
        }
        
        protected void VersionCmd( byte[] data )
        {
            MessageMgr.SendMessage(new InternalMsg(ScannerMessage.VersionReponse, m_clientType));
        } 

        protected void SerialNumberCmd( byte[] data )
        {
            // Stores the serial number from offset 8, then asks SCB for its machine type.
            int serialNumber = GetMsgData(data, 8 );
            Settings.SerialNumber = serialNumber;
            MessageMgr.SendMessage(new InternalMsg(ScannerMessage.MachineType, OCPClient.SCB));
        }

        protected void SetLanguage(byte[] data)
        {
            Settings.LanguageType ht = (Settings.LanguageType)(uint) GetMsgData(data, 8);
            SystemManager.Trace("SetLanguage : " + ht);

            // The UI language changes only when HostOverrides.Language holds uint.MaxValue and the
            // host's language differs from the stored one. The stored host language is then saved
            // whenever it changed.
            if ( HostOverrides.Language == uint.MaxValue && Settings.HostLanguage != ht )
            {
                Settings.SetLanguage(ht);
                Settings.SetCurrentFont();
                m_rMainUi.LanguageChange();
            }
            if (ht != Settings.HostLanguage)
            {
                Settings.HostLanguage = ht;
                Settings.WriteSettings();
            }
        }
        
        protected void GetSerialNumberCmd( byte[] data )
        {
            int num = 0;
            //read the serial number from \\Hard Disk\\SerialNumber.dat
            try
            {
                // Reads a little-endian Int32 through BinaryReader, unlike the big-endian wire
                // fields. A missing file gives 0; other errors propagate to ProcessCommand, which
                // traces them.
                using (BinaryReader reader = new BinaryReader(System.IO.File.Open("\\Hard Disk\\SerialNumber.dat", 
                    System.IO.FileMode.Open)))
                {
                    num = reader.ReadInt32();
                }
            }
            catch (FileNotFoundException e)
            {
                SystemManager.Trace (e.Message);
                num = 0;
            }

            MessageMgr.SendMessage(new InternalMsg(ScannerMessage.GetSerialNumberResponse, 
                m_clientType, 
                num));
        }

        /// <summary>
        /// Steps through the upload reply header, traces the ID, size and name, and passes the
        /// whole buffer with the decoded name to the UI.
        /// </summary>
        protected void FileUploadResponse(byte[] data)
        {
            int idx = 0;
            // Nothing with this
            GetMsgData( data, idx );
            idx += sizeof( Int32 );// ScannerCommand

            //equal to Settings.OwnClientType
            GetMsgData( data, idx );
            idx += sizeof( Int32 );// ClientType

            int nId = GetMsgData( data, idx );
            idx += sizeof( Int32 );// Param File ID
            SystemManager.Trace(string.Format("Fileupload response : ID - {0}", nId));

            int nSize = GetMsgData( data, idx );
            idx += sizeof( Int32 );// Size of parameter file returned
            SystemManager.Trace(string.Format("Fileupload response : Size - {0}", nSize));

            // Size of the filename
            nSize = GetMsgData( data, idx );
            idx += sizeof( Int32 );
            SystemManager.Trace(string.Format("Fileupload response : FileNameSize - {0}",nSize));

            string strFile="";
            try
            {
                // Scans the name field from offset 20 up to 83 for a UTF-16 zero character.
                // Example: "AB" occupies bytes 20 to 23, and the zero pair at 24 sets nSize to 4.
                // With no terminator, nSize keeps the name size read from the header.
                for (int i = 20; i < 84; i += 2)
                {
                    if (data[i] == 0 && data[i + 1] == 0)
                    {
                        nSize = i - 20;
                        break;
                    }
                }
                
                // idx is 20 here as well, matching where the scan starts. The name field is then
                // stepped over as 128 bytes, so the checksum copy reads from 148.
                strFile = System.Text.Encoding.BigEndianUnicode.GetString( data, idx, nSize );
                strFile.Trim();
                SystemManager.Trace(string.Format("Fileupload response : FileName - {0}", strFile));
            }
            catch
            {
                SystemManager.Trace("Exception decoding filename");
            }
            idx += 128; 

            byte[] checksum = new byte[16];

            try
            {
                Array.Copy(data, idx, checksum, 0, 16);
            }
            catch
            {
                SystemManager.Trace("Exception copying checkSum ");
            }

            m_rMainUi.ParameterFileData(data, strFile);
        }

        #region Private Functions
        /// <summary>
        /// Called after every finished, failed or refused download.
        /// </summary>
        private void ResetDownloadVariables()
        {
            // Set all the download variables back to there defaults
            m_downloadSessionData.Init();
        }

        /// <summary>
        /// Reads a big-endian Int32 at startIndex; bytes 00 00 01 2C give 300. Any failure, such as
        /// fewer than 4 bytes left, is traced and returns 0, which callers cannot tell from a real
        /// 0.
        /// </summary>
        public static int GetMsgData( byte[] msg, int startIndex )
        {
            int result = 0;
            try
            {
                result = System.BitConverter.ToInt32(msg,startIndex);
                result = System.Net.IPAddress.NetworkToHostOrder( result );
            }
            catch(Exception ex)
            {
                SystemManager.Trace("Caught Exception : " + ex.Message + "in GetMsgData");
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Called last in the three-argument constructor. It is empty here, so m_CommandMethod is
        /// assigned only if an override does it.
        /// </summary>
        public virtual void InitMethodArray()
        {
        }

    }
}
