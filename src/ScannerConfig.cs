/*
 * Defines the shared numeric codes the scanner control software uses for device messages, scanner
 * states and modes, test kinds, paper handling, double-feed responses, page indexing and error
 * severity. There is no logic here, only values. Several enums number the same idea differently: a
 * patch test is 3 in TestType, 11 in ScannerMode and 1 in PatchTestType. Converting between them
 * therefore has to go by name, not by numeric cast. An enum field that is never assigned holds 0,
 * so the member at 0 in each type is what an unset value reads as.
 */
namespace EvteTo
{
    /// <summary>
    /// Numbering starts at 1, so default(TestType) is 0, which matches no named member. The order
    /// also differs from ScannerMode: barcode and patch sorting are 8 and 9 here but 9 and 8 there.
    /// A cast such as (ScannerMode)TestType.CountOnlyBarcodeSorting therefore yields
    /// CountOnlyModePatchSorting.
    /// </summary>
    internal enum TestType
    {
        SelfTest = 1,
        PrintTest = 2,
        PatchTest = 3,
        CountOnly = 4,		// count only test
        PatchReaderTest = 5,
        CountOnlyModeMultifeed = 6,
        CountOnlySimpleSorting = 7,
        CountOnlyBarcodeSorting = 8,
        CountOnlyPatchSorting = 9,
    }

    /// <summary>
    /// NoPatchDetection sits at 0, so an unset value of this type means no patch detection.
    /// </summary>
    public enum PatchDetectionSource
    {
        NoPatchDetection = 0,
        CameraPatchDetection = 1,
        HardwarePatchDetection = 2
    }

    public enum ImageFormat
    {
        Raw = 0,
        Tiff = 1,
        Jpeg = 2
    }

    /// <summary>
    /// End-job and stop-feeder responses interleave. Values 1, 2, 3 and 6 end the job, while 4, 5,
    /// 7 and 8 stop the feeder, so a range test such as value &gt;= StopFeeder does not separate
    /// the two groups. Continue at 0 is also what an unset field holds.
    /// </summary>
    public enum MultifeedResponse
    {
        Continue = 0,												    // No patch was detected or the patch should be ignored based on product configuration
        EndJob = 1,													    // The job should be ended
        EndJobGenerateImage = 2,									    // The job should be ended and an image generated
        EndJobLeavePaper = 3,										    // The job should be ended and the paper not exited from scanner
        StopFeeder = 4,												    // The feeder should be stopped and the scanner should wait to resume the job after a door close
        StopFeederLeavePaper = 5,									    // The feeder should be stopped and the scanner should wait to resume the job after a door close and the paper not exited from scanner
        EndJobHoldPaperAtExit = 6,                                      // The job should be ended and the paper should be held at the exit
        StopFeederHoldPaperAtExit = 7,                                  // The feeder should be stopped and the scanner should wait to resume the job after a door close.  The paper should be held at the exit.
        StopFeederHoldPaperAtExitConfirmImage = 8                       // The feeder should be stopped and the scanner should wait to resume the job after door close.  The paper should be held at the exit.  The scanner should still send and wait for image.

    }

    /// <summary>
    /// None at 0 is the starting mode and the default of an unset field.
    /// </summary>
    public enum ScannerMode
    {
        None = 0,							//initial state of the test
        ImageCalibration = 1,
        UddsCalibration = 2,
        MechCalibration = 3,
        PatchReaderCalibration = 4,
        CountOnlyMode = 5,					// count only test
        CountOnlyModeWithMultifeed = 6,
        CountOnlyModeSimpleSorting = 7,
        CountOnlyModePatchSorting = 8,
        CountOnlyModeBarcodeSorting = 9,
        PrintTest = 10,
        PatchTest = 11,
        SelfTest = 12,
        PatchReaderTest = 13,

        MicrophoneTestCal = 14,
        /// <summary>
        /// MaxModes is one past the last real mode. It can serve as an exclusive bound for a loop
        /// or an array size, which leaves 0 through 14 as the valid modes.
        /// </summary>
        MaxModes = 15
    };

    /// <summary>
    /// Codes are explicit and leave gaps: 14, 57, 90 and 91 are unassigned. A code that arrives as
    /// a number may therefore fall between members and should be checked before it is treated as
    /// known.
    /// </summary>
    public enum ScannerMessage
    {
        NoOperation = 0,
        ImAlive = 1,
        MachineType = 2,
        MachineTypeResponse = 3,
        SetUp = 4,
        SetUpResponse = 5,
        StartTransport = 6,
        StopTransport = 7,
        MoveElevator = 8,
        LowerElevator = 9,
        PauseTransport = 10,
        ResumeTransport = 11,
        CycleTransport = 12,
        AvailableMemoryCmd = 13,
        EndOfJob = 15,
        FileDownload = 16,
        FileDownloadResponse = 17,
        WriteFile = 18,
        Version = 19,
        VersionReponse = 20,
        SuspendPrinting = 21,
        PrintOffset = 22,
        Event = 23,
        DocumentInfo = 24,
        PaperStatus = 25,
        TransportInactivity = 26,
        ScannerState = 27,
        OCPConfiguration = 28,
        ScannerLifeData = 29,
        ScannerLifeDataResponse = 30,
        ProgressBar = 31,
        EnergyStarCountDown = 32,
        PatchTestData = 33,
        TestNotify = 34,
        CalibrationRun = 35,
        DiagnosticRun = 36,
        DiagnosticStop = 37,
        DiagnosticInfoRequest = 38,
        DiagnosticInfoResponse = 39,
        ActivityNotification = 40,
        ClearFlash = 41,
        ClearLog = 42,
        GetLogRequest = 43,
        GetLogResponse = 44,
        EventNotificationwText = 45,
        AuxiliaryBoardControl = 46,
        GetMetersRequest = 47,
        GetMetersResponse = 48,
        BackupPersistentData = 49,
        HaltTransport = 50,
        ClockSynchronization = 51,
        LocalClock = 52,
        EnterStandyRequest = 53,
        EnterStandyResponse = 54,
        RequestedDocumentsFed = 55,
        SetSerialNumberCmd = 56,
        GetSerialNumberRequest = 58,
        GetSerialNumberResponse = 59,
        WriteChunkResponse = 60,
        SuspendMultifeeds = 61,
        UDDSSensorSelect = 62,
        MaxDocLenghtOverride = 63,
        StackerOptionOverride = 64,
        EnableActiveElevator = 65,
        ResetPerformanceMeter = 66,
        GetPerformanceMeterReq = 67,
        GetPerformanceMeterResp = 68,
        ClearEventMsgCmd = 69,
        TogglePatchCmd = 70,
        FileUploadCmd = 71,
        FileUploadResponseCmd = 72,
        PushImageCmd = 73,
        PullImageCmd = 74,
        ReceiveUSBCmd = 75,
        SendUSBResponseCmd = 76,
        Rescan = 77,
        TransportClearedCmd = 78,
        DualStackingCmd = 79,
        IgnoreEdgeHolesCmd = 80,
        /// <summary>
        /// Value 81 is held by a named placeholder, so it counts as defined even though it carries
        /// no command name.
        /// </summary>
        Reserved_0x51 = 81,
        DualStackingOverride = 82,
        DocumentExitInfoCmd = 83,
        ImageAddressEnableCmd = 84,
        IncrementImageAddress = 85,
        OmitPatch = 86,
        EndOfBatch = 87,
        UpdateIAData = 88,
        DualStackingTogglePatchCmd = 89,
        GetDiverterPosition = 92,
        GetDiverterPositionReply = 93,
        SetDiverterPosition = 94,
        DiverterPositionNotifyCmd = 95,
        PrintCountAdjust = 96,
        SetLanguageCmd = 97,
        GetStapleDetection = 98,
        GetStapleDetectionReply = 99,
        SetStapleDetection = 100,
        SortDocumentCmd = 101,
        DocumentParkedCmd = 102,
        /// <summary>
        /// With no explicit value this becomes 103, one past DocumentParkedCmd at 102. It works as
        /// an exclusive upper bound on message codes rather than as a count of members, because of
        /// the gaps in the numbering.
        /// </summary>
        NumberOfCommands 
    };


    public enum ScannerState
    {
        /// <summary>
        /// Init at 0 means an unset state field reads as powering up.
        /// </summary>
        Init = 0,	        // Scanner powering up
        EnergyStar = 1,	// Scanner in EnergyStar or DOWN state
        Idle = 2,	       // Scanner online, no documents being fed
        ScanningPaused = 3, // Scanner paused, not feeding
        Scanning = 4,	// Scanner online and feeding documents
        Diagnostics = 5,	// Scanner in "hyper-idle", running diagnostics
        Calibration = 6,	// Scanner running calibration run
        CriticalError = 7,	// Scanner hard-locked
        WaitForStart = 8,
        /// <summary>
        /// MaxStates is 9, one past WaitForStart. It bounds the states 0 through 8 in the same way
        /// MaxModes bounds the modes.
        /// </summary>
        MaxStates = 9
    };

    /// <summary>
    /// IPB, SCB and OCP take the single-bit values 1, 2 and 4, so OR-ing them gives distinct
    /// results, for example IPB | OCP is 5. All is 0 rather than the union 7.
    /// </summary>
    public enum OCPClient
    {
        All = 0,
        IPB = 1,
        SCB = 2,
        OCP = 4,
    };

    public enum IndexingFormat
    {
        None = 0,
        SinglePage = 1,
        MultiplePage = 2,
        BatesStamp = 3,
        ImageAddress = 4
    }

    public enum IAPadding
    {
        SuppressLeadingZeros = 0,
        CompressLeadingZeros = 1,
        ShowLeadingZeros = 2
    }

    /// <summary>
    /// The enum value is not the level number. Level3 is 1 and Level1 is 3, while the Offset
    /// variants continue at 4 and 5. A cast from an integer level such as (IATemplateFormat)1 gives
    /// Level3.
    /// </summary>
    public enum IATemplateFormat
    {
        Fixed = 0,
        Level3 = 1,
        Level2 = 2,
        Level1 = 3,
        Level3Offset = 4,
        Level2Offset = 5
    }

    /// <summary>
    /// Sorting and RearExitSorting share the same 0/1 numbering, so a numeric cast between them
    /// keeps the meaning of Disabled and Enabled.
    /// </summary>
    public enum Sorting
    {
        Disabled = 0,
        Enabled = 1
    }

    public enum RearExitSorting
    {
        Disabled = 0,
        Enabled = 1
    }

    /// <summary>
    /// PatchTest is 1 here, 3 in TestType and 11 in ScannerMode, so these types cannot be cast into
    /// one another.
    /// </summary>
    public enum PatchTestType
    {
        None = 0,
        PatchTest = 1,
        PatchReaderTest = 2,
    }

    public enum ScanType
    {
        KodakPerfectPage = 0,
        KofaxVRS = 1
    }

    public enum PaperInTrayStatus
    {
        NoPaperInTray = 0,
        PaperInTray = 1
    }

    /// <summary>
    /// Adf at 0 is the default paper source, and the elevator entries follow contiguously from 1 to
    /// 4.
    /// </summary>
    public enum PaperSource
    {
        Adf = 0,
        Elevator100 = 1,
        Elevator250 = 2,
        Elevator500 = 3,
        Elevator750 = 4
    }

    /// <summary>
    /// extra configuration flags that define scanner behavior.
    /// </summary>
    internal enum FeatureEnabled
    {
        NOT_ENABLED = 0,    //Indicates the feature is NOT enabled
        ENABLED = 1,		//Indicates the feature is enabled
        /// <summary>
        /// The only negative value in this enum. A check such as value != NOT_ENABLED would count
        /// it as enabled, while value == ENABLED treats it as off.
        /// </summary>
        NOT_APPLICABLE = -1	//Indicates the feature is N/A to the given parameter
    }

    public enum FlashDownloadType
    {
        XLDR = 0,
        EBOOT = 1,
        NK = 2,
        COMBINED = 3
    };

    /// <summary>
    /// Enum of the available ultrasonic sensor states that are supported.
    /// </summary>
    public enum UDDSSensorState
    {
        SensorOff = 0,
        SensorOn = 1,
        SensorOnIgnoreZone = 2
    };

    public enum OverrideState
    {
        /// <summary>
        /// EnableFeature is 0, so an unset override leaves the feature enabled.
        /// </summary>
        EnableFeature = 0,
        DisableFeatureSingleDocument = 1,
        DisableFeatureRemainingDocuments = 2
    };

    /// <summary>
    /// Enum of available values for ultrasonic double feed detection.
    /// </summary>
    public enum eUDDSSensitivity
    {
        /// <summary>
        /// Both sensitivity enums run from 0 for off up to 3. A numeric cast between them pairs Low
        /// with Minimum, Medium with Normal and High with Maximum.
        /// </summary>
        None = 0,       // disable UDDS operation
        Low = 1,
        Medium = 2,
        High = 3
    };

    /// <summary>
    /// Enum of available levels for IDP Double detection sensitivity.
    /// </summary>
    public enum IDPSensitivity
    {
        None = 0,
        Minimum = 1,
        Normal = 2,
        Maximum = 3
    };

    /// <summary>
    /// Enum of possible parameter files to download to scanner
    /// </summary>
    public enum ParameterFileType
    {
        ReadAlteration = 0,
        WriteAlteration = 1,
        IpcOverrides = 2,
        ScbOverrides = 3,
        AlterationVisibility = 4,
        MaintenanceInterval = 5
    }

    /// <summary>
    /// Lower numbers come first, starting with ES_CRITICAL. That makes ES_CRITICAL the value of an
    /// unset Severity field, not UNDEFINED, which sits last at 15.
    /// </summary>
    public enum Severity
    {
        ES_CRITICAL = 0,            // Contact Service.
        ES_STOP_IMMEDIATE_DISABLE = 1,
        ES_STOP_IMMEDIATE = 2,      // Stop transport immediately. End of job processing. Do not wait for current sheet to exit transport.
        ES_STOP_LPP_DISABLE = 3,
        ES_STOP_LPP = 4,
        ES_STOP_HAE_DISABLE = 5,
        ES_STOP_HAE = 6,
        ES_STOP_HAE_CI = 7,
        ES_STOP_CPP_DISABLE_GI = 8,
        ES_STOP_CPP_DISABLE = 9,
        ES_STOP_CPP = 10,
        ES_STOP_CPP_CI = 11,
        ES_LOG_DISPLAY = 12,
        ES_LOG_ONLY = 13,           //Log events which need to be logged in the TCS log but shouldn't be displayed to the operator
        ES_DISPLAY_ONLY = 14,
        UNDEFINED = 15
    }
}
