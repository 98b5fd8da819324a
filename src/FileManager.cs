/*
 * Receives one downloaded file into memory and writes it to a temporary file on the storage card
 * once its MD5 matches. OpenFile must come first: it checks free space and the file name,
 * allocates a buffer of the announced size, creates the temporary file and resets the received
 * count. WriteFile then appends each chunk at that count. CloseFile hashes the whole buffer and
 * writes it out only on a match; otherwise it reports the failure by message and deletes the
 * temporary file. It then drops the buffer.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.IO;
using EvteTo;

namespace EvteTo
{
    public class FileManager
    {
        // CREATE STUFF
        private FileStream m_fileStream;
        private BinaryWriter m_binWriter;

        // Data needed for all file types
        private string m_origFilename;
        private string m_tempFilename;
        // Data needed when the file is a splitter file - this is an OCP binary file
        private ExternalComm.DownloadSessionData m_downloadSessionData;
        
        /// <summary>
        /// Holds the whole file in memory; sized to FileSize in OpenFile and released in CloseFile.
        /// </summary>
        private byte[] m_fileBuffer;
        /// <summary>
        /// Next write position in m_fileBuffer, equal to the number of bytes appended since
        /// OpenFile.
        /// </summary>
        int m_nBytesReceived;

        [DllImport("Coredll.dll")]
        public static extern bool GetDiskFreeSpaceEx(
         string a_drive, out ulong FreeBytesAvailable, out ulong TotalBytesAvailable, out ulong TotalFreeBytes);

        public FileManager()
        {
            m_fileStream = null;
            m_binWriter = null;
            m_origFilename = null;
            m_origFilename = null;
        }

        /// <summary>
        /// Retrieves information about the amount of space available on a disk volume:
        /// the total amount of space, the total amount of free space, and the total amount 
        /// of free space available to the user associated with the calling thread.  
        /// </summary>
        public UInt64 CFAvailableInBytes()
        {
            System.UInt64 FreeBytesAvailable;
            System.UInt64 TotalBytesAvailable;
            System.UInt64 TotalFreeBytes;

            // Returns the bytes available to the caller rather than the volume's total free bytes.
            GetDiskFreeSpaceEx("\\.\\Hard Disk\\", out FreeBytesAvailable, out TotalBytesAvailable, out TotalFreeBytes);
            return FreeBytesAvailable;
        }

        public bool OpenFile(ref ExternalComm.DownloadSessionData a_downloadSessionData)
        {
            bool openOK = true;
            m_downloadSessionData = a_downloadSessionData;

            UInt64 spaceAvailableInBytes = CFAvailableInBytes();
            // For example, 1000 free bytes against a FileSize of 4096 makes the open fail.
            if ((long)spaceAvailableInBytes < a_downloadSessionData.FileSize)
            {
                openOK = false;
                SystemManager.Trace(String.Format("Not enough room on Compact Flash, Need: {0}, Avail: {1}", a_downloadSessionData.FileSize, (long)spaceAvailableInBytes));
            }
            if (!IsRelativeFileName(a_downloadSessionData.FileName))
            {
                openOK = false;
                SystemManager.Trace(String.Format("Invalid download file name: {0}", a_downloadSessionData.FileName));
            }
            // The buffer is allocated even when an earlier check failed. An allocation failure for
            // a large FileSize becomes a false result instead of an exception.
            try
            {
                m_fileBuffer = new byte[a_downloadSessionData.FileSize];
            }
            catch (System.OutOfMemoryException ex)
            {
                SystemManager.Trace(ex.Message);
                openOK = false;
            }

            if (openOK)
            {
                try
                {
                    m_origFilename = "\\.\\Hard Disk\\" +  m_downloadSessionData.FileName;
                    // The temporary path is the same name with New in front, so a download named
                    // a.bin goes to Newa.bin.
                    m_tempFilename = "\\.\\Hard Disk\\New" ;
                    m_tempFilename += m_downloadSessionData.FileName;

                    // Create the temporary file, replaces any existing file
                    if (System.IO.File.Exists(m_tempFilename))
                    {
                        System.IO.File.Delete(m_tempFilename);
                    }

                    // FileMode.Create truncates any file left behind, and FileShare.None keeps
                    // other openers out until CloseFile.
                    m_fileStream = System.IO.File.Open(m_tempFilename, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);
                    m_binWriter = new BinaryWriter(m_fileStream);
                }

                catch (Exception ex)
                {
                    SystemManager.Trace(ex.Message);
                    openOK = false;
                    if (null != m_binWriter)
                    {
                        m_binWriter.Close();
                    }
                    if (null != m_fileStream)
                    {
                        m_fileStream.Close();
                    }
                }
            }
            // Reset even when the open failed, so the next WriteFile starts at offset 0.
            m_nBytesReceived = 0 ;
            return openOK;
        }

        /// <summary>
        /// Rejects null, empty, any colon, and any segment (split on either slash) that is two or
        /// more dots once trimmed. For example, sub/a.bin and ./a.bin pass, while C:a.bin and sub/
        /// .. /a.bin fail.
        /// </summary>
        private static bool IsRelativeFileName(string a_fileName)
        {
            if (null == a_fileName || 0 == a_fileName.Length || a_fileName.IndexOf(':') >= 0)
            {
                return false;
            }
            foreach (string part in a_fileName.Split('\\', '/'))
            {
                string trimmed = part.Trim();
                if (trimmed.Length >= 2 && trimmed.TrimStart('.').Length == 0)
                {
                    return false;
                }
            }
            return true;
        }

        public bool WriteFile(byte[] a_file, int a_offsetInBytes, int a_Length)
        {
            bool writeOK = true ;

            try
            {
                // Array.Copy throws when the chunk would run past the buffer end or outside
                // a_file. In that case the count stays unchanged and false is returned.
                Array.Copy(a_file, a_offsetInBytes, m_fileBuffer, m_nBytesReceived, a_Length);
                m_nBytesReceived += a_Length ;
            }
            catch (Exception ex)
            {
                SystemManager.Trace(ex.Message);
                writeOK = false;
            }
            
            return writeOK;
        }

        public bool CloseFile()
        {
            bool fileWasClosedOK = true;
            try
            {
                // Compute the checksum now and compare to the checksum sent with the download
                byte[] downloadFileMd5 = SystemManager.GetMD5Sum(m_fileBuffer);
                if (SystemManager.VerifyChecksum(m_downloadSessionData.CheckSum, downloadFileMd5))
                {
                    m_binWriter.Write(m_fileBuffer, 0, m_fileBuffer.Length);
                    m_binWriter.Close();
                }
                else
                {
                    // A mismatch is reported with a FileDownloadResponse message before the
                    // temporary file is removed.
                    InternalMsg internalMessage = new InternalMsg(ScannerMessage.FileDownloadResponse, OCPClient.IPB, 0);
                    MessageMgr.SendMessage(internalMessage) ;
                    fileWasClosedOK = false;
                    m_binWriter.Close();
                    if (System.IO.File.Exists(m_tempFilename))
                    {
                        System.IO.File.Delete(m_tempFilename);
                    }
                }
            }
            catch (Exception ex)
            {
                SystemManager.Trace(ex.Message);
                fileWasClosedOK = false;
            }
            try
            {
                // Closed in its own try, so it still runs after an exception in the checksum
                // branch.
                m_fileStream.Close();
            }
            catch (Exception ex)
            {
                SystemManager.Trace(ex.Message);
                fileWasClosedOK = false;
            }
            // Dropping the buffer frees the memory; OpenFile must run again before another
            // WriteFile.
            m_fileBuffer = null ;
            return fileWasClosedOK ;
        }
    }
}
