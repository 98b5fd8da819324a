// A plain stand-in for the device's boot-image flashing (XLDR/EBOOT/NK), for running here:
// it reports the BSP version and takes a downloaded image without flashing anything.
using System;
using System.IO;

namespace EvteTo
{
    public class FlashUtils
    {
        public FlashUtils()
        {
        }

        /// <summary>
        /// Puts the BSP version from \Windows\BSPVer.txt ("major.minor", else 0.5) into bytes 2 and 3.
        /// </summary>
        public void GetBSPVersion(ref byte[] a_bspVersion)
        {
            string version = "0.5";
            try
            {
                using (StreamReader reader = new StreamReader("\\Windows\\BSPVer.txt"))
                    version = reader.ReadLine() ?? version;
            }
            catch (Exception)
            {
            }
            string[] parts = version.Split('.');
            a_bspVersion[2] = Convert.ToByte(parts[0]);
            a_bspVersion[3] = parts.Length > 1 ? Convert.ToByte(parts[1]) : (byte)0;
        }

        public void SetScannerModel(BlazeModel a_model)
        {
        }

        public void PrepareForDownload(ref ExternalComm.DownloadSessionData a_downloadSessionData)
        {
        }

        public void SetFlashdownloadType(FlashDownloadType a_type)
        {
        }

        /// <summary>
        /// Takes a chunk of the image and discards it: nothing is flashed here.
        /// </summary>
        public DownloadStates DownloadBinaryImage(byte[] a_data, int a_offset, int a_length)
        {
            return DownloadStates.SUCCESS;
        }
    }
}
