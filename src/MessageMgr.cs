/*
 * Routes messages from the UI to the two controller connections and keeps a list of messages held
 * back for later. Init must run first to create the SCB and IPB connections; until then
 * SendMessage only traces. Queued messages are matched by client and message type and then sent
 * one at a time through SendMessage.
 */
namespace EvteTo
{
	using System;
	using System.Collections;
		
	// Message manager class.
	public static class MessageMgr 
	{ 
		static ArrayList m_queuedmessages = new ArrayList();
		static IPBComm	ipbComm = null;
		static SCBComm	scbComm = null;

		public static void Init(MainUi Ui) 
		{ 
			scbComm = new SCBComm(Ui);
			ipbComm = new IPBComm(Ui);
		} 
		
		public static void SendActivityNotification()
		{
			InternalMsg Act = new InternalMsg(ScannerMessage.ActivityNotification, OCPClient.IPB);
			SendMessage(Act);
		}
				
		public static void QueMessage(InternalMsg msg) 
		{ 
			lock (m_queuedmessages)
			{
				m_queuedmessages.Add(msg);
			}
		} 
		
		/// <summary>
		/// Sends and removes only the first match. The break right after Remove is needed because
		/// the foreach enumerator cannot continue over a list that has just changed.
		/// </summary>
		public static void SendQueuedMessage(ScannerMessage a_message, OCPClient a_client) 
		{	
			lock (m_queuedmessages)
			{
		
				foreach (InternalMsg msg in m_queuedmessages)
				{
					try
					{
						if( (msg.Client == a_client) && ( msg.Msg == a_message) )
						{
							if (msg.Data != null) 
							{
								// The copy carries Data when it is present, and MsgType otherwise.
								SendMessage(new InternalMsg(msg.Msg, msg.Client, msg.Data));
							}
							else
							{
								SendMessage(new InternalMsg(msg.Msg, msg.Client, msg.MsgType));
							}
							m_queuedmessages.Remove(msg);
							break;
						}
					}
					catch(Exception e)
					{
						SystemManager.Trace(e.Message);
					}
				}
			}
		} 
		
		public static bool MessageQueued(ScannerMessage a_message, OCPClient a_client) 
		{	
			lock (m_queuedmessages)
			{
				foreach (InternalMsg msg in m_queuedmessages)
				{
					
					try
					{
						if( (msg.Client == a_client) && ( msg.Msg == a_message) )
						{
							return true;
						}
					}
					catch(Exception e)
					{
						SystemManager.Trace(e.Message);
					}
				}
			}
			return false;
		} 
		
		public static void SendMessage(InternalMsg msg) 
		{     
			try
			{
				// IPB messages go to the IPB connection only while it is connected. Every other
				// message is relabelled SCB, so the SCB branch depends only on scbComm existing,
				// and ActivityNotification is dropped there rather than sent.
				if((msg.Client == OCPClient.IPB) && (ipbComm != null) && (ipbComm.IsConnected))
				{
					ipbComm.SendMessage(msg); 
					return;
				}
				msg.Client = OCPClient.SCB;//fall through.
				if((msg.Client == OCPClient.SCB) && (scbComm != null))
				{
					if(msg.Msg != ScannerMessage.ActivityNotification)
					{
						scbComm.SendMessage(msg); 
					}
					return;
				}
				SystemManager.Trace(string.Format("Attempted to send message {0} to Uninitialized client {1}", msg.Msg, msg.Client));
			}
			catch(Exception e)
			{
				SystemManager.Trace("SendMessage : " + e.Message);
			}
		} 
	} 	
}
