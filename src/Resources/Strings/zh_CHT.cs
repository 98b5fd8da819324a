/*
 * Supplies Traditional Chinese display text through one read-only static property per resource
 * key. Each property getter passes its own key and the shared resourceCulture to GetString on a
 * single ResourceManager. That manager is created on first use from the resources embedded in this
 * class's assembly under the base name EvteTo.Resources.Strings.zh-CHT. The two static fields are
 * the only state: resourceMan caches the manager for every later lookup, and resourceCulture, set
 * through Culture, decides which culture all properties read from. No call order is required,
 * because the first property read builds the manager itself.
 */
namespace EvteTo.Resources.Strings {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class zh_CHT {
        
        /// <summary>
        /// Cached manager shared by every property. It stays null until ResourceManager is first
        /// read and is only ever assigned inside that getter, so after the first lookup all reads
        /// in the process go through the same instance and its per-culture resource-set cache.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture handed to every GetString call. It starts as null, which makes ResourceManager
        /// use the calling thread's CurrentUICulture. Once Culture assigns a value, every later
        /// lookup from any thread uses that value, because the field is static rather than per
        /// thread.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// All members are static, so callers never need an instance; the attribute only turns off
        /// code-analysis rule CA1811 for this constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal zh_CHT() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            // The manager is built only when a string is first requested, so merely loading this
            // class does not touch the embedded resources.
            get {
                // The new instance is built in a local and only then stored in resourceMan in a
                // single assignment, so the field goes straight from null to a fully constructed
                // manager.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name keeps the hyphenated culture tag, while the class name uses an
                    // underscore because a hyphen cannot appear in a C# identifier.
                    // ResourceManager reads neutral resources from the manifest resource named by
                    // this base name plus .resources in the given assembly and looks for
                    // culture-specific resources in satellite assemblies. If no neutral resources
                    // can be found at all, the first GetString call throws
                    // MissingManifestResourceException instead of returning text.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("EvteTo.Resources.Strings.zh-CHT", typeof(zh_CHT).Assembly);
                    resourceMan = temp;
                }
                // Every read after the first skips the creation branch and returns the same cached
                // manager.
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            // Returns null until something assigns a value; null means each lookup follows the
            // calling thread's CurrentUICulture.
            get {
                return resourceCulture;
            }
            // Assigning affects only lookups made afterward, so text that callers already read and
            // placed on a screen keeps the culture it was read under. Assigning null restores the
            // per-thread CurrentUICulture behaviour for all properties at once.
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Pattern shared by every property below: each read calls GetString with the property's
        /// own key, so this class keeps no copy of the text and the ResourceManager's own
        /// resource-set cache spares repeated reads from reloading the assembly. If the chosen
        /// culture, its parent cultures and the neutral resources all lack the key, the property
        /// returns null rather than throwing.
        /// </summary>
        internal static string ACCEPT {
            get {
                // Keys are matched case-sensitively because IgnoreCase is left at its default of
                // false; a literal of Accept would therefore not find the ACCEPT entry. If the
                // entry under this key held a non-string object, GetString would throw
                // InvalidOperationException.
                return ResourceManager.GetString("ACCEPT", resourceCulture);
            }
        }
        
        /// <summary>
        /// ADF_100 through ADF_750 are four separate keys; the digits are only part of the key
        /// text, and nothing here parses or compares them, so another such key needs both a new
        /// resource entry and a new property with a matching literal.
        /// </summary>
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
        
        /// <summary>
        /// The property name and the string literal are kept identical but the compiler does not
        /// link them: renaming the property leaves the lookup unchanged, while editing only the
        /// literal makes the getter return null unless the resource entry is renamed as well.
        /// </summary>
        internal static string ADJUST_BATCH_COUNT {
            get {
                return ResourceManager.GetString("ADJUST_BATCH_COUNT", resourceCulture);
            }
        }
        
        internal static string ADJUST_IMAGE_ADDRESS {
            get {
                return ResourceManager.GetString("ADJUST_IMAGE_ADDRESS", resourceCulture);
            }
        }
        
        internal static string ADJUST_PRINT_COUNT {
            get {
                return ResourceManager.GetString("ADJUST_PRINT_COUNT", resourceCulture);
            }
        }
        
        /// <summary>
        /// ALTERATION_WARNING and ALTERATION_WARNING_TITLE are independent lookups. A caller
        /// wanting both message and title makes two GetString calls, each reading resourceCulture
        /// at its own moment, so if Culture changes between them the two texts can come from
        /// different cultures.
        /// </summary>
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
        
        /// <summary>
        /// ALTERATIONS, NEW_ALTERATION, DELETE_ALTERATIONS and HIDE_ALTERATION_VALUE share a word
        /// but not an entry; each resolves on its own, and none falls back to another when missing.
        /// </summary>
        internal static string ALTERATIONS {
            get {
                return ResourceManager.GetString("ALTERATIONS", resourceCulture);
            }
        }
        
        /// <summary>
        /// APPLICATION_OVERRIDES and OVERRIDES are separate keys, so a missing
        /// APPLICATION_OVERRIDES entry returns null even when OVERRIDES exists.
        /// </summary>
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
        
        /// <summary>
        /// All language-name keys, from ARABIC to TURKISH, resolve through this one manager, so the
        /// text returned for each depends only on the entries in these resources and on
        /// resourceCulture, not on the language being named.
        /// </summary>
        internal static string ARABIC {
            get {
                return ResourceManager.GetString("ARABIC", resourceCulture);
            }
        }
        
        /// <summary>
        /// Properties appear in key order, which puts AUTO_START before AUTOMATIC_ELEVATOR; that
        /// order has no effect on lookup, which goes by key alone, so a new property can be placed
        /// anywhere in the class.
        /// </summary>
        internal static string AUTO_START {
            get {
                return ResourceManager.GetString("AUTO_START", resourceCulture);
            }
        }
        
        internal static string AUTOMATIC_ELEVATOR {
            get {
                return ResourceManager.GetString("AUTOMATIC_ELEVATOR", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every getter here, BLOCK takes no arguments and formats nothing; if the stored text
        /// contains placeholders, filling them is left to the caller.
        /// </summary>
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
        
        /// <summary>
        /// Sound-name keys such as BUTTON_CLICK, CHIMES, DING and the CHORD_ and POP_ families are
        /// plain text lookups; this class plays nothing and holds no link between a key and any
        /// audio, it only returns the label stored under the key.
        /// </summary>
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
        
        /// <summary>
        /// Read at the moment it is needed, so a completion message shown after a Culture change
        /// carries the new culture even if earlier screens used another.
        /// </summary>
        internal static string CAL_SUCCEEDED {
            get {
                return ResourceManager.GetString("CAL_SUCCEEDED", resourceCulture);
            }
        }
        
        /// <summary>
        /// Dialog button labels such as CANCEL, OK, YES and NO come from the same resource set, yet
        /// each is fetched separately, so one missing entry yields null for that button only while
        /// the others still resolve.
        /// </summary>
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
        
        /// <summary>
        /// The seven CHORD_ keys differ only in suffix; each getter is independent, and GetString
        /// never trims or shortens a key, so CHORD_SYNTH_LOW does not fall back to CHORD_SYNTH or
        /// CHORD_LOW.
        /// </summary>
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
        
        /// <summary>
        /// CLEAR_PATH is matched as one whole key; the underscore has no special meaning to
        /// ResourceManager.
        /// </summary>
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
        
        /// <summary>
        /// CLOSE and CLOSED are distinct keys even though one is a prefix of the other, because
        /// lookup needs an exact match of the whole string.
        /// </summary>
        internal static string CLOSE {
            get {
                return ResourceManager.GetString("CLOSE", resourceCulture);
            }
        }
        
        internal static string CLOSED {
            get {
                return ResourceManager.GetString("CLOSED", resourceCulture);
            }
        }
        
        internal static string CODE {
            get {
                return ResourceManager.GetString("CODE", resourceCulture);
            }
        }
        
        /// <summary>
        /// CONTROL_PANEL is served from the same cached manager as every other key, so reading it
        /// first is enough to build that manager for the rest.
        /// </summary>
        internal static string CONTROL_PANEL {
            get {
                return ResourceManager.GetString("CONTROL_PANEL", resourceCulture);
            }
        }
        
        /// <summary>
        /// COUNT_ONLY, COUNT_ONLY_MODE, COUNT_ONLY_MSG, COUNT_ONLY_MULTIFEED and COUNT_ONLY_TEST
        /// are five distinct entries; a shared prefix gives no fallback, so a missing
        /// COUNT_ONLY_MSG entry returns null rather than the COUNT_ONLY text.
        /// </summary>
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
        
        /// <summary>
        /// Worked example of culture fallback: with Culture left null and a thread whose
        /// CurrentUICulture has no satellite entry for DATE, GetString tries that culture, then its
        /// parent cultures, and finally the neutral resources embedded in this assembly, returning
        /// the first match it finds.
        /// </summary>
        internal static string DATE {
            get {
                return ResourceManager.GetString("DATE", resourceCulture);
            }
        }
        
        /// <summary>
        /// DELETE and DELETE_ALTERATIONS are looked up separately, so a screen showing both reads
        /// the resources twice through the cached manager.
        /// </summary>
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
        
        /// <summary>
        /// DIAGNOSTICS, like every label here, is fetched on each read, so callers that store the
        /// returned string keep that text until they read the property again.
        /// </summary>
        internal static string DIAGNOSTICS {
            get {
                return ResourceManager.GetString("DIAGNOSTICS", resourceCulture);
            }
        }
        
        /// <summary>
        /// DING, DING_FLAT and DING_THREE are three entries, not one with options; no suffix is
        /// added or removed before lookup.
        /// </summary>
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
        
        /// <summary>
        /// DISABLE_LENGTH_CHECK and DISABLE_LENGTH_CHECK_BATCH resolve independently, so the batch
        /// form never inherits text from the plain form.
        /// </summary>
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
        
        /// <summary>
        /// DOCUMENT and DOCUMENTS are separate keys; nothing here chooses between them by count, so
        /// that choice rests with the caller.
        /// </summary>
        internal static string DOCUMENT {
            get {
                return ResourceManager.GetString("DOCUMENT", resourceCulture);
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
        
        /// <summary>
        /// The six DOCUMENT_HANDLING_ suffixed keys supply one label each; this class neither
        /// orders nor groups them, so any list built from them takes its order from the code that
        /// reads them.
        /// </summary>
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
        
        /// <summary>
        /// DOCUMENT_HISTORY is looked up under the culture current at the call, the same as every
        /// other property.
        /// </summary>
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
        
        /// <summary>
        /// DOWNLOAD_COMPLETE, DOWNLOAD_FAILED, DOWNLOAD_SUCCESS and DOWNLOADING_WAIT are four
        /// entries; choosing which one to show belongs to the caller, since nothing here observes a
        /// download.
        /// </summary>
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
        
        /// <summary>
        /// DUAL_STACKING is resolved through the shared manager and returns null only when no
        /// culture in the fallback chain holds the key.
        /// </summary>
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
        
        /// <summary>
        /// END_BATCH takes no state from other properties; the getters share only the manager and
        /// resourceCulture.
        /// </summary>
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
        
        /// <summary>
        /// ERROR, INFORMATION and WARNING are separate keys, so a message box title built from one
        /// of them does not change when another entry is edited.
        /// </summary>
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
        
        /// <summary>
        /// EVENT_DESCRIPTION does not fall back to EVENT when missing, because GetString matches
        /// whole keys only.
        /// </summary>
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
        
        /// <summary>
        /// EXIT_TRAY_TOGGLE_PATCH and EXIT_TRAY_TOGGLE_PATCH_X are matched whole, so the _X form is
        /// a wholly separate entry rather than a variant of the other.
        /// </summary>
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
        
        /// <summary>
        /// Only the label is returned; this getter takes no arguments, so any firmware value shown
        /// beside it must come from the caller.
        /// </summary>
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
        
        /// <summary>
        /// FLASHMEM_SHORTAGE is kept as named; lookup uses the literal exactly as written.
        /// </summary>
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
        
        /// <summary>
        /// FRONT_LAMPS_ON_HOURS, REAR_LAMPS_ON_HOURS, POWER_ON_HOURS and TRANSPORT_ON_HOURS only
        /// label values; no hours are read or computed in this class.
        /// </summary>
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
        
        internal static string GREEK {
            get {
                return ResourceManager.GetString("GREEK", resourceCulture);
            }
        }
        
        internal static string HIDE_ALTERATION_VALUE {
            get {
                return ResourceManager.GetString("HIDE_ALTERATION_VALUE", resourceCulture);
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
        
        internal static string HUNGARIAN {
            get {
                return ResourceManager.GetString("HUNGARIAN", resourceCulture);
            }
        }
        
        /// <summary>
        /// IA_LEVEL_1 to IA_LEVEL_3 are kept as named; the trailing digit only tells the three keys
        /// apart and is never used as a number.
        /// </summary>
        internal static string IA_LEVEL_1 {
            get {
                return ResourceManager.GetString("IA_LEVEL_1", resourceCulture);
            }
        }
        
        internal static string IA_LEVEL_2 {
            get {
                return ResourceManager.GetString("IA_LEVEL_2", resourceCulture);
            }
        }
        
        internal static string IA_LEVEL_3 {
            get {
                return ResourceManager.GetString("IA_LEVEL_3", resourceCulture);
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
        
        /// <summary>
        /// The three INDEXING_FORMAT_ keys each return one label; picking the label that matches a
        /// chosen format is done by the caller.
        /// </summary>
        internal static string INDEXING_FORMAT_BATES_STAMP {
            get {
                return ResourceManager.GetString("INDEXING_FORMAT_BATES_STAMP", resourceCulture);
            }
        }
        
        internal static string INDEXING_FORMAT_MULTIPLE_PAGES {
            get {
                return ResourceManager.GetString("INDEXING_FORMAT_MULTIPLE_PAGES", resourceCulture);
            }
        }
        
        internal static string INDEXING_FORMAT_SINGLE_PAGE {
            get {
                return ResourceManager.GetString("INDEXING_FORMAT_SINGLE_PAGE", resourceCulture);
            }
        }
        
        /// <summary>
        /// INFO_GMT_CLOCK and INFO_LOCAL_CLOCK supply label text only; no clock or time zone is
        /// read here.
        /// </summary>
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
        
        /// <summary>
        /// Like every getter, this one can throw while the manager is first built if no neutral
        /// resources exist, so an initialization-failure message read during startup may raise
        /// MissingManifestResourceException instead of returning text.
        /// </summary>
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
        
        /// <summary>
        /// INITIALIZED and INIT_MESSAGE_1 are unrelated lookups despite the shared stem.
        /// </summary>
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
        
        /// <summary>
        /// JAM resolves with the same fallback chain as every key and returns null when no culture
        /// in that chain holds it.
        /// </summary>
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
        
        /// <summary>
        /// LANGUAGE labels a choice; reading it does not change resourceCulture, which only the
        /// Culture setter assigns.
        /// </summary>
        internal static string LANGUAGE {
            get {
                return ResourceManager.GetString("LANGUAGE", resourceCulture);
            }
        }
        
        /// <summary>
        /// LAST_IMAGE_ADDRESS, LAST_INDEXING_FORMAT and LAST_INDEXING_VALUE return labels only; the
        /// values they describe are not stored in this class.
        /// </summary>
        internal static string LAST_IMAGE_ADDRESS {
            get {
                return ResourceManager.GetString("LAST_IMAGE_ADDRESS", resourceCulture);
            }
        }
        
        internal static string LAST_INDEXING_FORMAT {
            get {
                return ResourceManager.GetString("LAST_INDEXING_FORMAT", resourceCulture);
            }
        }
        
        internal static string LAST_INDEXING_VALUE {
            get {
                return ResourceManager.GetString("LAST_INDEXING_VALUE", resourceCulture);
            }
        }
        
        internal static string LEFT {
            get {
                return ResourceManager.GetString("LEFT", resourceCulture);
            }
        }
        
        /// <summary>
        /// LOW, MEDIUM, HIGH and VERY_HIGH are independent entries; no ranking among them exists in
        /// this code.
        /// </summary>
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
        
        internal static string MAINTENANCE_INTERVALS {
            get {
                return ResourceManager.GetString("MAINTENANCE_INTERVALS", resourceCulture);
            }
        }
        
        /// <summary>
        /// MECH_CAL_MSG, MECH_CALIBRATION and MECHANICAL share a stem but each needs its own entry.
        /// </summary>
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
        
        /// <summary>
        /// The METER_ family returns labels for meter screens; the counts themselves are not held
        /// or reset here, and reading METER_RESET does nothing beyond the lookup.
        /// </summary>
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
        
        internal static string METER_HOURS {
            get {
                return ResourceManager.GetString("METER_HOURS", resourceCulture);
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
        
        /// <summary>
        /// METER_RESET_CONFIRMATION and its _MULTIPLE form are two entries; deciding between the
        /// single and multiple wording is left to the caller, since nothing here counts meters.
        /// </summary>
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
        
        /// <summary>
        /// The three METER_SPERATOR_ keys are matched letter for letter, so each getter finds its
        /// entry only while the literal and the resource entry name stay spelled the same.
        /// </summary>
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
        
        /// <summary>
        /// The MINUS_ keys and PLUS_ONE are looked up by name only; no arithmetic or ordering by
        /// value happens here, so any numeric meaning comes from the caller that picks the key.
        /// </summary>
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
        
        /// <summary>
        /// MISFEED_DETECTION and STAPLE_DETECTION are plain labels and share no lookup logic beyond
        /// the common manager.
        /// </summary>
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
        
        /// <summary>
        /// Matched letter for letter against the resource entry name, exactly as the key literal
        /// stands.
        /// </summary>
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
        
        /// <summary>
        /// NONE and TONE_NONE are separate entries, so the text for no tone may differ from the
        /// general one.
        /// </summary>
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
        
        /// <summary>
        /// OFF and ON are read independently, so a toggle showing both states makes two lookups.
        /// </summary>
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
        
        /// <summary>
        /// The six OMIT_ keys each have their own entry; none is derived from OMIT_TYPE.
        /// </summary>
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
        
        internal static string OMIT_SINGLE {
            get {
                return ResourceManager.GetString("OMIT_SINGLE", resourceCulture);
            }
        }
        
        internal static string OMIT_TOGGLE {
            get {
                return ResourceManager.GetString("OMIT_TOGGLE", resourceCulture);
            }
        }
        
        internal static string OMIT_TYPE {
            get {
                return ResourceManager.GetString("OMIT_TYPE", resourceCulture);
            }
        }
        
        internal static string ON {
            get {
                return ResourceManager.GetString("ON", resourceCulture);
            }
        }
        
        internal static string OPEN {
            get {
                return ResourceManager.GetString("OPEN", resourceCulture);
            }
        }
        
        /// <summary>
        /// OPERATOR_LOG returns a title only; no log is read or written here.
        /// </summary>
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
        
        /// <summary>
        /// PATCH_DETECTED, PATCH_READER_CALIBRATION and the three PATCH_TEST keys are distinct;
        /// PATCH_TEST_MSG does not fall back to PATCH_TEST.
        /// </summary>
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
        
        /// <summary>
        /// PLEASE_WAIT_FOR_IMAGES is fetched at call time, so a waiting screen shows the culture in
        /// force when it reads the property.
        /// </summary>
        internal static string PLEASE_WAIT_FOR_IMAGES {
            get {
                return ResourceManager.GetString("PLEASE_WAIT_FOR_IMAGES", resourceCulture);
            }
        }
        
        internal static string PLUS_ONE {
            get {
                return ResourceManager.GetString("PLUS_ONE", resourceCulture);
            }
        }
        
        internal static string POLISH {
            get {
                return ResourceManager.GetString("POLISH", resourceCulture);
            }
        }
        
        /// <summary>
        /// POP_HIGH, POP_LOW and POP_UP are independent sound-name keys.
        /// </summary>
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
        
        /// <summary>
        /// POST_SCAN_ROTATION only labels a setting; rotation values come from the ROTATE_ keys
        /// further down.
        /// </summary>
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
        
        /// <summary>
        /// PRINT_OFFSET, PRINT_TEST and PRINT_TEST_MSG are separate entries resolved the same way
        /// as all others.
        /// </summary>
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
        
        /// <summary>
        /// PRINTER_UNITS_ENGLISH and PRINTER_UNITS_METRIC each have an _ABBREV companion key; the
        /// full and short forms are separate entries, so editing one in the resources leaves the
        /// other unchanged.
        /// </summary>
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
        
        /// <summary>
        /// READY, PAUSED, SCANNING and IDLE_STATE are looked up separately, so a status display
        /// switching between them reads the resources on each change.
        /// </summary>
        internal static string READY {
            get {
                return ResourceManager.GetString("READY", resourceCulture);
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
        
        /// <summary>
        /// RESET_ALL_SETTINGS, RESET_SETTINGS_CONFIRMATION and its _TITLE form are three entries; a
        /// confirmation dialog that needs text and title reads two of them.
        /// </summary>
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
        
        /// <summary>
        /// RESET_USER_COUNTER, SHOW_USER_COUNTER and USER_COUNTER only label counter actions; no
        /// counter value is kept here.
        /// </summary>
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
        
        internal static string ROMANIAN {
            get {
                return ResourceManager.GetString("ROMANIAN", resourceCulture);
            }
        }
        
        /// <summary>
        /// ROTATE_90, ROTATE_180, ROTATE_270 and the four ROTATE_AUTOMATIC keys are seven separate
        /// entries; the digits are part of the key and no angle is computed.
        /// </summary>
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
        
        /// <summary>
        /// SCANNER_SERIAL_NUMBER supplies the label only; the serial number itself must come from
        /// the caller.
        /// </summary>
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
        
        /// <summary>
        /// The SELF_TEST keys cover waiting, completion, success and failure as separate entries;
        /// which one applies is decided outside this class.
        /// </summary>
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
        
        /// <summary>
        /// SHEET and DOCUMENT are unrelated keys even where a caller shows them together.
        /// </summary>
        internal static string SHEET {
            get {
                return ResourceManager.GetString("SHEET", resourceCulture);
            }
        }
        
        internal static string SHOW_USER_COUNTER {
            get {
                return ResourceManager.GetString("SHOW_USER_COUNTER", resourceCulture);
            }
        }
        
        /// <summary>
        /// SIMPLIFIED_CHINESE and TRADITIONAL_CHINESE name languages; reading them does not switch
        /// the culture used for lookups, which only Culture or the thread's CurrentUICulture
        /// decide.
        /// </summary>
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
        
        /// <summary>
        /// SPEED and FEED_SPEED_ADJUSTMENT are separate entries, so one missing does not affect the
        /// other.
        /// </summary>
        internal static string SPEED {
            get {
                return ResourceManager.GetString("SPEED", resourceCulture);
            }
        }
        
        internal static string STAPLE_DETECTION {
            get {
                return ResourceManager.GetString("STAPLE_DETECTION", resourceCulture);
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
        
        /// <summary>
        /// TOGGLE_COUNT and TOGGLE_COUNTER differ by a suffix yet need two entries, since lookup
        /// requires an exact key.
        /// </summary>
        internal static string TOGGLE_COUNT {
            get {
                return ResourceManager.GetString("TOGGLE_COUNT", resourceCulture);
            }
        }
        
        internal static string TOGGLE_COUNTER {
            get {
                return ResourceManager.GetString("TOGGLE_COUNTER", resourceCulture);
            }
        }
        
        /// <summary>
        /// TONE, TONE_NONE and TONES are three distinct keys resolved independently.
        /// </summary>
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
        
        /// <summary>
        /// TOTAL and TOTAL_SCANNED_DOCUMENTS are separate lookups; neither is built from the other.
        /// </summary>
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
        
        /// <summary>
        /// TOUCH_MSG and the two TOUCHSCREEN_CALIBRATION_ keys are fetched on demand through the
        /// same cached manager.
        /// </summary>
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
        
        /// <summary>
        /// UDDS_CAL_MSG and UDDS_CALIBRATION_TITLE are kept as named and matched exactly as
        /// written.
        /// </summary>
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
        
        /// <summary>
        /// UPSCALE resolves like every other key and returns null only when no culture in the
        /// fallback chain holds it.
        /// </summary>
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
        
        /// <summary>
        /// VOLUME is a label only; no volume level is read or set here.
        /// </summary>
        internal static string VOLUME {
            get {
                return ResourceManager.GetString("VOLUME", resourceCulture);
            }
        }
        
        /// <summary>
        /// VRS_RESCAN is kept as named and looked up by that exact literal.
        /// </summary>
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
        
        /// <summary>
        /// Y_MAG_ADJUST is placed before YES in this class, but the order of properties plays no
        /// part in lookup.
        /// </summary>
        internal static string Y_MAG_ADJUST {
            get {
                return ResourceManager.GetString("Y_MAG_ADJUST", resourceCulture);
            }
        }
        
        /// <summary>
        /// YES, like every property, returns null rather than throwing when the key is missing from
        /// every culture in the chain.
        /// </summary>
        internal static string YES {
            get {
                return ResourceManager.GetString("YES", resourceCulture);
            }
        }
    }
}
