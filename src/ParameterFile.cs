/*
 * Keeps an ordered list of Parameter entries read from "name value" text lines, taken either from
 * a file or from file bytes inside a host message, plus a snapshot list used by Modified and for
 * rollback when message parsing fails. PopulateParamListFromStream does all line parsing, while
 * ReadVisibilityFile and WriteVisibilityFile keep per-name visibility flags in a separate file in
 * the Hard Disk folder. Serialize and FormattedFileSize produce the ASCII body that
 * SendUpdatedParameterFile checksums and sends after a fixed 160-byte header. Each successful load
 * and each WriteFile calls SyncOrigParams, so Modified then reports false until the list changes.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Net;

namespace EvteTo
{
    public class ParameterFile
    {
        /// <summary>
        /// Current, editable entries; the indexer, Add and PopulateParamListFromStream write into
        /// it.
        /// </summary>
        private ArrayList m_parameters;
        /// <summary>
        /// Deep copies taken by SyncOrigParams; Modified compares against them and Init(byte[])
        /// restores from them on failure.
        /// </summary>
        private ArrayList m_origParameters;
        public static string sAlterationFileIn              = "AltParams.txt";
        public static string sAlterationFileOut             = "OcpAltParams.txt";
        public static string sIpbOverrideFile               = "IpbOverrides.txt";
        public static string sScbOverrideFile               = "ScbOverrides.txt";
        public static string sOcpAltParamFile               = "AltParams.txt";
        public static string sAlterationFileData            = "AltParamData.txt";
        public static string sMaintenanceIntervalFileData   = "MaintenanceInterval.txt";
        public static string sOcpAltParamApplicationOverride= "APPLICATION_OVERRIDE";
        public ParameterFile()
        {
            m_parameters = new ArrayList();
            m_origParameters = new ArrayList();
        }

        /// <summary>
        /// The setter stores the given Parameter itself, whereas Add stores a copy, so a caller
        /// that keeps editing an instance set here also changes this list.
        /// </summary>
        public Parameter this[int index]
        {
            get
            {
                return (Parameter)m_parameters[index];
            }
            set
            {
                m_parameters[index] = value;
            }
        }
        /// <summary>
        /// Copies each entry rather than its reference, so later edits to current entries do not
        /// alter the snapshot.
        /// </summary>
        public void SyncOrigParams()
        {
            m_origParameters.Clear();
            foreach (Parameter param in m_parameters)
            {
                m_origParameters.Add((new Parameter(param)));
            }
        }
        public int Count
        {
            get
            {
                return m_parameters.Count;
            }
        }
        /// <summary>
        /// Compares only Name and Value, position by position: a change to Visible alone reports
        /// false, reordering reports true, and any difference in count reports true.
        /// </summary>
        public bool Modified
        {
            get
            {
                bool blModified = false;

                if (m_origParameters.Count == m_parameters.Count)
                {
                    for (int i = 0; i < m_parameters.Count; i++)
                    {
                        if (((Parameter)m_parameters[i]).Name != ((Parameter)m_origParameters[i]).Name ||
                            ((Parameter)m_parameters[i]).Value != ((Parameter)m_origParameters[i]).Value)
                        {
                            blModified = true;
                            break;
                        }
                    }
                }
                else
                {
                    blModified = true;
                }

                return blModified;
            }
        }

        /// <summary>
        /// The file size comes from ExternalComm.GetMsgData at offset 12 and the file bytes begin
        /// at offset 164. The list is cleared first; any exception, including the size check below,
        /// is caught and the list is rebuilt from the last snapshot, so a bad message leaves the
        /// previous contents in place.
        /// </summary>
        public void Init(byte[] a_messageData, bool a_blReadVisibilityFile)
        {
            try
            {
                m_parameters.Clear();

                int iFileSize = ExternalComm.GetMsgData(a_messageData, 12);
                // A size of zero or less skips parsing, so the list stays empty and the snapshot
                // taken below becomes empty too.
                if (iFileSize > 0)
                {
                    // Example: a 200-byte message holds at most 36 file bytes after offset 164, so
                    // a size of 37 throws and the catch rolls back.
                    if (a_messageData.Length < 164 || iFileSize > a_messageData.Length - 164)
                    {
                        throw new ArgumentException("Alteration file size exceeds message data");
                    }
                    byte[] FileData = new byte[iFileSize];
                    //Copy Data Description to MessageBuffer
                    Array.Copy(a_messageData, 164, FileData, 0, iFileSize);
                    using (MemoryStream memStream = new MemoryStream(FileData))
                    {
                        using (StreamReader reader = new StreamReader(memStream))
                        {
                            PopulateParamListFromStream(this, reader, true);
                        }
                    }
                    FileData = null;
                }

                // Visibility is applied after parsing because it only updates entries already in
                // the list.
                if (a_blReadVisibilityFile)
                {
                    ReadVisibilityFile();
                }

                SyncOrigParams();
            }
            catch
            {
                SystemManager.Trace("Error parsing Alteration file");
                m_parameters.Clear();
                foreach (Parameter param in m_origParameters)
                {
                    m_parameters.Add(new Parameter(param));
                }
            }
        }

        public void Init(string a_fileName)
        {
            Init(a_fileName, false);
        }

        /// <summary>
        /// With a_appendData true, lines merge into the existing list, and a name already present
        /// has its value replaced instead of gaining a second entry. On failure only a trace is
        /// written: entries read before the error remain and the snapshot is not refreshed.
        /// </summary>
        public void Init(string a_fileName, bool a_appendData)
        {
            try
            {
                if (a_appendData == false)
                {
                    m_parameters.Clear();
                }
                using (StreamReader reader = new StreamReader(a_fileName))
                {
                    PopulateParamListFromStream(this, reader, true);
                }
                SyncOrigParams();
            }
            catch
            {
                SystemManager.Trace("Error parsing Parameter file");
            }
        }

        /// <summary>
        /// Returns the byte count Serialize will produce: the summed lengths of the formatted
        /// lines, or 1 for an empty list to match the single space Serialize writes. ASCII gives
        /// one byte per character. Example: Name "A", Value "5" formats as "A     5\r\n", which is
        /// 9 bytes.
        /// </summary>
        public int FormattedFileSize()
        {
            int iSize = 0;

            if(m_parameters.Count == 0)
            {
                iSize = 1;
            }

            foreach (Parameter param in m_parameters)
            {
                string sParamLine = FormatAlterationLine(param);
                iSize += sParamLine.Length;
            }

            return iSize;
        }

        public byte[] Serialize()
        {
            byte[] serializedData = null;

            // Capacity is preset to FormattedFileSize; GetBuffer can return a buffer longer than
            // the data written, so only memStream.Length bytes are copied out.
            using (MemoryStream memStream = new MemoryStream(FormattedFileSize()))
            {
                // An empty list is sent as one space rather than zero bytes.
                if(m_parameters.Count == 0)
                {
                    byte[] space = new byte[1];
                    space[0] = (byte)' ';
                    memStream.Write(space,0,1);
                }
                else
                {
                    foreach (Parameter param in m_parameters)
                    {
                        string sParamLine = FormatAlterationLine(param);

                        byte[] paramLine = Encoding.ASCII.GetBytes(sParamLine);

                        memStream.Write(paramLine, 0, sParamLine.Length);
                    }
                }

                serializedData = new byte[memStream.Length];
                Array.Copy(memStream.GetBuffer(), serializedData, (int)memStream.Length);
            }

            return serializedData;
        }

        /// <summary>
        /// Sends the 160-byte header through MessageMgr.SendMessage as FileDownload, then queues
        /// the serialized body as WriteFile for the same client; a null fileParameters sends
        /// nothing. HostToNetworkOrder writes each integer big-endian, and Serialize is rebuilt
        /// from the current list for the checksum, the body and the trace.
        /// </summary>
        public static void SendUpdatedParameterFile(OCPClient a_ocpClient, string sfileName, ParameterFile fileParameters)
        {
            if (fileParameters == null)
            {
                return;
            }

            // Header layout as filled below: offset 0 client as int, 4 body size, 8 file name
            // length in characters, 12 file name in big-endian UTF-16, 140 the 16-byte MD5 of the
            // body, 156 the action value 1.
            byte[] message = new byte[160];

            //Client
            int hostLen = (int)a_ocpClient;
            hostLen = IPAddress.HostToNetworkOrder(hostLen);
            byte[] hostLength = BitConverter.GetBytes(hostLen);
            Array.Copy(hostLength, 0, message, 0, sizeof(int));

            //File size
            int lenConfig = fileParameters.FormattedFileSize();
            lenConfig = IPAddress.HostToNetworkOrder(lenConfig);
            byte[] configBytes = BitConverter.GetBytes(lenConfig);
            Array.Copy(configBytes, 0, message, 4, sizeof(int));

            //File Description Size
            int lenFileName = sfileName.Length;
            lenFileName = IPAddress.HostToNetworkOrder(lenFileName);
            byte[] lenFileNameBytes = BitConverter.GetBytes(lenFileName);
            Array.Copy(lenFileNameBytes, 0, message, 8, sizeof(int));

            //File Description
            byte[] descriptionData = Encoding.BigEndianUnicode.GetBytes(sfileName);
            // Each character takes two bytes, so a name of up to 64 characters ends at or before
            // offset 140, where the checksum starts.
            Array.Copy(descriptionData, 0, message, 12, descriptionData.Length);

            byte[] checksum = SystemManager.GetMD5Sum(fileParameters.Serialize());
            Array.Copy(checksum, 0, message, 140, checksum.Length);

            int action = IPAddress.HostToNetworkOrder(1);

            //File Action                
            byte[] actionBytes = BitConverter.GetBytes(action);
            Array.Copy(actionBytes, 0, message, 156, sizeof(int));

            MessageMgr.SendMessage(new InternalMsg(ScannerMessage.FileDownload, a_ocpClient, message));
            MessageMgr.QueMessage(new InternalMsg(ScannerMessage.WriteFile   , a_ocpClient, fileParameters.Serialize()));

            string sFile = System.Text.Encoding.ASCII.GetString(fileParameters.Serialize(), 0, fileParameters.Serialize().Length);
            SystemManager.Trace(sfileName + " contents " + sFile);
        }

        /// <summary>
        /// Merges this list's visibility flags into the stored file: matching names take the
        /// current flag, new names are appended, and stored names absent from this list keep their
        /// flag. The whole file is then rewritten in ASCII as "name 0" or "name 1" lines.
        /// </summary>
        public void WriteVisibilityFile()
        {
            //Read existing parameter visibility file, and if the new parameters exist in it, maintain their orig visibility settings
            ParameterFile fileVisibility = new ParameterFile();
            if (System.IO.File.Exists("\\.\\Hard Disk\\" + sAlterationFileData))
            {
                using (StreamReader reader = new StreamReader("\\.\\Hard Disk\\" + sAlterationFileData))
                {
                    // Read with a_blvalue false, so the last token of each line sets Visible
                    // rather than Value.
                    PopulateParamListFromStream(fileVisibility, reader, false);
                }
            }

            bool blnFound = false;
            int iEntryLoc;

            foreach (Parameter param in m_parameters)
            {
                blnFound = false;
                for (iEntryLoc = 0; iEntryLoc < fileVisibility.Count; iEntryLoc++)
                {
                    if (fileVisibility[iEntryLoc].Name == param.Name)
                    {
                        fileVisibility[iEntryLoc].Visible = param.Visible;
                        blnFound = true;
                        break;
                    }
                }
                if (blnFound == false)
                {
                    fileVisibility.Add(param);
                }
                blnFound = false;
            }

            using (StreamWriter writer = new StreamWriter("\\.\\Hard Disk\\" + sAlterationFileData, false, System.Text.Encoding.ASCII))
            {
                try
                {
                    SystemManager.Trace("Writing AltParams visibility log");
                    for(iEntryLoc = 0; iEntryLoc < fileVisibility.Count; iEntryLoc++)
                    {
                        writer.WriteLine(fileVisibility[iEntryLoc].Name + " " + Convert.ToInt32(fileVisibility[iEntryLoc].Visible));
                        SystemManager.Trace("Writing : " + fileVisibility[iEntryLoc].Name + " " + Convert.ToInt32(fileVisibility[iEntryLoc].Visible));
                    }
                    writer.Flush();
                }
                finally
                {
                    if(writer != null)
                    {
                        writer.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Writes "name value" with one space. PopulateParamListFromStream takes the first and last
        /// tokens, so this reads back the same as the five-space FormatAlterationLine form. The
        /// sync afterward makes Modified return false.
        /// </summary>
        public void WriteFile(string a_filename)
        {
            using (StreamWriter writer = new StreamWriter(a_filename, false, System.Text.Encoding.ASCII))
            {
                SystemManager.Trace("Writing " + a_filename);
                for (int i = 0; i < m_parameters.Count; i++)
                {
                    writer.WriteLine(((Parameter)m_parameters[i]).Name + " " + ((Parameter)m_parameters[i]).Value);
                }
            }

            SyncOrigParams();
        }

        /// <summary>
        /// Linear search returning the index of the first entry whose name matches exactly, case
        /// included, or -1 when none does.
        /// </summary>
        public int Find(string parameterName)
        {
            int iEntry = 0;
            try
            {
               foreach (Parameter param in m_parameters)
                {
                    if (parameterName == param.Name)
                    {
                        return iEntry;
                    }
                    iEntry++;
                }
            }
            catch
            { }

            return -1;
        }
        /// <summary>
        /// Returns the first matching entry's value converted to int. A value that fails conversion
        /// is traced and then reported like a missing name, through the exception thrown at the
        /// end, so callers must catch it.
        /// </summary>
        public int GetParameterValue(string parameterName)
        {
            try
            {
                foreach (Parameter param in m_parameters)
                {
                    if (parameterName == param.Name)
                    {
                        return Convert.ToInt32(param.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                SystemManager.Trace("Error Parsing Paramter file " + ex.Message);
            }
            // Parameters is not found in current application set;
            throw new Exception("Parameter " + parameterName + " not Found");
        }

        /// <summary>
        /// For each line with at least two space-separated tokens, a last token converting to 1
        /// makes the named entry visible and any other integer hides it. A non-numeric token causes
        /// the line to be ignored. Names not in the list are skipped, so entries are never added,
        /// and tabs are not converted here.
        /// </summary>
        private void ReadVisibilityFile()
        {
            if (System.IO.File.Exists("\\.\\Hard Disk\\" + sAlterationFileData))
            {
                SystemManager.Trace("Reading visibility log...");
                string sLine;
                string[] saParams;
                StreamReader reader = new StreamReader("\\.\\Hard Disk\\" + sAlterationFileData);
                try
                {
                    sLine = reader.ReadLine();
                    while (sLine != null)
                    {
                        SystemManager.Trace("Read : " + sLine);
                        string sTrim = sLine.Trim();
                        saParams = sTrim.Split(new Char[] { ' ' });

                        if (saParams.Length >= 2)
                        {
                            try
                            {
                                Parameter param = new Parameter();
                                param.Name = saParams[0];
                                param.Visible = (Convert.ToInt32(saParams[saParams.Length - 1]) == 1);

                                //Check if newly parsed paramter exists in current parameterFile, and changes its Visibility to
                                //match with the value read from visibility file.
                                foreach (Parameter entry in m_parameters)
                                {
                                    if (param.Name == entry.Name)
                                    {
                                        entry.Visible = param.Visible;
                                        break;
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                        try
                        {
                            sLine = reader.ReadLine();
                        }
                        catch
                        {
                            sLine = null;
                        }
                    }
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Builds a Parameter from each line's first and last space-separated tokens; a_blvalue
        /// decides whether the last token is the Value or a 0/1 visibility flag. Lines with fewer
        /// than two tokens are skipped, a line that throws while parsing is dropped, and a read
        /// error ends the loop as if the stream ended.
        /// </summary>
        private static void PopulateParamListFromStream(ParameterFile a_parameterFile, StreamReader a_streamReader, bool a_blvalue)
        {
            string sLine = a_streamReader.ReadLine();

            while (sLine != null)
            {
                if (sLine.Trim().IndexOf('\t') != -1)
                    sLine = sLine.Replace('\t', ' ');

                string sTrim = sLine.Trim();
                // Splitting on a single space keeps empty tokens between repeated spaces, hence
                // first and last elements. Example: "Speed     12" gives "Speed", four empty
                // strings and "12", so Name "Speed", Value "12". A value containing spaces keeps
                // only its last word.
                string[] saParams = sTrim.Split(new Char[] { ' ' });

                if (saParams.Length >= 2)
                {
                    try
                    {
                        Parameter param = new Parameter();
                        param.Name = saParams[0];
                        if (a_blvalue)
                        {
                            param.Value = saParams[saParams.Length - 1];
                        }
                        else
                        {
                            param.Visible = (Convert.ToInt32(saParams[saParams.Length - 1]) == 1);
                        }

                        // A repeated name adds no second entry: the existing entry takes this
                        // line's Value, so the last occurrence in the stream wins.
                        int idx = a_parameterFile.Find(param.Name);
                        if (idx == -1)
                            a_parameterFile.Add(param);
                        else {
                            Parameter j = (Parameter)a_parameterFile.m_parameters[idx];
                            j.Value = param.Value;
                        }
                    }
                    catch
                    {
                    }
                }
                try
                {
                    sLine = a_streamReader.ReadLine();
                }
                catch
                {
                    sLine = null;
                }
            }
        }
        public void Clear()
        {
            m_parameters.Clear();
        }
        /// <summary>
        /// Stores a copy, so later changes to a_parameter do not affect this list.
        /// </summary>
        public void Add(Parameter a_parameter)
        {
            m_parameters.Add(new Parameter(a_parameter));
        }
        public void RemoveAt(int a_index)
        {
           m_parameters.RemoveAt(a_index);
        }


        /// <summary>
        /// Produces name, five spaces, value and CRLF; FormattedFileSize and Serialize both measure
        /// and write this exact form.
        /// </summary>
        private string FormatAlterationLine(Parameter a_parameter)
        {
           return String.Format("{0}     {1}\r\n", a_parameter.Name, a_parameter.Value);
        }
    }
}
