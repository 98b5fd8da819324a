namespace EvteTo.Resources.Strings {
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class el_GR {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        internal el_GR() {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("EvteTo.Resources.Strings.el-GR", typeof(el_GR).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ACCEPT {
            get {
                return ResourceManager.GetString("ACCEPT", resourceCulture);
            }
        }
        
        internal static string ADF_100 {
            get {
                return ResourceManager.GetString("ADF_100", resourceCulture);
            }
        }
        
        internal static string ADF_250 {
            get {
                return ResourceManager.GetString("ADF_250", resourceCulture);
            }
        }
        
        internal static string ADF_500 {
            get {
                return ResourceManager.GetString("ADF_500", resourceCulture);
            }
        }
        
        internal static string ADF_750 {
            get {
                return ResourceManager.GetString("ADF_750", resourceCulture);
            }
        }
        
        internal static string ALTERATION_WARNING {
            get {
                return ResourceManager.GetString("ALTERATION_WARNING", resourceCulture);
            }
        }
        
        internal static string ALTERATION_WARNING_TITLE {
            get {
                return ResourceManager.GetString("ALTERATION_WARNING_TITLE", resourceCulture);
            }
        }
        
        internal static string ALTERATIONS {
            get {
                return ResourceManager.GetString("ALTERATIONS", resourceCulture);
            }
        }
        
        internal static string APPLICATION_OVERRIDES {
            get {
                return ResourceManager.GetString("APPLICATION_OVERRIDES", resourceCulture);
            }
        }
        
        internal static string APPLICATION_SETTING {
            get {
                return ResourceManager.GetString("APPLICATION_SETTING", resourceCulture);
            }
        }
        
        internal static string AUTO_RAISE {
            get {
                return ResourceManager.GetString("AUTO_RAISE", resourceCulture);
            }
        }
        
        internal static string BLOCK {
            get {
                return ResourceManager.GetString("BLOCK", resourceCulture);
            }
        }
        
        internal static string BRAZIL_PORTUGUESE {
            get {
                return ResourceManager.GetString("BRAZIL_PORTUGUESE", resourceCulture);
            }
        }
        
        internal static string BUTTON_CLICK {
            get {
                return ResourceManager.GetString("BUTTON_CLICK", resourceCulture);
            }
        }
        
        internal static string BUTTON_PRESS {
            get {
                return ResourceManager.GetString("BUTTON_PRESS", resourceCulture);
            }
        }
        
        internal static string CAL_SUCCEEDED {
            get {
                return ResourceManager.GetString("CAL_SUCCEEDED", resourceCulture);
            }
        }
        
        internal static string CANCEL {
            get {
                return ResourceManager.GetString("CANCEL", resourceCulture);
            }
        }
        
        internal static string CHIMES {
            get {
                return ResourceManager.GetString("CHIMES", resourceCulture);
            }
        }
        
        internal static string CHORD_DOWN {
            get {
                return ResourceManager.GetString("CHORD_DOWN", resourceCulture);
            }
        }
        
        internal static string CHORD_FLAT {
            get {
                return ResourceManager.GetString("CHORD_FLAT", resourceCulture);
            }
        }
        
        internal static string CHORD_LOW {
            get {
                return ResourceManager.GetString("CHORD_LOW", resourceCulture);
            }
        }
        
        internal static string CHORD_SHARP {
            get {
                return ResourceManager.GetString("CHORD_SHARP", resourceCulture);
            }
        }
        
        internal static string CHORD_SYNTH {
            get {
                return ResourceManager.GetString("CHORD_SYNTH", resourceCulture);
            }
        }
        
        internal static string CHORD_SYNTH_LOW {
            get {
                return ResourceManager.GetString("CHORD_SYNTH_LOW", resourceCulture);
            }
        }
        
        internal static string CHORD_SYNTH_UP {
            get {
                return ResourceManager.GetString("CHORD_SYNTH_UP", resourceCulture);
            }
        }
        
        internal static string CLEAR_PATH {
            get {
                return ResourceManager.GetString("CLEAR_PATH", resourceCulture);
            }
        }
        
        internal static string CLICKS {
            get {
                return ResourceManager.GetString("CLICKS", resourceCulture);
            }
        }
        
        internal static string CLOSE {
            get {
                return ResourceManager.GetString("CLOSE", resourceCulture);
            }
        }
        
        internal static string CODE {
            get {
                return ResourceManager.GetString("CODE", resourceCulture);
            }
        }
        
        internal static string COUNT_ONLY {
            get {
                return ResourceManager.GetString("COUNT_ONLY", resourceCulture);
            }
        }
        
        internal static string COUNT_ONLY_MODE {
            get {
                return ResourceManager.GetString("COUNT_ONLY_MODE", resourceCulture);
            }
        }
        
        internal static string COUNT_ONLY_MSG {
            get {
                return ResourceManager.GetString("COUNT_ONLY_MSG", resourceCulture);
            }
        }
        
        internal static string COUNT_ONLY_MULTIFEED {
            get {
                return ResourceManager.GetString("COUNT_ONLY_MULTIFEED", resourceCulture);
            }
        }
        
        internal static string COUNT_ONLY_TEST {
            get {
                return ResourceManager.GetString("COUNT_ONLY_TEST", resourceCulture);
            }
        }
        
        internal static string CZECH {
            get {
                return ResourceManager.GetString("CZECH", resourceCulture);
            }
        }
        
        internal static string DATE {
            get {
                return ResourceManager.GetString("DATE", resourceCulture);
            }
        }
        
        internal static string DELETE {
            get {
                return ResourceManager.GetString("DELETE", resourceCulture);
            }
        }
        
        internal static string DELETE_ALTERATIONS {
            get {
                return ResourceManager.GetString("DELETE_ALTERATIONS", resourceCulture);
            }
        }
        
        internal static string DIAGNOSTICS {
            get {
                return ResourceManager.GetString("DIAGNOSTICS", resourceCulture);
            }
        }
        
        internal static string DING {
            get {
                return ResourceManager.GetString("DING", resourceCulture);
            }
        }
        
        internal static string DING_FLAT {
            get {
                return ResourceManager.GetString("DING_FLAT", resourceCulture);
            }
        }
        
        internal static string DING_THREE {
            get {
                return ResourceManager.GetString("DING_THREE", resourceCulture);
            }
        }
        
        internal static string DISABLE_LENGTH_CHECK {
            get {
                return ResourceManager.GetString("DISABLE_LENGTH_CHECK", resourceCulture);
            }
        }
        
        internal static string DISABLE_LENGTH_CHECK_BATCH {
            get {
                return ResourceManager.GetString("DISABLE_LENGTH_CHECK_BATCH", resourceCulture);
            }
        }
        
        internal static string DISABLE_MULTIFEED {
            get {
                return ResourceManager.GetString("DISABLE_MULTIFEED", resourceCulture);
            }
        }
        
        internal static string DISABLE_PRINTING {
            get {
                return ResourceManager.GetString("DISABLE_PRINTING", resourceCulture);
            }
        }
        
        internal static string DOCUMENT_FEEDER {
            get {
                return ResourceManager.GetString("DOCUMENT_FEEDER", resourceCulture);
            }
        }
        
        internal static string DOCUMENT_HANDLING {
            get {
                return ResourceManager.GetString("DOCUMENT_HANDLING", resourceCulture);
            }
        }
        
        internal static string DOCUMENT_HANDLING_BEST {
            get {
                return ResourceManager.GetString("DOCUMENT_HANDLING_BEST", resourceCulture);
            }
        }
        
        internal static string DOCUMENT_HANDLING_FRAGILE {
            get {
                return ResourceManager.GetString("DOCUMENT_HANDLING_FRAGILE", resourceCulture);
            }
        }
        
        internal static string DOCUMENT_HANDLING_IMPROVED {
            get {
                return ResourceManager.GetString("DOCUMENT_HANDLING_IMPROVED", resourceCulture);
            }
        }
        
        internal static string DOCUMENT_HANDLING_NORMAL {
            get {
                return ResourceManager.GetString("DOCUMENT_HANDLING_NORMAL", resourceCulture);
            }
        }
        
        internal static string DOCUMENT_HANDLING_THICK {
            get {
                return ResourceManager.GetString("DOCUMENT_HANDLING_THICK", resourceCulture);
            }
        }
        
        internal static string DOCUMENT_HANDLING_THIN {
            get {
                return ResourceManager.GetString("DOCUMENT_HANDLING_THIN", resourceCulture);
            }
        }
        
        internal static string DOCUMENT_HISTORY {
            get {
                return ResourceManager.GetString("DOCUMENT_HISTORY", resourceCulture);
            }
        }
        
        internal static string DOCUMENTS {
            get {
                return ResourceManager.GetString("DOCUMENTS", resourceCulture);
            }
        }
        
        internal static string DONE {
            get {
                return ResourceManager.GetString("DONE", resourceCulture);
            }
        }
        
        internal static string DOWNLOAD_COMPLETE {
            get {
                return ResourceManager.GetString("DOWNLOAD_COMPLETE", resourceCulture);
            }
        }
        
        internal static string DOWNLOAD_FAILED {
            get {
                return ResourceManager.GetString("DOWNLOAD_FAILED", resourceCulture);
            }
        }
        
        internal static string DOWNLOAD_SUCCESS {
            get {
                return ResourceManager.GetString("DOWNLOAD_SUCCESS", resourceCulture);
            }
        }
        
        internal static string DOWNLOADING_WAIT {
            get {
                return ResourceManager.GetString("DOWNLOADING_WAIT", resourceCulture);
            }
        }
        
        internal static string DUAL_STACKING {
            get {
                return ResourceManager.GetString("DUAL_STACKING", resourceCulture);
            }
        }
        
        internal static string DUTCH {
            get {
                return ResourceManager.GetString("DUTCH", resourceCulture);
            }
        }
        
        internal static string ELEVATOR {
            get {
                return ResourceManager.GetString("ELEVATOR", resourceCulture);
            }
        }
        
        internal static string END_BATCH {
            get {
                return ResourceManager.GetString("END_BATCH", resourceCulture);
            }
        }
        
        internal static string ENGLISH {
            get {
                return ResourceManager.GetString("ENGLISH", resourceCulture);
            }
        }
        
        internal static string ERROR {
            get {
                return ResourceManager.GetString("ERROR", resourceCulture);
            }
        }
        
        internal static string EVENT {
            get {
                return ResourceManager.GetString("EVENT", resourceCulture);
            }
        }
        
        internal static string EVENT_DESCRIPTION {
            get {
                return ResourceManager.GetString("EVENT_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string EXCLAMATION {
            get {
                return ResourceManager.GetString("EXCLAMATION", resourceCulture);
            }
        }
        
        internal static string EXIT_TRAY_TOGGLE_PATCH {
            get {
                return ResourceManager.GetString("EXIT_TRAY_TOGGLE_PATCH", resourceCulture);
            }
        }
        
        internal static string EXIT_TRAY_TOGGLE_PATCH_X {
            get {
                return ResourceManager.GetString("EXIT_TRAY_TOGGLE_PATCH_X", resourceCulture);
            }
        }
        
        internal static string FEED_SPEED_ADJUSTMENT {
            get {
                return ResourceManager.GetString("FEED_SPEED_ADJUSTMENT", resourceCulture);
            }
        }
        
        internal static string FIRMWARE_VERSION {
            get {
                return ResourceManager.GetString("FIRMWARE_VERSION", resourceCulture);
            }
        }
        
        internal static string FIRST_SCAN_DATE {
            get {
                return ResourceManager.GetString("FIRST_SCAN_DATE", resourceCulture);
            }
        }
        
        internal static string FLASHMEM_SHORTAGE {
            get {
                return ResourceManager.GetString("FLASHMEM_SHORTAGE", resourceCulture);
            }
        }
        
        internal static string FRENCH {
            get {
                return ResourceManager.GetString("FRENCH", resourceCulture);
            }
        }
        
        internal static string FRONT {
            get {
                return ResourceManager.GetString("FRONT", resourceCulture);
            }
        }
        
        internal static string FRONT_LAMPS_ON_HOURS {
            get {
                return ResourceManager.GetString("FRONT_LAMPS_ON_HOURS", resourceCulture);
            }
        }
        
        internal static string GERMAN {
            get {
                return ResourceManager.GetString("GERMAN", resourceCulture);
            }
        }
        
        internal static string HIGH {
            get {
                return ResourceManager.GetString("HIGH", resourceCulture);
            }
        }
        
        internal static string HIGHEST_QUALITY {
            get {
                return ResourceManager.GetString("HIGHEST_QUALITY", resourceCulture);
            }
        }
        
        internal static string HIGHEST_SPEED {
            get {
                return ResourceManager.GetString("HIGHEST_SPEED", resourceCulture);
            }
        }
        
        internal static string IDLE_STATE {
            get {
                return ResourceManager.GetString("IDLE_STATE", resourceCulture);
            }
        }
        
        internal static string IMAGE_ADDRESS {
            get {
                return ResourceManager.GetString("IMAGE_ADDRESS", resourceCulture);
            }
        }
        
        internal static string IMAGE_ADDRESS_MODE {
            get {
                return ResourceManager.GetString("IMAGE_ADDRESS_MODE", resourceCulture);
            }
        }
        
        internal static string IMAGE_CAL_MSG {
            get {
                return ResourceManager.GetString("IMAGE_CAL_MSG", resourceCulture);
            }
        }
        
        internal static string IMAGE_CALIBRATION_TITLE {
            get {
                return ResourceManager.GetString("IMAGE_CALIBRATION_TITLE", resourceCulture);
            }
        }
        
        internal static string IMAGE_PROCESSING {
            get {
                return ResourceManager.GetString("IMAGE_PROCESSING", resourceCulture);
            }
        }
        
        internal static string INFO_GMT_CLOCK {
            get {
                return ResourceManager.GetString("INFO_GMT_CLOCK", resourceCulture);
            }
        }
        
        internal static string INFO_LOCAL_CLOCK {
            get {
                return ResourceManager.GetString("INFO_LOCAL_CLOCK", resourceCulture);
            }
        }
        
        internal static string INFORMATION {
            get {
                return ResourceManager.GetString("INFORMATION", resourceCulture);
            }
        }
        
        internal static string INIT_FAILED_MSG {
            get {
                return ResourceManager.GetString("INIT_FAILED_MSG", resourceCulture);
            }
        }
        
        internal static string INIT_MESSAGE_1 {
            get {
                return ResourceManager.GetString("INIT_MESSAGE_1", resourceCulture);
            }
        }
        
        internal static string INITIALIZED {
            get {
                return ResourceManager.GetString("INITIALIZED", resourceCulture);
            }
        }
        
        internal static string ITALIAN {
            get {
                return ResourceManager.GetString("ITALIAN", resourceCulture);
            }
        }
        
        internal static string JAM {
            get {
                return ResourceManager.GetString("JAM", resourceCulture);
            }
        }
        
        internal static string JAPANESE {
            get {
                return ResourceManager.GetString("JAPANESE", resourceCulture);
            }
        }
        
        internal static string KOREAN {
            get {
                return ResourceManager.GetString("KOREAN", resourceCulture);
            }
        }
        
        internal static string LAMPS_ON_HOURS {
            get {
                return ResourceManager.GetString("LAMPS_ON_HOURS", resourceCulture);
            }
        }
        
        internal static string LANGUAGE {
            get {
                return ResourceManager.GetString("LANGUAGE", resourceCulture);
            }
        }
        
        internal static string LAST_IMAGE_ADDRESS {
            get {
                return ResourceManager.GetString("LAST_IMAGE_ADDRESS", resourceCulture);
            }
        }
        
        internal static string LEFT {
            get {
                return ResourceManager.GetString("LEFT", resourceCulture);
            }
        }
        
        internal static string LOW {
            get {
                return ResourceManager.GetString("LOW", resourceCulture);
            }
        }
        
        internal static string LOWER_ELEVATOR {
            get {
                return ResourceManager.GetString("LOWER_ELEVATOR", resourceCulture);
            }
        }
        
        internal static string MECH_CAL_MSG {
            get {
                return ResourceManager.GetString("MECH_CAL_MSG", resourceCulture);
            }
        }
        
        internal static string MECH_CALIBRATION {
            get {
                return ResourceManager.GetString("MECH_CALIBRATION", resourceCulture);
            }
        }
        
        internal static string MECHANICAL {
            get {
                return ResourceManager.GetString("MECHANICAL", resourceCulture);
            }
        }
        
        internal static string MEDIUM {
            get {
                return ResourceManager.GetString("MEDIUM", resourceCulture);
            }
        }
        
        internal static string METER_FEED_MODULE {
            get {
                return ResourceManager.GetString("METER_FEED_MODULE", resourceCulture);
            }
        }
        
        internal static string METER_FEED_TIRES {
            get {
                return ResourceManager.GetString("METER_FEED_TIRES", resourceCulture);
            }
        }
        
        internal static string METER_MANAGEMENT {
            get {
                return ResourceManager.GetString("METER_MANAGEMENT", resourceCulture);
            }
        }
        
        internal static string METER_RESET {
            get {
                return ResourceManager.GetString("METER_RESET", resourceCulture);
            }
        }
        
        internal static string METER_RESET_CONFIRMATION {
            get {
                return ResourceManager.GetString("METER_RESET_CONFIRMATION", resourceCulture);
            }
        }
        
        internal static string METER_RESET_CONFIRMATION_MULTIPLE {
            get {
                return ResourceManager.GetString("METER_RESET_CONFIRMATION_MULTIPLE", resourceCulture);
            }
        }
        
        internal static string METER_SPERATOR_MODULE {
            get {
                return ResourceManager.GetString("METER_SPERATOR_MODULE", resourceCulture);
            }
        }
        
        internal static string METER_SPERATOR_PAD {
            get {
                return ResourceManager.GetString("METER_SPERATOR_PAD", resourceCulture);
            }
        }
        
        internal static string METER_SPERATOR_TIRES {
            get {
                return ResourceManager.GetString("METER_SPERATOR_TIRES", resourceCulture);
            }
        }
        
        internal static string MICROPHONE_TEST {
            get {
                return ResourceManager.GetString("MICROPHONE_TEST", resourceCulture);
            }
        }
        
        internal static string MINUS_EIGHT {
            get {
                return ResourceManager.GetString("MINUS_EIGHT", resourceCulture);
            }
        }
        
        internal static string MINUS_FIVE {
            get {
                return ResourceManager.GetString("MINUS_FIVE", resourceCulture);
            }
        }
        
        internal static string MINUS_FOUR {
            get {
                return ResourceManager.GetString("MINUS_FOUR", resourceCulture);
            }
        }
        
        internal static string MINUS_NINE {
            get {
                return ResourceManager.GetString("MINUS_NINE", resourceCulture);
            }
        }
        
        internal static string MINUS_ONE {
            get {
                return ResourceManager.GetString("MINUS_ONE", resourceCulture);
            }
        }
        
        internal static string MINUS_SEVEN {
            get {
                return ResourceManager.GetString("MINUS_SEVEN", resourceCulture);
            }
        }
        
        internal static string MINUS_SIX {
            get {
                return ResourceManager.GetString("MINUS_SIX", resourceCulture);
            }
        }
        
        internal static string MINUS_THREE {
            get {
                return ResourceManager.GetString("MINUS_THREE", resourceCulture);
            }
        }
        
        internal static string MINUS_TWO {
            get {
                return ResourceManager.GetString("MINUS_TWO", resourceCulture);
            }
        }
        
        internal static string MISFEED_DETECTION {
            get {
                return ResourceManager.GetString("MISFEED_DETECTION", resourceCulture);
            }
        }
        
        internal static string MULTIFEED {
            get {
                return ResourceManager.GetString("MULTIFEED", resourceCulture);
            }
        }
        
        internal static string MUTLIFEED_SENSORS {
            get {
                return ResourceManager.GetString("MUTLIFEED_SENSORS", resourceCulture);
            }
        }
        
        internal static string NEW_ALTERATION {
            get {
                return ResourceManager.GetString("NEW_ALTERATION", resourceCulture);
            }
        }
        
        internal static string NEXT {
            get {
                return ResourceManager.GetString("NEXT", resourceCulture);
            }
        }
        
        internal static string NO {
            get {
                return ResourceManager.GetString("NO", resourceCulture);
            }
        }
        
        internal static string NONE {
            get {
                return ResourceManager.GetString("NONE", resourceCulture);
            }
        }
        
        internal static string NORMAL {
            get {
                return ResourceManager.GetString("NORMAL", resourceCulture);
            }
        }
        
        internal static string NOTIFY {
            get {
                return ResourceManager.GetString("NOTIFY", resourceCulture);
            }
        }
        
        internal static string OFF {
            get {
                return ResourceManager.GetString("OFF", resourceCulture);
            }
        }
        
        internal static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        internal static string OMIT_MULTIFEED {
            get {
                return ResourceManager.GetString("OMIT_MULTIFEED", resourceCulture);
            }
        }
        
        internal static string OMIT_PATCH {
            get {
                return ResourceManager.GetString("OMIT_PATCH", resourceCulture);
            }
        }
        
        internal static string OMIT_PRINT {
            get {
                return ResourceManager.GetString("OMIT_PRINT", resourceCulture);
            }
        }
        
        internal static string ON {
            get {
                return ResourceManager.GetString("ON", resourceCulture);
            }
        }
        
        internal static string OPERATOR_LOG {
            get {
                return ResourceManager.GetString("OPERATOR_LOG", resourceCulture);
            }
        }
        
        internal static string OVERRIDES {
            get {
                return ResourceManager.GetString("OVERRIDES", resourceCulture);
            }
        }
        
        internal static string PAPER_SOURCE {
            get {
                return ResourceManager.GetString("PAPER_SOURCE", resourceCulture);
            }
        }
        
        internal static string PATCH_DETECTED {
            get {
                return ResourceManager.GetString("PATCH_DETECTED", resourceCulture);
            }
        }
        
        internal static string PATCH_READER_CALIBRATION {
            get {
                return ResourceManager.GetString("PATCH_READER_CALIBRATION", resourceCulture);
            }
        }
        
        internal static string PATCH_TEST {
            get {
                return ResourceManager.GetString("PATCH_TEST", resourceCulture);
            }
        }
        
        internal static string PATCH_TEST_HARDWARE {
            get {
                return ResourceManager.GetString("PATCH_TEST_HARDWARE", resourceCulture);
            }
        }
        
        internal static string PATCH_TEST_MSG {
            get {
                return ResourceManager.GetString("PATCH_TEST_MSG", resourceCulture);
            }
        }
        
        internal static string PAUSED {
            get {
                return ResourceManager.GetString("PAUSED", resourceCulture);
            }
        }
        
        internal static string POP_HIGH {
            get {
                return ResourceManager.GetString("POP_HIGH", resourceCulture);
            }
        }
        
        internal static string POP_LOW {
            get {
                return ResourceManager.GetString("POP_LOW", resourceCulture);
            }
        }
        
        internal static string POP_UP {
            get {
                return ResourceManager.GetString("POP_UP", resourceCulture);
            }
        }
        
        internal static string POST_SCAN_ROTATION {
            get {
                return ResourceManager.GetString("POST_SCAN_ROTATION", resourceCulture);
            }
        }
        
        internal static string POWER_ON_HOURS {
            get {
                return ResourceManager.GetString("POWER_ON_HOURS", resourceCulture);
            }
        }
        
        internal static string POWER_SAVER {
            get {
                return ResourceManager.GetString("POWER_SAVER", resourceCulture);
            }
        }
        
        internal static string PRINT_OFFSET {
            get {
                return ResourceManager.GetString("PRINT_OFFSET", resourceCulture);
            }
        }
        
        internal static string PRINT_TEST {
            get {
                return ResourceManager.GetString("PRINT_TEST", resourceCulture);
            }
        }
        
        internal static string PRINT_TEST_MSG {
            get {
                return ResourceManager.GetString("PRINT_TEST_MSG", resourceCulture);
            }
        }
        
        internal static string PRINTER_UNITS {
            get {
                return ResourceManager.GetString("PRINTER_UNITS", resourceCulture);
            }
        }
        
        internal static string PRINTER_UNITS_ENGLISH {
            get {
                return ResourceManager.GetString("PRINTER_UNITS_ENGLISH", resourceCulture);
            }
        }
        
        internal static string PRINTER_UNITS_ENGLISH_ABBREV {
            get {
                return ResourceManager.GetString("PRINTER_UNITS_ENGLISH_ABBREV", resourceCulture);
            }
        }
        
        internal static string PRINTER_UNITS_METRIC {
            get {
                return ResourceManager.GetString("PRINTER_UNITS_METRIC", resourceCulture);
            }
        }
        
        internal static string PRINTER_UNITS_METRIC_ABBREV {
            get {
                return ResourceManager.GetString("PRINTER_UNITS_METRIC_ABBREV", resourceCulture);
            }
        }
        
        internal static string REAR {
            get {
                return ResourceManager.GetString("REAR", resourceCulture);
            }
        }
        
        internal static string REAR_EXIT_DIVERTER {
            get {
                return ResourceManager.GetString("REAR_EXIT_DIVERTER", resourceCulture);
            }
        }
        
        internal static string REAR_LAMPS_ON_HOURS {
            get {
                return ResourceManager.GetString("REAR_LAMPS_ON_HOURS", resourceCulture);
            }
        }
        
        internal static string RESET_ALL_SETTINGS {
            get {
                return ResourceManager.GetString("RESET_ALL_SETTINGS", resourceCulture);
            }
        }
        
        internal static string RESET_SETTINGS_CONFIRMATION {
            get {
                return ResourceManager.GetString("RESET_SETTINGS_CONFIRMATION", resourceCulture);
            }
        }
        
        internal static string RESET_SETTINGS_CONFIRMATION_TITLE {
            get {
                return ResourceManager.GetString("RESET_SETTINGS_CONFIRMATION_TITLE", resourceCulture);
            }
        }
        
        internal static string RESET_USER_COUNTER {
            get {
                return ResourceManager.GetString("RESET_USER_COUNTER", resourceCulture);
            }
        }
        
        internal static string RIGHT {
            get {
                return ResourceManager.GetString("RIGHT", resourceCulture);
            }
        }
        
        internal static string ROTATE_180 {
            get {
                return ResourceManager.GetString("ROTATE_180", resourceCulture);
            }
        }
        
        internal static string ROTATE_270 {
            get {
                return ResourceManager.GetString("ROTATE_270", resourceCulture);
            }
        }
        
        internal static string ROTATE_90 {
            get {
                return ResourceManager.GetString("ROTATE_90", resourceCulture);
            }
        }
        
        internal static string ROTATE_AUTOMATIC {
            get {
                return ResourceManager.GetString("ROTATE_AUTOMATIC", resourceCulture);
            }
        }
        
        internal static string ROTATE_AUTOMATIC_180 {
            get {
                return ResourceManager.GetString("ROTATE_AUTOMATIC_180", resourceCulture);
            }
        }
        
        internal static string ROTATE_AUTOMATIC_270 {
            get {
                return ResourceManager.GetString("ROTATE_AUTOMATIC_270", resourceCulture);
            }
        }
        
        internal static string ROTATE_AUTOMATIC_90 {
            get {
                return ResourceManager.GetString("ROTATE_AUTOMATIC_90", resourceCulture);
            }
        }
        
        internal static string RUSSIAN {
            get {
                return ResourceManager.GetString("RUSSIAN", resourceCulture);
            }
        }
        
        internal static string SCANNER_SERIAL_NUMBER {
            get {
                return ResourceManager.GetString("SCANNER_SERIAL_NUMBER", resourceCulture);
            }
        }
        
        internal static string SCANNING {
            get {
                return ResourceManager.GetString("SCANNING", resourceCulture);
            }
        }
        
        internal static string SELF_TEST {
            get {
                return ResourceManager.GetString("SELF_TEST", resourceCulture);
            }
        }
        
        internal static string SELF_TEST_COMPLETE {
            get {
                return ResourceManager.GetString("SELF_TEST_COMPLETE", resourceCulture);
            }
        }
        
        internal static string SELF_TEST_FAILED {
            get {
                return ResourceManager.GetString("SELF_TEST_FAILED", resourceCulture);
            }
        }
        
        internal static string SELF_TEST_SUCCEEDED {
            get {
                return ResourceManager.GetString("SELF_TEST_SUCCEEDED", resourceCulture);
            }
        }
        
        internal static string SELF_TEST_WAIT {
            get {
                return ResourceManager.GetString("SELF_TEST_WAIT", resourceCulture);
            }
        }
        
        internal static string SETTINGS {
            get {
                return ResourceManager.GetString("SETTINGS", resourceCulture);
            }
        }
        
        internal static string SHOW_USER_COUNTER {
            get {
                return ResourceManager.GetString("SHOW_USER_COUNTER", resourceCulture);
            }
        }
        
        internal static string SIMPLIFIED_CHINESE {
            get {
                return ResourceManager.GetString("SIMPLIFIED_CHINESE", resourceCulture);
            }
        }
        
        internal static string SPANISH {
            get {
                return ResourceManager.GetString("SPANISH", resourceCulture);
            }
        }
        
        internal static string SPEED {
            get {
                return ResourceManager.GetString("SPEED", resourceCulture);
            }
        }
        
        internal static string STOP {
            get {
                return ResourceManager.GetString("STOP", resourceCulture);
            }
        }
        
        internal static string TIME {
            get {
                return ResourceManager.GetString("TIME", resourceCulture);
            }
        }
        
        internal static string TOGGLE_COUNT {
            get {
                return ResourceManager.GetString("TOGGLE_COUNT", resourceCulture);
            }
        }
        
        internal static string TONE {
            get {
                return ResourceManager.GetString("TONE", resourceCulture);
            }
        }
        
        internal static string TONE_NONE {
            get {
                return ResourceManager.GetString("TONE_NONE", resourceCulture);
            }
        }
        
        internal static string TONES {
            get {
                return ResourceManager.GetString("TONES", resourceCulture);
            }
        }
        
        internal static string TOTAL {
            get {
                return ResourceManager.GetString("TOTAL", resourceCulture);
            }
        }
        
        internal static string TOTAL_SCANNED_DOCUMENTS {
            get {
                return ResourceManager.GetString("TOTAL_SCANNED_DOCUMENTS", resourceCulture);
            }
        }
        
        internal static string TOUCH_MSG {
            get {
                return ResourceManager.GetString("TOUCH_MSG", resourceCulture);
            }
        }
        
        internal static string TOUCHSCREEN_CALIBRATION_CONFIRMATION {
            get {
                return ResourceManager.GetString("TOUCHSCREEN_CALIBRATION_CONFIRMATION", resourceCulture);
            }
        }
        
        internal static string TOUCHSCREEN_CALIBRATION_TITLE {
            get {
                return ResourceManager.GetString("TOUCHSCREEN_CALIBRATION_TITLE", resourceCulture);
            }
        }
        
        internal static string TRADITIONAL_CHINESE {
            get {
                return ResourceManager.GetString("TRADITIONAL_CHINESE", resourceCulture);
            }
        }
        
        internal static string TRANSPORT_ON_HOURS {
            get {
                return ResourceManager.GetString("TRANSPORT_ON_HOURS", resourceCulture);
            }
        }
        
        internal static string TURKISH {
            get {
                return ResourceManager.GetString("TURKISH", resourceCulture);
            }
        }
        
        internal static string UDDS_CAL_MSG {
            get {
                return ResourceManager.GetString("UDDS_CAL_MSG", resourceCulture);
            }
        }
        
        internal static string UDDS_CALIBRATION_TITLE {
            get {
                return ResourceManager.GetString("UDDS_CALIBRATION_TITLE", resourceCulture);
            }
        }
        
        internal static string UPSCALE {
            get {
                return ResourceManager.GetString("UPSCALE", resourceCulture);
            }
        }
        
        internal static string USER_COUNTER {
            get {
                return ResourceManager.GetString("USER_COUNTER", resourceCulture);
            }
        }
        
        internal static string VERY_HIGH {
            get {
                return ResourceManager.GetString("VERY_HIGH", resourceCulture);
            }
        }
        
        internal static string VOLUME {
            get {
                return ResourceManager.GetString("VOLUME", resourceCulture);
            }
        }
        
        internal static string VRS_RESCAN {
            get {
                return ResourceManager.GetString("VRS_RESCAN", resourceCulture);
            }
        }
        
        internal static string WARNING {
            get {
                return ResourceManager.GetString("WARNING", resourceCulture);
            }
        }
        
        internal static string YES {
            get {
                return ResourceManager.GetString("YES", resourceCulture);
            }
        }
    }
}
