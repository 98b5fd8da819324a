/*
 * Holds the scanner overrides in static fields and mirrors every change into one of two parameter
 * files: one sent to the SCB board, one to the IPB board. Each property setter stores the value
 * and writes it as text into the file for the board that uses it. Printing, paper source and gap
 * adjust go only to the SCB file; misfeed detection, ADF handling and max document length go to
 * both; the rest go only to the IPB file. Init loads saved values through those same setters.
 * UpdateOverrideFiles then sends whichever files changed, SCB first, and ResetAll puts every value
 * back to its default before sending.
 */
using System;
using System.Diagnostics;
using System.Threading;

/**
 * Details: This class provides functionality to manage host overrides.
 *          Host overrides are configuration settings provided by the user to
 *          override various settings within the scanner.
 *          They include settings such as whether printing is disabled, paper source
 *          override, feed adjustment, image rotation, upsample DPI, and more.
 *          This class is used to send overrides to the device for processing.
 *
 * Source: HostOverrides.cs
 */
namespace EvteTo
{
    /// <summary>
    /// This class provides functionality to manage host overrides.
    /// Host overrides are configuration settings provided by the user to override
    /// various settings within the scanner.
    /// </summary>
    public class HostOverrides
    {
        /// <summary>
        /// Entry names are compared with exact, case-sensitive string equality in Init and are
        /// written as-is into the parameter files, so the text must match what the boards expect
        /// character for character.
        /// </summary>
        private static string DISABLE_PRINTING_OVERRIDE = "DISABLE_PRINTING_OVERRIDE";
        private static string PAPER_SOURCE_OVERRIDE = "PAPER_SOURCE_OVERRIDE";
        private static string GAP_ADJUST_OVERRIDE = "GAP_ADJUST_OVERRIDE";
        private static string IMAGE_ROTATE_ORTHOGONAL_OVERRIDE = "IMAGE_ROTATE_ORTHOGONAL_OVERRIDE";
        private static string FULL_SPEED_UPSAMPLE_DPI = "FULL_SPEED_UPSAMPLE_DPI";
        private static string ADF_AUTO_START_OVERRIDE = "ADF_AUTO_START_OVERRIDE";
        private static string LANGUAGE_OVERRIDE = "LANGUAGE_OVERRIDE";
        private static string MAGNIFICATION_X_OVERRIDE = "MAGNIFICATION_X_OVERRIDE";
        private static string MAGNIFICATION_Y_OVERRIDE = "MAGNIFICATION_Y_OVERRIDE";
        private static string MISFEED_DETECTION_OVERRIDE = "MISFEED_DETECTION_OVERRIDE";
        private static string MAX_DOC_LENGTH_OVERRIDE = "MAX_DOC_LENGTH_OVERRIDE";
        private static string ADF_HANDLING_OVERRIDE = "ADF_HANDLING_OVERRIDE";

        /// <summary>
        /// Any value other than PRINTING_NOT_DISABLED counts as an active override in
        /// OverridesInUse, not just PRINTING_DISABLED.
        /// </summary>
        public static uint PRINTING_NOT_DISABLED = 0;
        public static uint PRINTING_DISABLED = 1;

        /// <summary>
        /// Shared "no override" sentinel, uint.MaxValue, so it is written to the files as the text
        /// 4294967295.
        /// </summary>
        public const uint OVERRIDE_DISABLED = 0xFFFFFFFF;
        public const uint PAPER_SOURCE_ADF = 0;
        public const uint PAPER_SOURCE_ELEVATOR_100 = 1;
        public const uint PAPER_SOURCE_ELEVATOR_250 = 2;
        public const uint PAPER_SOURCE_ELEVATOR_500 = 3;
        public const uint PAPER_SOURCE_ELEVATOR_750 = 4;
        public const uint PAPER_SOURCE_FLATBED = 5;
        public const uint PAPER_SOURCE_ADF_FLATBED = 6;
        public const uint PAPER_SOURCE_ELEVATOR_100_FLATBED = 7;
        public const uint PAPER_SOURCE_ELEVATOR_250_FLATBED = 8;
        public const uint PAPER_SOURCE_ELEVATOR_500_FLATBED = 9;

        public const uint IMAGE_ROTATE_ORTHOGONAL_DO_NOT_ROTATE = 0;
        public const uint IMAGE_ROTATE_ORTHOGONAL_ROTATE_90_DEGREES = 1;
        public const uint IMAGE_ROTATE_ORTHOGONAL_ROTATE_180_DEGREES = 2;
        public const uint IMAGE_ROTATE_ORTHOGONAL_ROTATE_270_DEGREES = 3;
        public const uint IMAGE_ROTATE_ORTHOGONAL_AUTO_ROTATE = 4;
        public const uint IMAGE_ROTATE_ORTHOGONAL_AUTO_ROTATE_90_DEGREES = 5;
        public const uint IMAGE_ROTATE_ORTHOGONAL_AUTO_ROTATE_180_DEGREES = 6;
        public const uint IMAGE_ROTATE_ORTHOGONAL_AUTO_ROTATE_270_DEGREES = 7;

        public const uint MISFEED_DETECTION_NONE = 0;
        public const uint MISFEED_DETECTION_LOW = 1;
        public const uint MISFEED_DETECTION_MEDIUM = 2;
        public const uint MISFEED_DETECTION_HIGH = 3;

        public const uint FULL_SPEED_UPSAMPLE_DPI_DISABLED = 0;
        public const uint FULL_SPEED_UPSAMPLE_DPI_ENABLED = 1;

        public const uint FEED_ADJUST_MINUS_ONE = 1;
        public const uint FEED_ADJUST_MINUS_TWO = 2;
        public const uint FEED_ADJUST_MINUS_THREE = 3;
        public const uint FEED_ADJUST_MINUS_FOUR = 4;
        public const uint FEED_ADJUST_MINUS_FIVE = 5;
        public const uint FEED_ADJUST_MINUS_SIX = 6;
        public const uint FEED_ADJUST_MINUS_SEVEN = 7;
        public const uint FEED_ADJUST_MINUS_EIGHT = 8;
        public const uint FEED_ADJUST_MINUS_NINE = 9;
        public const uint FEED_ADJUST_MAX_THROUGHPUT = 4096;

        public const uint ADF_AUTO_START_NO_AUTO_START_TRANSPORT = 0;
        public const uint ADF_AUTO_START_AUTO_START_TRANSPORT = 1;

        public const uint ADF_HANDLING_NORMAL = 0;
        public const uint ADF_HANDLING_STACKING_IMPROVED = 1;
        public const uint ADF_HANDLING_STACKING_BEST = 2;
        public const uint ADF_HANDLING_FRAGILE = 3;
        public const uint ADF_HANDLING_THICK = 5;
        public const uint ADF_HANDLING_THIN = 6;

        /// <summary>
        /// These sentinels equal OVERRIDE_DISABLED; OverridesInUse compares against
        /// OVERRIDE_DISABLED and treats the nominal magnification of 10000 as not in use.
        /// </summary>
        public const uint MAX_DOC_LENGTH_OVERRIDE_DISABLED = 0xFFFFFFFF;
        public const uint MAX_DOC_LENGTH_OVERRIDE_ENABLED = 1;

        public const uint MAGNIFICATION_Y_OVERRIDE_DISABLED = 0xFFFFFFFF;
        public const uint MAGNIFICATION_Y_OVERRIDE_NOMINAL = 10000;

        public const uint MAGNIFICATION_X_OVERRIDE_DISABLED = 0xFFFFFFFF;
        public const uint MAGNIFICATION_X_OVERRIDE_NOMINAL = 10000;

        /// <summary>
        /// Pending entries for each board, written only by the property setters through
        /// UpdateParameterFile and sent by UpdateOverrideFiles.
        /// </summary>
        private static ParameterFile m_scbFileParameters = new ParameterFile();
        private static ParameterFile m_ipbFileParameters = new ParameterFile();

        /// <summary>
        /// These initial values bypass the setters, so nothing is written into either parameter
        /// file until a setter, Init or ResetAll runs.
        /// </summary>
        private static uint m_DisablePrintingOverride = PRINTING_NOT_DISABLED;
        private static uint m_PaperSourceOverride = 0xFFFFFFFF;
        private static uint m_PostScanRotationOverride = 0xFFFFFFFF;
        private static uint m_MisfeedDetectionOverride = 0xFFFFFFFF;
        private static uint m_UpsampleOverride = 0;
        private static uint m_FeedAdjustmentOverride = 0xFFFFFFFF;
        private static uint m_AdfAutoStartOverride = 0xFFFFFFFF;
        private static uint m_AdfHandlingOverride = 0xFFFFFFFF;
        private static uint m_AllowMaxDocumentLengthOverride = 0xFFFFFFFF;
        private static uint m_LanguageOverride = 0xFFFFFFFF;
        private static uint m_MagnificationXOverride = 0xFFFFFFFF;
        private static uint m_MagnificationYOverride = 0xFFFFFFFF;

        /// <summary>
        /// Try to read in override
        /// Call ParameterFile::Init
        /// </summary>
        /// <param name="data">data from file</param>
        public static void Init(byte[] data)
        {
            SystemManager.Trace(">>>HostOverrides::Init");

            // Serializes concurrent Init calls on the shared IPB file object; the setters called
            // inside also write into m_scbFileParameters.
            lock (m_ipbFileParameters)
            {
                // The raw data is parsed into a throwaway file and read only by name, so entries
                // in it never become m_ipbFileParameters or m_scbFileParameters directly.
                ParameterFile parameterFile = new ParameterFile();
                parameterFile.Init(data, false);

                for (int i = 0; i < parameterFile.Count; i++)
                {
                    SystemManager.Trace(string.Format("Override {0} : {1}", parameterFile[i].Name, parameterFile[i].Value));

                    // Every branch assigns through the property, so each loaded value also marks
                    // its entry in the board file or files. Names absent from the data keep their
                    // previous values.
                    if (parameterFile[i].Name == DISABLE_PRINTING_OVERRIDE)
                    {
                        // Convert.ToUInt32 throws on non-numeric or out-of-range text, which ends
                        // the loop with the earlier entries already applied.
                        PrintingDisabled = Convert.ToUInt32(parameterFile[i].Value);
                    }
                    else if (parameterFile[i].Name == PAPER_SOURCE_OVERRIDE)
                    {
                        PaperSource = Convert.ToUInt32(parameterFile[i].Value);
                    }
                    else if (parameterFile[i].Name == GAP_ADJUST_OVERRIDE)
                    {
                        FeedAdjustment = Convert.ToUInt32(parameterFile[i].Value);
                    }
                    else if (parameterFile[i].Name == FULL_SPEED_UPSAMPLE_DPI)
                    {
                        Upsample = Convert.ToUInt32(parameterFile[i].Value);
                    }
                    else if (parameterFile[i].Name == MISFEED_DETECTION_OVERRIDE)
                    {
                        MisfeedDetection = Convert.ToUInt32(parameterFile[i].Value);
                    }
                    else if (parameterFile[i].Name == IMAGE_ROTATE_ORTHOGONAL_OVERRIDE)
                    {
                        ImageRotation = Convert.ToUInt32(parameterFile[i].Value);
                    }
                    else if (parameterFile[i].Name == ADF_HANDLING_OVERRIDE)
                    {
                        AdfHandling = Convert.ToUInt32(parameterFile[i].Value);
                    }
                    else if (parameterFile[i].Name == ADF_AUTO_START_OVERRIDE)
                    {
                        AdfAutoStart = Convert.ToUInt32(parameterFile[i].Value);
                    }
                    else if (parameterFile[i].Name == MAX_DOC_LENGTH_OVERRIDE)
                    {
                        AllowMaxDocumentLength = Convert.ToUInt32(parameterFile[i].Value);
                    }
                    else if (parameterFile[i].Name == LANGUAGE_OVERRIDE)
                    {
                        Language = Convert.ToUInt32(parameterFile[i].Value);
                    }
                    else if (parameterFile[i].Name == MAGNIFICATION_X_OVERRIDE)
                    {
                        MagnificationX = Convert.ToUInt32(parameterFile[i].Value);
                    }
                    else if (parameterFile[i].Name == MAGNIFICATION_Y_OVERRIDE)
                    {
                        MagnificationY = Convert.ToUInt32(parameterFile[i].Value);
                    }
                    else
                    {
                        // Unrecognized names are only traced; they do not reach either board file.
                        SystemManager.Trace(string.Format("Unexpected Override {0} : {1}", parameterFile[i].Name, parameterFile[i].Value));
                    }
                }

                parameterFile = null;
            }
        }

        /// <summary>
        /// Update Override Files
        /// </summary>
        public static void UpdateOverrideFiles()
        {
            /* SCB override file must be sent before the IPB overrides because the IPB overrides user the SCB, but
               the IPB doens't get a new timestamp that the SCB does */
            if (m_scbFileParameters.Modified)
            {
                // Each actual send bumps Settings.OverrideDownloadCount once, so one call can add
                // 0, 1 or 2.
                Settings.OverrideDownloadCount++;
                // After sending, SyncOrigParams is called on the same file, so a later call sends
                // it again only if Modified reports a new change.
                ParameterFile.SendUpdatedParameterFile(OCPClient.SCB, ParameterFile.sScbOverrideFile, m_scbFileParameters);
                m_scbFileParameters.SyncOrigParams();

                // The 250 ms pause happens only when both files are pending, separating the SCB
                // send from the IPB send that follows.
                if (m_ipbFileParameters.Modified)
                    Thread.Sleep(250);
            }

            if (m_ipbFileParameters.Modified)
            {
                Settings.OverrideDownloadCount++;
                ParameterFile.SendUpdatedParameterFile(OCPClient.IPB, ParameterFile.sIpbOverrideFile, m_ipbFileParameters);
                m_ipbFileParameters.SyncOrigParams();
            }
        }
        
		/// <summary>
        /// Check if any overrides are in use
        /// </summary>
        public static bool OverridesInUse()
        {
            // The first active override found ends the search, so only that one is traced; the
            // order decides which is logged, not the result.
            if (Language != OVERRIDE_DISABLED)
            {
                SystemManager.Trace("Language override in use : " + Language);
                return true;
            }

            if (PrintingDisabled != PRINTING_NOT_DISABLED)
            {
                SystemManager.Trace("Printing override in use : " + PrintingDisabled);
                return true;
            }
            if (FeedAdjustment != OVERRIDE_DISABLED)
            {
                SystemManager.Trace("FeedAdjustment override in use : " + FeedAdjustment);
                return true;
            }

            // Upsample uses 0 as its default rather than the sentinel, so any nonzero value,
            // including FULL_SPEED_UPSAMPLE_DPI_ENABLED, counts as in use.
            if (Upsample != 0)
            {
                SystemManager.Trace("Upsample override in use : " + Upsample);
                return true;
            }

            if (MisfeedDetection != OVERRIDE_DISABLED)
            {
                SystemManager.Trace("MisfeedDetection override in use : " + MisfeedDetection);
                return true;
            }

            if (PaperSource != OVERRIDE_DISABLED)
            {
                SystemManager.Trace("PaperSource override in use : " + PaperSource);
                return true;
            }

            if (ImageRotation != OVERRIDE_DISABLED)
            {
                SystemManager.Trace("ImageRotation override in use : " + ImageRotation);
                return true;
            }

            if (AdfHandling != OVERRIDE_DISABLED)
            {
                SystemManager.Trace("AdfHandling override in use : " + AdfHandling);
                return true;
            }

            if (AdfAutoStart != OVERRIDE_DISABLED)
            {
                SystemManager.Trace("AdfAutoStart override in use : " + AdfAutoStart);
                return true;
            }

            if (AllowMaxDocumentLength != OVERRIDE_DISABLED)
            {
                SystemManager.Trace("m_AllowMaxDocumentLengthOverride override in use : " + m_AllowMaxDocumentLengthOverride);
                return true;
            }

            // A magnification counts only if it is neither disabled nor nominal. For example,
            // MagnificationY of 10000 returns no match here, while 9950 returns true.
            if (MagnificationY != OVERRIDE_DISABLED && MagnificationY != MAGNIFICATION_Y_OVERRIDE_NOMINAL)
            {
                SystemManager.Trace("MagnificationY override in use : " + MagnificationY);
                return true;
            }

            if (MagnificationX != OVERRIDE_DISABLED && MagnificationX != MAGNIFICATION_X_OVERRIDE_NOMINAL)
            {
                SystemManager.Trace("MagnificationX override in use : " + MagnificationX);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reset all overrides
        /// </summary>
        public static void ResetAll()
        {   
            // Each assignment goes through its setter and so rewrites the matching entry rather
            // than removing it. Most become the text 4294967295, while printing and upsample
            // become "0".
            Language = OVERRIDE_DISABLED;
            PrintingDisabled = PRINTING_NOT_DISABLED;
            FeedAdjustment = OVERRIDE_DISABLED;
            Upsample = 0;
            MisfeedDetection = OVERRIDE_DISABLED;
            PaperSource = OVERRIDE_DISABLED;
            ImageRotation = OVERRIDE_DISABLED;
            AdfHandling = OVERRIDE_DISABLED;
            AdfAutoStart = OVERRIDE_DISABLED;
            AllowMaxDocumentLength = OVERRIDE_DISABLED;
            MagnificationX = OVERRIDE_DISABLED;
            MagnificationY = OVERRIDE_DISABLED;
            // Sends the reset at once, SCB file first and then IPB file, but only for files
            // Modified reports as changed.
            UpdateOverrideFiles();
        }

        /// <summary>
        /// Update parameter file
        /// </summary>
        /// <param name="rFileParameters">in: file to modify</param>
        /// <param name="paramter">in: parameter in question</param>
        /// <param name="value">in: value to set</param>
        private static void UpdateParameterFile(ref ParameterFile rFileParameters, string paramter, string value)
        {
            // The ref parameter lets a null file be replaced with a new one and stored back into
            // the static field passed in.
            if (rFileParameters == null)
            {
                rFileParameters = new ParameterFile(); 
            }

            bool found = false;
            // The loop does not stop at the first match, so every entry with this name gets the
            // new value if names repeat.
            for (int i = 0; i < rFileParameters.Count; i++)
            {
                if (rFileParameters[i].Name == paramter)
                {
                    rFileParameters[i].Value = value.ToString();
                    found = true;
                }
            }

            // A name not yet present is appended, so the first write of each override adds its
            // entry to the file.
            if (!found)
            {
                rFileParameters.Add(new Parameter(paramter, value.ToString()));
            }
        }

        #region Properties

        /// <summary>
        /// Disable Printing Override
        /// </summary>
        public static uint PrintingDisabled
        {
            get { return m_DisablePrintingOverride; }
            set 
            { 
                // Every setter follows this pattern: store the field, then write the same value as
                // decimal text into the board file, which is what UpdateOverrideFiles later sends.
                m_DisablePrintingOverride = value;
                UpdateParameterFile(ref m_scbFileParameters, DISABLE_PRINTING_OVERRIDE, (value).ToString());
            }
        }

        /// <summary>
        /// Paper Source Override
        /// </summary>
        public static uint PaperSource
        {
            get { return m_PaperSourceOverride; }
            set 
            { 
                m_PaperSourceOverride = value;
                UpdateParameterFile(ref m_scbFileParameters, PAPER_SOURCE_OVERRIDE, (value).ToString());
            }
        }

        /// <summary>
        /// Gap Adjustment Override
        /// </summary>
        public static uint FeedAdjustment
        {
            get { return m_FeedAdjustmentOverride; }
            set 
            { 
                m_FeedAdjustmentOverride = value;
                UpdateParameterFile(ref m_scbFileParameters, GAP_ADJUST_OVERRIDE, (value).ToString());
            }
        }

        /// <summary>
        /// Post Scan Rotation Override
        /// </summary>
        public static uint ImageRotation
        {
            get { return m_PostScanRotationOverride; }
            set 
            {
                m_PostScanRotationOverride = value;
                // Rotation, upsample, auto start, language and magnification setters write only
                // the IPB file, so changing just these sends only the IPB file.
                UpdateParameterFile(ref m_ipbFileParameters, IMAGE_ROTATE_ORTHOGONAL_OVERRIDE, value.ToString());
            }
        }

        /// <summary>
        /// Upsample Override
        /// </summary>
        public static uint Upsample
        {
            get { return m_UpsampleOverride; }
            set
            {
                m_UpsampleOverride = value;
                UpdateParameterFile(ref m_ipbFileParameters, FULL_SPEED_UPSAMPLE_DPI, value.ToString());
            }
        }

        /// <summary>
        /// Misfeed Detection Override
        /// </summary>
        public static uint MisfeedDetection
        {
            get { return m_MisfeedDetectionOverride; }
            set
            {
                // Writing both files marks both as changed, so the next UpdateOverrideFiles does
                // two sends with the 250 ms pause between them.
                m_MisfeedDetectionOverride = value;
                UpdateParameterFile(ref m_ipbFileParameters, MISFEED_DETECTION_OVERRIDE, value.ToString());
                UpdateParameterFile(ref m_scbFileParameters, MISFEED_DETECTION_OVERRIDE, value.ToString());
            }
        }

        /// <summary>
        /// Adf Handling Override
        /// </summary>
        public static uint AdfHandling
        {
            get { return m_AdfHandlingOverride; }
            set
            {
                // Like misfeed detection, ADF handling goes to both boards.
                m_AdfHandlingOverride = value;
                UpdateParameterFile(ref m_ipbFileParameters, ADF_HANDLING_OVERRIDE, value.ToString());
                UpdateParameterFile(ref m_scbFileParameters, ADF_HANDLING_OVERRIDE, value.ToString());
            }
        }
        
		/// <summary>
        /// Adf Auto Start Override
        /// </summary>
        public static uint AdfAutoStart
        {
            get { return m_AdfAutoStartOverride; }
            set
            {
                m_AdfAutoStartOverride = value;
                UpdateParameterFile(ref m_ipbFileParameters, ADF_AUTO_START_OVERRIDE, value.ToString());
            }
        }

        /// <summary>
        /// Long Document Force Stop Override
        /// </summary>
        public static uint AllowMaxDocumentLength
        {
            get { return m_AllowMaxDocumentLengthOverride; }
            set
            {
                // Also sent to both boards; OverridesInUse treats any value other than
                // OVERRIDE_DISABLED as in use.
                m_AllowMaxDocumentLengthOverride = value;
                UpdateParameterFile(ref m_ipbFileParameters, MAX_DOC_LENGTH_OVERRIDE, value.ToString());
                UpdateParameterFile(ref m_scbFileParameters, MAX_DOC_LENGTH_OVERRIDE, value.ToString());
            }
        }

        /// <summary>
        /// Language Override
        /// </summary>
        public static uint Language
        {
            get { return m_LanguageOverride; }
            // Language is written only to the IPB file and is the first override OverridesInUse
            // checks.
            set { m_LanguageOverride = value;
                UpdateParameterFile(ref m_ipbFileParameters, LANGUAGE_OVERRIDE, value.ToString());
                    }
        }

        /// <summary>
        /// Horizontal Magnificatione Override
        /// </summary>
        public static uint MagnificationX
        {
            get { return m_MagnificationXOverride; }
            set { m_MagnificationXOverride = value;
                UpdateParameterFile(ref m_ipbFileParameters, MAGNIFICATION_X_OVERRIDE, value.ToString());
            }
        }

        /// <summary>
        /// Vertical Magnificatione Override
        /// </summary>
        public static uint MagnificationY
        {
            get { return m_MagnificationYOverride; }
            set
            {
                m_MagnificationYOverride = value;
                UpdateParameterFile(ref m_ipbFileParameters, MAGNIFICATION_Y_OVERRIDE, value.ToString());
            }
        }

        #endregion
    }
}
