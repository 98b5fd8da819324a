/*
 * Bundles a ScannerMessage code and an OCPClient with either a byte payload or up to two integers,
 * so one object type carries the messages handed to MessageMgr.
 */
using System;

namespace EvteTo
{
    public class InternalMsg
    {
        /// <summary>
        /// Copies the payload into a new array, so changes the caller later makes to a_data do not
        /// reach the message; the two integer fields keep their default of 0.
        /// </summary>
        public InternalMsg(ScannerMessage m, OCPClient c, byte[] a_data)
        {
            msg = m;
            client = c;
            m_data = new byte[a_data.Length];
            Array.Copy(a_data, m_data, m_data.Length);
        }
        /// <summary>
        /// The integer constructors leave m_data null, so Data is only set through the byte-array
        /// constructor or the setter.
        /// </summary>
        public InternalMsg(ScannerMessage m, OCPClient c, int mType)
        {
            msg = m;
            client = c;
            data0 = mType;
            data1 = 0;
        }
        public InternalMsg(ScannerMessage m, OCPClient c, int mType, int mData)
        {
            msg = m;
            client = c;
            data0 = mType;
            data1 = mData;
        }
        public InternalMsg(ScannerMessage m, OCPClient c)
        {
            msg = m;
            client = c;
            data0 = 0;
            data1 = 0;
        }

        public ScannerMessage Msg
        {
            get { return msg; }
            set { msg = value; }
        }
        public OCPClient Client
        {
            get { return client; }
            set { client = value; }
        }
        public int MsgType
        {
            get { return data0; }
            set { data0 = value; }
        }
        public int MsgData
        {
            get { return data1; }
            set { data1 = value; }
        }
        /// <summary>
        /// Unlike the constructor, the setter keeps the given array reference without copying it.
        /// </summary>
        public byte[] Data
        {
            get { return m_data; }
            set { m_data = value; }
        }

        private ScannerMessage msg;
        private OCPClient client;
        private int data0;
        private int data1;
        private Byte[] m_data;
    }
}
