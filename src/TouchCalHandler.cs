/*
 * Runs the system touch-screen calibration, then copies the resulting calibration string from the
 * registry to a file on the hard disk.
 */
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace EvteTo
{
    internal class TouchCalHandler
    {
        [DllImport("coredll.dll", EntryPoint = "TouchCalibrate", SetLastError = true)]
        private static extern bool TouchCalibrate();

        public void Run()
        {
			Utils.WriteTouchCalStringFile();

			TouchCalibrate();

            object calValue = Registry.GetValue(@"HKEY_LOCAL_MACHINE\HARDWARE\DEVICEMAP\TOUCH", "CalibrationData", null);

            // Only a string value is saved; if the value is missing or is not a string, the file
            // is left untouched.
            if (calValue != null)
            {
                string calValue2 = calValue as string;

                if (calValue2 != null)
                {
                    try
                    {
                        // The file is overwritten in UTF-16. Any write failure is ignored, so the
                        // registry value stays the only copy.
                        using (StreamWriter writer = new StreamWriter(@"\Hard Disk\TouchCal.Dat", false, Encoding.Unicode))
                        {
                            writer.Write(calValue2);
                            writer.Close();
                        }
                    }
                    catch
                    { }
                }
            }
        }
    }
}
