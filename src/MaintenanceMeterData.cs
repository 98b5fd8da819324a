/*
 * Tracks wear counters for five replaceable parts and reports when any of them is due for service.
 * Two static arrays, indexed by the numeric value of the meter enum, hold the current counts and
 * the service intervals. Init must run first: it creates the shared parameter file, loading the
 * intervals from it or writing the defaults into a new one. Counts come in through InitMeterData
 * or SetMeterValue, and MeterThresholdExceeded compares each count with the interval at the same
 * index.
 */
using System;

namespace EvteTo
{
    /// <summary>
    /// This class controls the maintenance meters and their thresholds
    /// These will be used to display an icon with an indicator of when a
    /// piece of maintenance is due
    /// </summary>
    public class MaintenanceMeterData
    {
        /// <summary>
        /// Enumerator that is used to define the maintenance meters
        /// </summary>
        public enum MaintenanceMeter
        {
            /// <summary>
            /// Each member's numeric value is used both as an array index and as the position of
            /// that meter's entry in the parameter file, so these values must not be reordered.
            /// </summary>
            FeedTires = 0,
            FeedModule = 1,
            SeparatorPad = 2,
            SeparatorTires = 3,
            SeparatorModule = 4,
            /// <summary>
            /// Evaluates to 5, the loop bound in InitMeterData, and it has to match the sizes of
            /// both arrays below.
            /// </summary>
            NumberOfSupportedMeters
        }

        /// <summary>
        /// The current values for each meter
        /// </summary>
        private static int[] _metervalues = new int[5];
        /// <summary>
        /// The threshold for when a piece of maintenance meter should occur
        /// </summary>
        private static int[] _meterintervals = new int[5];


        /// <summary>
        /// Default intervals that the maintanence meters count to in mm (meters).
        /// </summary>
        public const int DefaultFeedTiresInterval = 250000;
        public const int DefaultFeedModuleInterval = 1000000;
        public const int DefaultSeparatorPadInterval = 125000;
        public const int DefaultSeparatorTiresInterval = 125000;
        public const int DefaultSeparatorModuleInterval = 1000000;

        /// <summary>
        /// Parameter file to store the maintenance interval values.
        /// </summary>
        private static ParameterFile _maintenanceintervalfile = null;

        /// <summary>
        /// Method to read in the values from the metr file.
        /// </summary>
        public static void Init()
        {
            // Any exception, such as a missing entry or non-numeric text, is traced and swallowed.
            // Intervals read before the failure keep their new values, and the rest stay at their
            // previous values, which is 0 on the first run.
            try
            {
                // A new ParameterFile replaces any earlier one on every call, so SetMeterThreshold
                // always writes to the file that Init handled last.
                _maintenanceintervalfile = new ParameterFile();
                if (System.IO.File.Exists(@"\.\Hard Disk\" + ParameterFile.sMaintenanceIntervalFileData))
                {
                    _maintenanceintervalfile.Init(@"\.\Hard Disk\" + ParameterFile.sMaintenanceIntervalFileData);
                    // Entries are read by position in the file, not by name: entry 0 belongs to
                    // FeedTires, entry 1 to FeedModule, and so on.
                    _meterintervals[(int)MaintenanceMeter.FeedTires] = Convert.ToInt32(_maintenanceintervalfile[(int)MaintenanceMeter.FeedTires].Value);
                    _meterintervals[(int)MaintenanceMeter.FeedModule] = Convert.ToInt32(_maintenanceintervalfile[(int)MaintenanceMeter.FeedModule].Value);
                    _meterintervals[(int)MaintenanceMeter.SeparatorPad] = Convert.ToInt32(_maintenanceintervalfile[(int)MaintenanceMeter.SeparatorPad].Value);
                    _meterintervals[(int)MaintenanceMeter.SeparatorTires] = Convert.ToInt32(_maintenanceintervalfile[(int)MaintenanceMeter.SeparatorTires].Value);
                    _meterintervals[(int)MaintenanceMeter.SeparatorModule] = Convert.ToInt32(_maintenanceintervalfile[(int)MaintenanceMeter.SeparatorModule].Value);
                }
                else
                {
                    _meterintervals[(int)MaintenanceMeter.FeedTires] = DefaultFeedTiresInterval;
                    _meterintervals[(int)MaintenanceMeter.FeedModule] = DefaultFeedModuleInterval;
                    _meterintervals[(int)MaintenanceMeter.SeparatorPad] = DefaultSeparatorPadInterval;
                    _meterintervals[(int)MaintenanceMeter.SeparatorTires] = DefaultSeparatorTiresInterval;
                    _meterintervals[(int)MaintenanceMeter.SeparatorModule] = DefaultSeparatorModuleInterval;

                    // The Add order must follow the enum order, because both Init and
                    // SetMeterThreshold find each entry by its position. The parameter names are
                    // kept exactly as spelled here.
                    _maintenanceintervalfile.Add(new Parameter("METER_FEED_TIRES", DefaultFeedTiresInterval.ToString()));
                    _maintenanceintervalfile.Add(new Parameter("METER_FEED_MODULE", DefaultFeedModuleInterval.ToString()));
                    _maintenanceintervalfile.Add(new Parameter("METER_SPERATOR_PAD", DefaultSeparatorPadInterval.ToString()));
                    _maintenanceintervalfile.Add(new Parameter("METER_SPERATOR_TIRES", DefaultSeparatorTiresInterval.ToString()));
                    _maintenanceintervalfile.Add(new Parameter("METER_SPERATOR_MODULE", DefaultSeparatorModuleInterval.ToString()));
                    // After this write the file exists, so the next call to Init takes the load
                    // branch instead of using the defaults again.
                    _maintenanceintervalfile.WriteFile(@"\.\Hard Disk\" + ParameterFile.sMaintenanceIntervalFileData);
                }
            }
            catch (Exception exc)
            {
                SystemManager.Trace("Caught exception reading Maintenance interval file :" + exc.Message);
            }
        }

        /// <summary>
        /// This method is responsible for returning the value
        /// that each meter is currently set to
        /// </summary>
        /// <param name="a_meter">id of the mantenance meter</param>
        /// <returns>the meter value</returns>
        public static int GetMeterValue(MaintenanceMeter a_meter)
        {
            try
            {
                // A value cast outside 0 to 4 throws an index exception, which is caught here and
                // turned into a return value of 0.
                return _metervalues[(int)a_meter];
            }
            catch
            {
                SystemManager.Trace(String.Format("Exception in GetMeterValue({0})", a_meter));
                return 0;
            }
        }

        /// <summary>
        /// This method is responsible for returning the threshold
        /// value that each meter is set to
        /// </summary>
        /// <param name="a_meter">ID of the meter</param>
        /// <returns>the meter value threshold</returns>
        public static int GetMeterThreshold(MaintenanceMeter a_meter)
        {
            try
            {
                return _meterintervals[(int)a_meter];
            }
            catch
            {
                SystemManager.Trace(String.Format("Exception in GetMeterThreshold({0})", a_meter));
                return 0;
            }
        }

        /// <summary>
        /// This method is responsible for setting the threshold value
        /// for each of the maintenance meters
        /// </summary>
        /// <param name="a_meter">ID of the meter</param>
        /// <param name="a_metervalue">the new value</param>
        public static void SetMeterThreshold(MaintenanceMeter a_meter, int a_metervalue)
        {
            try
            {
                // The in-memory interval is updated before the file is touched. If Init never ran,
                // the file is still null, so the exception on the next line leaves the new
                // interval in memory but unsaved.
                _meterintervals[(int)a_meter] = a_metervalue;
                _maintenanceintervalfile[(int)a_meter].Value = a_metervalue.ToString();
                // The whole file is rewritten on every change, so the new interval survives a
                // restart and is read back by Init.
                _maintenanceintervalfile.WriteFile(@"\.\Hard Disk\" + ParameterFile.sMaintenanceIntervalFileData);
            }
            catch
            {
                SystemManager.Trace(String.Format("Exception in SetMeterThreshold({0},{1})", a_meter, a_metervalue));
            }
        }

        /// <summary>
        /// This will allow the meter values to be set from external sources
        /// </summary>
        /// <param name="a_meter">meter ID</param>
        /// <param name="a_metervalue">new meter value</param>
        public static void SetMeterValue(MaintenanceMeter a_meter,int a_metervalue)
        {
            try
            {
                _metervalues[(int) a_meter] = a_metervalue;
            }
            catch
            {
                SystemManager.Trace(String.Format("Exception in SetMeterValue({0},{1})", a_meter, a_metervalue));
            }
        }

        /// <summary>
        /// This will allow the PC to set the initial values of the meters
        /// </summary>
        /// <param name="a_meterdata">message data holding the meter values</param>
        public static void InitMeterData(byte[] a_meterdata)
        {
            // The first meter value starts at byte 8 of the message, and each later value follows
            // 4 bytes on: 8, 12, 16, 20 and 24 for the five meters. There is no try block here, so
            // a message that is too short raises its exception to the caller.
            int offset = 8;

            //Initialize the meter values with the 5 meter values

            for (int i = 0; i < (int)MaintenanceMeter.NumberOfSupportedMeters; i++)
            {
                _metervalues[i] = ExternalComm.GetMsgData(a_meterdata, offset);
                offset += 4;
            }

        }

        /// <summary>
        /// This method is responsible for figuring out if any of
        /// the maintenance meters exceeds the threshold value
        /// It will return a true or false based on this outcome
        /// </summary>
        /// <returns>true if a meter threshold was exceeded, false otherwise</returns>
        public static bool MeterThresholdExceeded()
        {
            for (int i = 0; i < _metervalues.Length; i++)
            {
                // The comparison is strict. With the default separator pad interval of 125000, a
                // count of 125000 returns false and a count of 125001 returns true. An interval
                // left at 0 makes any positive count report as due.
                if (_metervalues[i] > _meterintervals[i])
                {
                    // Returns at the first meter that is over its interval, so the result tells
                    // the caller that some meter is due but not which one.
                    return true;
                }
            }
            return false;
        }
    }
}
