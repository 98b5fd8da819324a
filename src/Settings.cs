/*
 * Holds the scanner control panel's operating settings in static fields and moves them between
 * memory and an XML file on the hard disk. At start-up ReadSettings parses a pending
 * NewSettings.xml in preference to Settings.xml and feeds each element's first attribute to
 * UpdateSettings. It then picks the display language and font, fills in default tones if none were
 * set, saves again and applies the alteration parameter file. WriteSettings writes the same
 * element names back, so the writer and UpdateSettings must use matching names. Tones are kept as
 * one ToneType byte per ToneEvent and played from embedded wave resources; the language is a
 * culture name that drives resource strings, right-to-left mode and font choice.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Text;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml;
using System.Drawing.Text;

namespace EvteTo
{
	/// <summary>
	/// Use this class to manage settings for the Serenity Scanner. 
	/// Use ReadSettings/WriteSettings to move application 
	/// settings back and forth between disk and memory
	/// </summary>
	public class Settings
    {
        #region Member

        // Settings
        public const int iSETTING_FILE_SIZE_IN_BYTES = 16;
        public const int iLANG_DESCRIPTOR_SIZE_IN_BYTES = 10;
        public const int iBUFFER_SIZE_IN_BYTES = 46;

        public const string iSETTINGS_FILENAME = @"\.\Hard Disk\Settings.txt";
        public const string iSETTINGS_ENGLISH = "en-US";
        public const string iSETTINGS_FRENCH = "fr-FR";
        public const string iSETTINGS_ITALIAN = "it-IT";
        public const string iSETTINGS_GERMAN = "de-DE";
        public const string iSETTINGS_PORTUGUESE = "pt-BR";
        public const string iSETTINGS_JAPANESE = "ja-JP";
        public const string iSETTINGS_DUTCH = "nl-NL";
        public const string iSETTINGS_SPANISH = "es-ES";
        public const string iSETTINGS_SIMP_CHINESE = "zh-CHS";
        public const string iSETTINGS_TRAD_CHINESE = "zh-CHT";
        public const string iSETTINGS_RUSSIAN = "ru-RU";
        public const string iSETTINGS_KOREAN = "ko-KR";
        public const string iSETTINGS_CZECH = "cs-CZ";
        public const string iSETTINGS_TURKISH = "tr-TR";
        public const string iSETTINGS_ARABIC = "ar-AR";
        public const string iSETTINGS_GREEK = "el-GR";
        public const string iSETTINGS_POLISH = "pl-PL";
        public const string iSETTINGS_HUNGARIAN = "hu-HU";
        public const string iSETTINGS_ROMANIAN = "ro-RO";

        public const string iFONT_ARIMO = "Arimo";
        public const string iFONT_TAHOMA = "Tahoma";
        public const string iFONT_SIMSUN = "SimSun";
        public const string iFONT_PMINGLIU = "PMingLiu";
        public const string iFONT_NSIMSUN = "NSimsun";
        public const string iFONT_MINGLIU = "MingLiu";
        public const string iFONT_MSUIGOTHIC = "MS UI Gothic";
        public const string iFONT_MSPGOTHIC = "MS PGothic";
        public const string iFONT_MSGOTHIC = "MS Gothic";
        public const string iFONT_GULIMCHE = "GulimChe";
        public const string iFONT_GULIM = "Gulim";

        public const string iFONT_JAPANESE = "MS UI Gothic";
        public const string iFONT_CHINESE_TRAD = "MingLiu";
        public const string iFONT_CHINESE_SIMP = "SimSun";
        public const string iFONT_KOREAN = "Gulim";
        public const string iFONT_GREEK = "Arimo";

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern int AddFontResource(string lpszFilename);

        /// <summary>
        /// Manifest resource name of the embedded font that LoadArimoFont copies out to the file
        /// path below.
        /// </summary>
        public const string iARIMO_FONT_RES_PATH = "EvteTo.Resources.Fonts.Arimo-Bold.ttf";
        public const string iARIMO_FONT_FILE_PATH = "\\Windows\\Arimo-Bold.ttf"; //User's cannot write to \\

        /// <summary>
        /// One byte per ToneEvent, indexed by the event's integer value, holding the ToneType
        /// chosen for that event. The array starts all zero, which is ToneType.Block for every
        /// event until the settings file or the defaults fill it.
        /// </summary>
        static private byte[] ms_tones = new byte[(int)Settings.ToneEvent.NumToneEvents];
        /// <summary>
        /// Current display language as a culture name such as fr-FR. SetLanguage, the Language
        /// setter and RestoreFactoryDefaults write it, and GetLanguageEnum, GetLanguageString and
        /// SetCurrentFont all derive their answers from it.
        /// </summary>
        static private string ms_sLanguage = Settings.iSETTINGS_ENGLISH;
        /// <summary>
        /// Wave resource file names indexed by ToneType. It stays null until InitSoundFilenames
        /// runs, which ReadSettings does first, so PlayTone must not be called before that.
        /// </summary>
        static private string[] ms_sFilenames = null;
        /// <summary>
        /// Font face name for the current language, chosen by SetCurrentFont and returned by
        /// GetCurrentFont; it is Tahoma until a language is applied.
        /// </summary>
        static private string ms_sFontStr = Settings.iFONT_TAHOMA;

        /// <summary>
        /// Localized display names for events and tones, indexed like ms_tones and ToneType.
        /// InitStrings allocates and fills them, and the Get...String methods read them with no
        /// null check, so InitStrings must run first.
        /// </summary>
        static private string[] m_strEvents = null;
        static private string[] m_strTones = null;

        [DllImport("coredll.dll", SetLastError = true)]
        internal extern static int waveOutSetVolume(IntPtr device, int volume);

        [DllImport("coredll.dll", SetLastError = true)]
        internal extern static int waveOutGetVolume(IntPtr device, ref int volume);

				internal enum Flags
				{
					SND_SYNC      = 0x00000000,  // play synchronously (default)
					SND_ASYNC     = 0x00000001,  // play asynchronously
					SND_NODEFAULT = 0x00000002,  // silence (!default) if sound not found
					SND_MEMORY    = 0x00000004,  // pszSound points to a memory file
					SND_LOOP      = 0x00000008,  // loop the sound until next sndPlaySound
					SND_NOSTOP    = 0x00000010,  // don't stop any currently playing sound

					SND_NOWAIT    = 0x00002000,  // don't wait if the driver is busy
					SND_ALIAS     = 0x00010000,  // name is a registry alias
					SND_ALIAS_ID  = 0x00110000,  // alias is a predefined id
					SND_FILENAME  = 0x00020000,  // name is file name
					SND_RESOURCE	= 0x00040004  // name is resource name or atom
				}

				public enum Catagory
        {
            Volume,
            Tones,
            Warnings,
            Language,
            Defaults
        }

				/// <summary>
				/// Tone assignments list.
				/// These tone types have a corresponding name stored in
				/// the settings file
				/// </summary>
				public enum ToneEvent
				{
					/// <summary>
					/// Each value indexes ms_tones and the event name array, and the member names
					/// are also written as XML attribute names. Renaming a member therefore means a
					/// saved tone for it is no longer found on load. NumToneEvents is a count used
					/// for sizing, not an event.
					/// </summary>
					Initilized = 0,
					Warning,
					Error,
					Jam,
					MultiFeed,
					PatchDetected,
					ButtonPress,
					NumToneEvents
				}

				/// <summary>
				/// Saved as PatchTonesVerified. While it is false, ReadSettings checks the loaded
				/// tones once, replaces an all-Block table with defaults, then sets this flag and
				/// saves so the check does not repeat on later starts.
				/// </summary>
				static private bool m_blPatchTonesVerified = false;

				public enum ToneType
				{
					/// <summary>
					/// Values are saved as one byte per event and index ms_sFilenames and
					/// m_strTones, so the order must stay fixed. Block is 0, and a table where
					/// every event holds it is treated as unset by ReadSettings; NoTone has no wave
					/// file and is never played.
					/// </summary>
					Block = 0,
					ButtonClick,
					ButtonPress,
					Chimes,
					ChordLow,
					ChordDown,
					ChordFlat,
					ChordSynth,
					ChordSharp,
					ChordSynthLow,
					ChordUp,
					Clicks,
					Ding,
					DingFlat,
					DingThree,
					Error,
					Exclamation,
					Notify,
					PopHigh,
					PopLow,
					PopUp,
					NoTone,
					NumToneTypes
				}

				// OCP menu Energy star option
				public enum EnergyStarMessage
				{
					None			= 0,			// no message is displayed (Original message-e* printer present)
					RemovePrinter	= 1				// peel off startype labal from printer and no e* message(no message if printer not present)
				}

				/// <summary>
				/// Each level repeats one 16-bit value in both halves of the 32-bit word, which
				/// waveOutSetVolume reads as the left channel (low word) and right channel (high
				/// word). The levels rise in equal steps of 0x3333 from 0 to 0xFFFF. The top three
				/// exceed int.MaxValue, so they need unchecked casts and are negative as ints.
				/// </summary>
				public enum Volumes
				{
					OFF =			0 ,
					LOW =			0x33333333 ,
					NORMAL =		0x66666666 ,
					MEDIUM =		unchecked((int)0x99999999) ,
					HIGH =			unchecked((int)0xcccccccc) ,
					VERY_HIGH =		unchecked((int)0xffffffff)
				} ;

				public enum ProgressBarType
				{
					SelfTest = 1,
					Download,
					LampWarmup,
					LampWarmupNoCancel,
					DownloadComponent
				}

				public enum PrinterUnitsType
				{
					English = 1,
					Metric
				}

				public enum ImageProcessingPath
				{
					Velneto = 1,
					Kofax_VRS
				}

				public enum CounterType
				{
					DocumentCounter = 1,
					UserCounter, 
					BatchCounter
				}

				/// <summary>
				/// Numeric values are stored in Settings.xml and compared against NumLanguages, so
				/// members must keep their order. The uint base lets UnKnown hold 0xffffffff, which
				/// the range check in ReadSettings treats as no language.
				/// </summary>
				public enum LanguageType : uint
				{
					English = 0,
					French,
					German,
					Italian,
					Dutch,
					Portuguese,
					Spanish,
					Japanese,
					ChineseTrad,
					ChineseSimp,
					Korean,
					Russian,
					Turkish,
					Czech,
					Arabic,
					Greek,
					Hungarian,
					Polish,
					Romanian,
					NumLanguages,
					UnKnown = 0xffffffff
				}
				
				public enum OMITStyle
				{
					/// <summary>
					/// Saved in Settings.xml as its int value under the OMITStyle element.
					/// </summary>
					Single = 0,
					Toggle = 1
				}

				public Settings () {}

			#endregion

			#region Interface

				static double m_WindowsCEBspVersion = 0.5;
				static public double WindowsCEBspVersion
				{
					get { return m_WindowsCEBspVersion; }
					set { m_WindowsCEBspVersion = value; }
				}
				// language
				static public string Language
				{
					get { return ms_sLanguage;}
					set 
					{ 
						// Unlike SetLanguage, this setter accepts any culture string and leaves
						// RightToLeftTextMode alone. A name not in the constant list is reported
						// as English by GetLanguageEnum and gets Tahoma from SetCurrentFont.
						ms_sLanguage = value; 
						ResourceString.SetCulture(ms_sLanguage); 
						SetCurrentFont();
					}
				}

				static private bool m_togglePrinterState = false;
				static public bool TogglePrinterState
				{
					get { return m_togglePrinterState;}
					set { m_togglePrinterState = value;}
				}

				static private bool m_toggleMultifeedState = false;
				static public bool ToggleMultifeedState
				{
					get { return m_toggleMultifeedState;}
					set { m_toggleMultifeedState = value;}
				}

				static private bool m_toggleMaxDocumentLengthState = false;
				static public bool ToggleMaxDocumentLengthState
				{
					get { return m_toggleMaxDocumentLengthState;}
					set { m_toggleMaxDocumentLengthState = value;}
				}

				static private bool m_toggleIntelligentProtectionState = false;
				static public bool ToggleIntelligentProtectionState
				{
					get { return m_toggleIntelligentProtectionState;}
					set { m_toggleIntelligentProtectionState = value;}
				}

				// Printer Offsets
				static private bool m_bprinterInstalled = false;
				static private decimal m_printOffsetInches = 0.0M;
				static public decimal PrintOffsetInches
				{
					get { return m_printOffsetInches;}
					set { m_printOffsetInches = value;}
				}

				static private decimal m_printOffsetMM = 0.0M;
				static public decimal PrintOffsetMM
				{
					get { return m_printOffsetMM;}
					set { m_printOffsetMM = value;}
				}

				static private PrinterUnitsType m_printerUnits = PrinterUnitsType.Metric;
				static public PrinterUnitsType PrinterUnits
				{
					get { return m_printerUnits;}
					set { m_printerUnits = value;}
				}

				// Patch Settings
				static private PatchDetectionSource m_patchDetectionSource = PatchDetectionSource.NoPatchDetection;
				static public PatchDetectionSource PatchDetectionSource
				{
					get { return m_patchDetectionSource;}
					set { m_patchDetectionSource = value;}
				}

				static private bool m_TogglePatchState = false;
				static public bool TogglePatchState
				{
					get { return m_TogglePatchState;}
					set { m_TogglePatchState = value;}
				}

				static private int m_ExitTogglePatch = 0;
				static public int ExitTogglePatch
				{
					get { return m_ExitTogglePatch;}
					set { m_ExitTogglePatch = value;}
				}

				static public Volumes Volume
				{
					get 
					{ 
						// Reads the live output level of the default wave device on every call
						// rather than a cached field, so it reflects whatever last called
						// waveOutSetVolume. The return code is ignored, so if the call fails vol
						// stays 0 and the getter reports OFF.
						int vol = 0;
						waveOutGetVolume( IntPtr.Zero , ref vol ) ;
									
						// Only exact matches to the six enum levels are recognised. Any other
						// level, for example 0x80008000 or unequal left and right channels, falls
						// through to OFF.
						switch ( vol )
						{
							case (int)Volumes.OFF :
								return Volumes.OFF ;
							case (int)Volumes.LOW :
								return Volumes.LOW ;
							case (int)Volumes.NORMAL :
								return Volumes.NORMAL ;
							case (int)Volumes.MEDIUM :
								return Volumes.MEDIUM ;
							case (int)Volumes.HIGH :
								return Volumes.HIGH ;
							case (int)Volumes.VERY_HIGH :
								return Volumes.VERY_HIGH ;
						}		// end switch
						return Volumes.OFF ;
					}
					set
					{
						// Writes the enum's integer value straight to the device, so the change is
						// immediate; it is persisted only when WriteSettings next reads it back
						// from the device.
						waveOutSetVolume ( IntPtr.Zero , (int)value ) ;
					}
				}

				static private DualStacking m_DualStacking = DualStacking.Disabled;
				static public DualStacking DualStacking
				{
					get 
					{ 
						return m_DualStacking;
					}
					set
					{
						m_DualStacking = value;
					}
				}

				static private uint m_documentCount = 0;
				static public uint DocumentCount
				{
					get { return m_documentCount; }
					set { m_documentCount = value; }
				}

				// Event code
				static private EventCode m_eventCode = EventCode.UNUSED_ERROR;
				static public EventCode MessageCode
				{
					get { return m_eventCode; }
					set { m_eventCode = value; }
				}

				// Message text
				static private string m_strMessageText = "";
				static public string MessageText
				{
					get { return m_strMessageText; }
					set { m_strMessageText = value; }
				}

				// Severity
				static private Severity m_messageSeverity = Severity.UNDEFINED;
				static public Severity MessageSeverity
				{
					get { return m_messageSeverity; }
					set { m_messageSeverity = value; }
				}

				// Critical Error
				static private bool m_criticalErrorState = false;
				static public bool CriticalErrorState
				{
					get { return m_criticalErrorState; }
					set { m_criticalErrorState = value; }
				}

				static private string m_strCriticalErrorMessage = "";
				static public string CriticalErrorMsgText
				{
					get { return m_strCriticalErrorMessage; }
					set { m_strCriticalErrorMessage = value; }
				}

				// User Counter
				static private uint m_userCount = 0;
				/// <summary>
				/// Read-only from outside. Only the increment, decrement and reset methods,
				/// RestoreFactoryDefaults and UpdateSettings change the backing count.
				/// </summary>
				static public uint UserCount
				{
					get { return m_userCount; }
				}
				
				static public ImageProcessingPath IP_Path
				{
					get { return m_imageProcessingPath; }
					set { m_imageProcessingPath = value; }
				}

				static private bool m_userCounterEnabled = false;
				static public bool UserCounterEnabled
				{
					get { return m_userCounterEnabled; }
					set { m_userCounterEnabled = value; }
				}

				static private CounterType m_CurrentCounter = CounterType.DocumentCounter;
				static public CounterType Counter
				{
					get { return m_CurrentCounter; }
					set { m_CurrentCounter = value; }
				}
			
				// Blaze Model
				static private ImageProcessingPath m_imageProcessingPath = ImageProcessingPath.Velneto;
				static private BlazeModel m_nModel = BlazeModel.i5200;
				static private bool m_bactiveelevatorenabled = true;
        #endregion

        #region Active elevator functions
        //--------------------------------------------------------------------------------
        // Sets up the activeelevatorenabled property 
        //--------------------------------------------------------------------------------
        static public bool ActiveElevatorEnabled
        {
            set { m_bactiveelevatorenabled = value; }
            get { return m_bactiveelevatorenabled; }
        }
        #endregion

        #region Staple detect functions
        //--------------------------------------------------------------------------------
        // Sets up the stapledetectionpresent property 
        //--------------------------------------------------------------------------------
        static private bool m_bstapledetectionpresent = true;    
        static public bool StapleDetectionPresent
        {
            set { m_bstapledetectionpresent = value; }
            get { return m_bstapledetectionpresent; }
        }

        //--------------------------------------------------------------------------------
        // Sets up the stapledetectionenabled property 
        //--------------------------------------------------------------------------------
        static private bool m_bstapledetectionenabled = true;
        static public bool StapleDetectionEnabled
        {
            set { m_bstapledetectionenabled = value; }
            get { return m_bstapledetectionenabled; }
        }
        #endregion

        #region Paper In Tray Related Functions
        static private PaperInTrayStatus m_bPaperInTray = PaperInTrayStatus.NoPaperInTray;
        static public PaperInTrayStatus PaperInTray
        {
            get { return m_bPaperInTray; }
            set { m_bPaperInTray = value; }
        }
        #endregion

        #region Printer functions
        //--------------------------------------------------------------------------------
        // Sets up the global boolean that determines whether the printer is installed
        //--------------------------------------------------------------------------------
        static public bool PrinterInstalled
        {
            set { m_bprinterInstalled = value; }
            get { return m_bprinterInstalled; }
        }
        #endregion

        #region SCB
				static private bool m_bSCBCountOnlyMode = false;
				static public bool SCBCountOnlyMode
				{
					get { return m_bSCBCountOnlyMode; }
					set { m_bSCBCountOnlyMode = value; }
				}

				static private ScannerMode m_SCBOperationMode = ScannerMode.None;
				static public ScannerMode SCBMode
				{
					get { return m_SCBOperationMode; }
					set { m_SCBOperationMode = value; }
				} 

				static public BlazeModel ScannerModel
				{
					get { return m_nModel; }
					set { m_nModel = value; }
				}

				static private bool m_bdiagnosicsession = false;
				static public bool DiagnosicSession
				{
					get
					{
						return m_bdiagnosicsession;
					}
					set
					{
						m_bdiagnosicsession = value; 
					}
				}

				static private PopUpSettings m_settingsPopUp = null;
				static public PopUpSettings GetSettingsPopUp
				{
					get
					{
						// Created lazily on first access and reused afterwards;
						// CreateNewSettingsScreen replaces it with a fresh instance.
						if ( m_settingsPopUp == null )
							m_settingsPopUp = new PopUpSettings() ;
						return m_settingsPopUp;
					}
				}

				static public int SerialNumber
				{
					get
					{
						// Defaults to 0, which is returned when the serial number file does not
						// exist. Other I/O errors, such as a file shorter than four bytes, are not
						// caught here and reach the caller.
						int serialNumber = 0;
						try
						{
							using ( BinaryReader serialReader = new BinaryReader(File.Open(@"\Hard Disk\SerialNumber.dat", FileMode.Open)) )
							{
								// Reads the first four bytes as a little-endian 32-bit integer,
								// the same layout the setter writes.
								serialNumber = serialReader.ReadInt32();
								serialReader.Close();
							}
						}
						catch ( FileNotFoundException e )
						{
							SystemManager.Trace( e.Message );
							serialNumber = 0;
						}
						return serialNumber;
					}
					set
					{
						// FileMode.Create truncates any existing file, so the file ends up holding
						// exactly the four bytes of the new value. Exceptions from opening or
						// writing reach the caller.
						using ( BinaryWriter serialWriter = new BinaryWriter(File.Open(@"\Hard Disk\SerialNumber.dat", FileMode.Create)) )
						{
							serialWriter.Seek(0, SeekOrigin.Begin);
							serialWriter.Write(value);
							serialWriter.Close();
						}
					}
				}
        #endregion

        #region Image Address System (IA)

				static private bool m_bIAAvailable = false;
				static public bool ImageAddressAvailable
				{
					get { return m_bIAAvailable; }
					set { m_bIAAvailable = value; }
				}

				static private IndexingFormat m_LastIndexingFormat = IndexingFormat.None;
				static public IndexingFormat LastIndexingFormat
				{
					get { return m_LastIndexingFormat; }
					set { m_LastIndexingFormat = value; }
				}

				static private string m_strNextImageAddress = "A.1.0.1";
				static public string NextImageAddress
				{
					get { return m_strNextImageAddress; }
					set { m_strNextImageAddress = value; }
				}

				static private uint m_NextIALevel = 1;
				static public uint NextImageAddressLevel
				{
					get { return m_NextIALevel; }
					set { m_NextIALevel = value; }
				}
 
				static private uint m_AFieldLevel = 0;
				static public uint FieldLevelA
				{
					get { return m_AFieldLevel; }
					set { m_AFieldLevel = value; }
				}

				static private uint m_BFieldLevel = 3;
				static public uint FieldLevelB
				{
					get { return m_BFieldLevel; }
					set { m_BFieldLevel = value; }
				}

				static private uint m_CFieldLevel = 2;
				static public uint FieldLevelC
				{
					get { return m_CFieldLevel; }
					set { m_CFieldLevel = value; }
				}

				static private uint m_DFieldLevel = 1;
				static public uint FieldLevelD
				{
					get { return m_DFieldLevel; }
					set { m_DFieldLevel = value; }
				}

				static private uint m_IABatchCount = 0;
				static public uint IABatchCount
				{
					get { return m_IABatchCount; }
					set { m_IABatchCount = value; }
				}
        #endregion

				// IDP
				static private bool m_IDPEnabled = false;
				static public bool IDPEnabled
				{
					get { return m_IDPEnabled; }
					set { m_IDPEnabled = value; }
				}

				// DIVERTERS
				// Downloadable parameters
				static private int m_OverrideDownloadCount = 0;
				static public int OverrideDownloadCount
				{
					get { return m_OverrideDownloadCount; }
					set { m_OverrideDownloadCount = value; }
				}

				static private DiverterType m_DivertersPresent = DiverterType.NoDiverters;
				static public DiverterType DivertersPresent
				{
					get { return m_DivertersPresent; }
					set { m_DivertersPresent = value; }
				}

				static private DiverterPosition m_RearExitDiverterPostion = DiverterPosition.DivertToUpperTray;
				static public DiverterPosition RearExitDiverterPosition
				{
					get { return m_RearExitDiverterPostion; }
					set { m_RearExitDiverterPostion = value; }
				}

				static private DiverterPosition m_TrayDiverterPostion = DiverterPosition.DivertToUpperTray;
				static public DiverterPosition TrayDiverterPosition
				{
					get { return m_TrayDiverterPostion; }
					set { m_TrayDiverterPostion = value; }
				}
				// DIVERTERS

				// Languages
				static private LanguageType m_OcpLanguage = LanguageType.English;
				static public LanguageType OcpLanguage
				{
					get { return m_OcpLanguage; }
					set { m_OcpLanguage = value; }
				}

				static private LanguageType m_HostLanguage = LanguageType.English;
				static public LanguageType HostLanguage
				{
					get { return m_HostLanguage; }
					set { m_HostLanguage = value; }
				}

				static private LanguageType m_OverrideLanguage = LanguageType.UnKnown;
				static public LanguageType OverrideLanguage
				{
					get { return m_OverrideLanguage; }
					set { m_OverrideLanguage = value; }
				}

				static private bool m_blRightToLeftText = true;//Default right to left is true since 
				static public bool RightToLeftTextMode				// right to left text is only used for the Arabic language.
				{
					get { return m_blRightToLeftText; }
					set { m_blRightToLeftText = value; }
				}

				static private OMITStyle m_OMITStyle = OMITStyle.Toggle;
				static public OMITStyle OmitStyle
				{
					get { return m_OMITStyle; }
					set { m_OMITStyle = value; }
				}

				static private int m_ApplicationOverridesVisible = 1; // default in XML file is 1 so that
				static public int ApplicationOverridesVisible			// initial sorted order will be correct
				{
					get { return m_ApplicationOverridesVisible; }
					set { m_ApplicationOverridesVisible = value; }
				}

				static private RearExitSorting m_RearExitSorting = RearExitSorting.Disabled;
				static public RearExitSorting RearExitPatchSorting
				{
					get { return m_RearExitSorting; }
					set { m_RearExitSorting = value; }
				}

			#region Methods

		/// <summary>
		///	Gets the performance level of the scanner from the model register
		/// </summary>
		/// <returns>
		///	true if running page scanner
		/// </returns>
		static public bool PerfectPageScanner()
		{
			// Starts true and is cleared only when every bit of the i5200 model value is also set
			// in ScannerModel, so the answer depends on how BlazeModel values share bits. An exact
			// i5200 model always yields false.
			bool bPerfectPage = true;

			if ((ScannerModel & BlazeModel.i5200) == BlazeModel.i5200)
				bPerfectPage = false;

			return bPerfectPage;
		}

		/// <summary>
		///	Gets the platform type (Blaze or BlazeII) of the scanner from the model register
		/// </summary>
		/// <returns>
		///	BlazePlatform
		/// </returns>
		static public BlazePlatform GetBlazePlatform()
		{
			// The five listed models map to the Blaze platform. Every other value, including any
			// model number loaded from the file that is not one of these five, maps to BlazeII,
			// and that choice decides how ReadSettings picks the language.
			switch( ScannerModel )
			{
			    case BlazeModel.i5200:
				case BlazeModel.vrs5200:
				case BlazeModel.i5600:
				case BlazeModel.vrs5600:
				case BlazeModel.i5800:
					return BlazePlatform.Blaze;
				default:
					return BlazePlatform.BlazeII;
			}
		}

		///Created whenever the settings need a refresh from the scanner
		static public void CreateNewSettingsScreen()
		{
			// Disposes the existing pop-up and drops the reference before building a new one, so
			// GetSettingsPopUp returns the new instance from then on.
			if ( m_settingsPopUp != null )
			{
				m_settingsPopUp.Dispose() ;
				m_settingsPopUp = null ;
			}
			m_settingsPopUp = new PopUpSettings() ;
		}

        #region Write/Read/Restore
        /// <summary>
        /// Reads the local settings file in order to get initialization settings.
        /// </summary>
        static public void ReadSettings()
        {
            // Stays null when neither settings file exists, which sends start-up to
            // RestoreFactoryDefaults instead of parsing. bNewSettingsUsed records whether the
            // pending file was the one parsed, so it can be removed afterwards.
            XmlTextReader xmlReader = null ;
			bool bNewSettingsUsed = false ;
			// Add Sound Filename initialization
			InitSoundFilenames() ;

			// Check if NewSettings.xml file is present then parse the same file instead of Settings.xml file
			if (File.Exists(@"\Hard Disk\NewSettings.xml"))
			{
				// A NewSettings.xml takes priority over Settings.xml. It is parsed in full here
				// and deleted near the end of this method, once its values have been written out
				// as Settings.xml.
				xmlReader = new XmlTextReader(@"\Hard Disk\NewSettings.xml");
				bNewSettingsUsed = true ;
			}
			else if (File.Exists(@"\Hard Disk\Settings.xml"))
			{
				xmlReader = new XmlTextReader(@"\Hard Disk\Settings.xml");
			}

            if (xmlReader != null)
            {
                // A null XmlResolver stops the reader from resolving external resources, such as a
                // DTD, referenced by the file.
                xmlReader.XmlResolver = null;
                try
                {
                    // Skips the declaration and moves to the root element; the loop then visits
                    // every node below it in document order.
                    xmlReader.MoveToContent();

                    while (xmlReader.Read())
                    {
                        // Only elements that carry attributes are used, and only the first
                        // attribute of each is read. Every setting must therefore be a
                        // single-attribute element; an element with several attributes contributes
                        // just its first one.
                        if ((xmlReader.NodeType == XmlNodeType.Element) && xmlReader.HasAttributes)                        
						{
							string setting = xmlReader.Name;
							if (xmlReader.MoveToFirstAttribute())
							{
								string attribute = xmlReader.Name;
								string value = xmlReader.Value;

								// An error for one element, such as a value that int.Parse
								// rejects, is traced and skipped so the remaining settings still
								// load.
								try
								{
									Settings.UpdateSettings(setting, attribute, value);
									SystemManager.Trace(String.Format("Setting - {0}:{1}", setting, value));
								}
								catch (Exception ex)
								{
									SystemManager.Trace(ex.Message);
									SystemManager.Trace(String.Format("XML parsing error on File:{0}, element:{1}, attribute:{2}, value:{3}", @"\Hard Disk\Settings.xml", setting, attribute, value));
								}
							}
						}
                    }
                }
                catch
                {
					// Reached when the XML itself is malformed or unreadable. The fields
					// RestoreFactoryDefaults covers are overwritten with defaults, while the
					// fields it does not cover keep whatever earlier elements already set.
					SystemManager.Trace("Error caught parsing settings");
                    xmlReader.Close();
                    Settings.RestoreFactoryDefaults();
                }
			
                xmlReader.Close();
            }
            else
            {
                // With no settings file at all, the factory defaults are applied and written at
                // once, which creates Settings.xml for the next start.
                Settings.RestoreFactoryDefaults();
            }
			
			// Blaze 1 scanners don't have a language switch, and therefore need the language that
			// was downloaded to the OCP to use for it's UI.  Blaze 2 scanners, language on the OCP will flipper
			// where the host language turn it on.  If the OCP is English, and the host language is
			// say German, the host language hasEQUAL precidence and we call SetLanguage(HostLanguage)
			if ( Settings.GetBlazePlatform() == BlazePlatform.Blaze ) 
				SetLanguage(OcpLanguage);
			else
			{
				// OverrideLanguage is compared as uint, so UnKnown (0xffffffff) and any other
				// out-of-range value fail the test and the host language is used. For example, an
				// override of 2 (German) wins over any host language.
				if ( (uint)OverrideLanguage < (uint) Settings.LanguageType.NumLanguages )
					SetLanguage(OverrideLanguage);
				else
					SetLanguage(HostLanguage);
			}
			// SetLanguage does not choose a font, so the font is picked here from the language it
			// just stored. For Greek this call also installs the Arimo font.
			SetCurrentFont();

			if ( !m_blPatchTonesVerified )
			{
				bool blFlag = true;
				// An all-zero table means every event maps to Block, which is the state of a fresh
				// array or of a file with no ToneEvents elements, so the defaults are filled in.
				// Any other table is kept as loaded.
				foreach ( byte b in ms_tones )
				{
					if ( b != (byte)Settings.ToneType.Block )
					{
						blFlag = false;
						break;
					}
				}
				if ( blFlag )
				{
					ms_tones[(int)Settings.ToneEvent.ButtonPress]	= (byte)Settings.ToneType.ButtonClick;
					ms_tones[(int)Settings.ToneEvent.Error]			= (byte)Settings.ToneType.Error;
					ms_tones[(int)Settings.ToneEvent.Initilized]	= (byte)Settings.ToneType.ChordUp;
					ms_tones[(int)Settings.ToneEvent.Jam]			= (byte)Settings.ToneType.DingFlat;
					ms_tones[(int)Settings.ToneEvent.MultiFeed]		= (byte)Settings.ToneType.DingFlat;
					ms_tones[(int)Settings.ToneEvent.PatchDetected]	= (byte)Settings.ToneType.Ding;
					ms_tones[(int)Settings.ToneEvent.Warning]		= (byte)Settings.ToneType.Notify;
					SystemManager.Trace("Restoring Tones to Factory Default Settings");
				}
				// The flag is set and the file saved even when the loaded tones were kept, so this
				// check runs only on the first start whose file lacks PatchTonesVerified set to
				// True.
				m_blPatchTonesVerified = true;
				Settings.WriteSettings();
			}
			try
			{
				// Pushes the restored indexing format into JobSetup; a failure here is traced and
				// does not stop the rest of start-up.
				JobSetup.IndexingFormat = m_LastIndexingFormat;
			}
			catch ( Exception e )
			{
				SystemManager.Trace("Caught Exception assigning Settings m_LastIndexingFormat to JobSetup.IndexingFormat : " + e.Message);
			}

			// Need to delete NewSettings.xml and use Settings.xml for next boot
			try
			{
				// If the delete throws, WriteSettings is skipped and the pending file stays in
				// place, so it will be parsed again on the next start.
				if(bNewSettingsUsed)
				{
					System.IO.File.Delete(@"\Hard Disk\NewSettings.xml");
					WriteSettings();
				}
			}
			catch ( Exception e )
			{
				SystemManager.Trace( e.ToString () ) ; 
			}

			try
			{
				// Runs last so alteration parameters can clear the override language chosen above;
				// its exceptions are traced rather than passed on.
				ReadAlterationFile();
			}
			catch (Exception e)
			{
				SystemManager.Trace("Exception reading alteration file : " + e.Message);
			}
        }

        /// <summary>
        /// Called at any time to write any settings information you'd like to save to disk.
        /// </summary>
        static public void WriteSettings()
        {
            // Rewrites Settings.xml from scratch, with one element per value under a BlazeSettings
            // root. Any exception, such as the disk being unavailable, is caught and discarded, so
            // callers cannot tell whether the save succeeded.
            try
            {
                XmlWriterSettings writerSettings = new XmlWriterSettings();
                writerSettings.Encoding = Encoding.UTF8;

                using (System.Xml.XmlWriter xmlWriter = XmlWriter.Create(@"\Hard Disk\Settings.xml", writerSettings))
                {
                    if (xmlWriter != null)
                    {
                        xmlWriter.WriteStartDocument();
                        xmlWriter.WriteStartElement("BlazeSettings");

                        // Volume is taken from the device at save time, so a level changed outside
                        // this class is saved too. It is written as a signed int; for example,
                        // HIGH becomes -858993460, which int.Parse in UpdateSettings reads back.
                        WriteSettingsValue(xmlWriter, "Volume", "Level", Convert.ToString((int)Settings.Volume));
                        // The current language is saved under Language as the LanguageType index
                        // derived from the culture string, and UpdateSettings loads that element
                        // into OcpLanguage. For example, a current language of de-DE is written as
                        // 2.
                        WriteSettingsValue(xmlWriter, "Language", "Index", Convert.ToString((int)Settings.GetLanguageEnum()));
						WriteSettingsValue(xmlWriter, "PrinterUnits", "Value", Convert.ToString((int)m_printerUnits));
						WriteSettingsValue(xmlWriter, "UserCounter", "Enabled", Convert.ToString(m_userCounterEnabled));
						WriteSettingsValue(xmlWriter, "CurrentCounter", "Value", Convert.ToString((int)m_CurrentCounter));
						WriteSettingsValue(xmlWriter, "UserCount", "Value", Convert.ToString(m_userCount));

						// Each event gets its own ToneEvents element whose attribute name is the
						// event's enum name and whose value is the tone byte. For example, Jam set
						// to DingFlat is written as attribute Jam with value 13, matching the name
						// lookup in UpdateSettings.
						for (int tone = 0; tone < (int)Settings.ToneEvent.NumToneEvents; tone++)
							WriteSettingsValue(xmlWriter, "ToneEvents", ((Settings.ToneEvent)tone).ToString(), Convert.ToString(ms_tones[tone]));
						
						WriteSettingsValue(xmlWriter, "ScannerModel", "Value", Convert.ToString((int)ScannerModel));
						WriteSettingsValue(xmlWriter, "PatchTonesVerified", "Value", Convert.ToString(m_blPatchTonesVerified));
						WriteSettingsValue(xmlWriter, "LastIndexingMode", "Value", Convert.ToString((int)(LastIndexingFormat)));
						WriteSettingsValue(xmlWriter, "LastImageAddress", "Value", Settings.NextImageAddress);
						// The image-address templates and padding are kept in JobSetup and written
						// from there, so JobSetup must already hold them when saving.
						WriteSettingsValue(xmlWriter, "LastIATemplateA", "Value", JobSetup.IATemplateA);
						WriteSettingsValue(xmlWriter, "LastIATemplateB", "Value", JobSetup.IATemplateB);
						WriteSettingsValue(xmlWriter, "LastIATemplateC", "Value", JobSetup.IATemplateC);
						WriteSettingsValue(xmlWriter, "LastIATemplateD", "Value", JobSetup.IATemplateD);
						WriteSettingsValue(xmlWriter, "LastIAPadding", "Value", Convert.ToString((int)JobSetup.IAPadding));
						WriteSettingsValue(xmlWriter, "BatchCountEnabled", "Value", Convert.ToString(JobSetup.BatchCountEnabled));
						WriteSettingsValue(xmlWriter, "BatchCount", "Value", Convert.ToString(Settings.IABatchCount));
				
						// HostLanguage and OverrideLanguage are saved as numbers. An unset
						// override is written as -1 because UnKnown (0xffffffff) is cast to int,
						// and UpdateSettings parses it with int.Parse so -1 turns back into
						// UnKnown.
						WriteSettingsValue(xmlWriter, "HostLanguage", "Value", Convert.ToString((int)HostLanguage));
						WriteSettingsValue(xmlWriter, "OverrideLanguage", "Value", Convert.ToString((int)OverrideLanguage));
						WriteSettingsValue(xmlWriter, "OMITStyle", "Value", Convert.ToString((int)OmitStyle));

                        xmlWriter.WriteEndElement();
                        xmlWriter.WriteEndDocument();
                        xmlWriter.Flush();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Restores some of the scanners operational settings to factory defaults.  Note:  This 
        /// function DOES NOT restore the serial number or number of pages scanned.
        /// </summary>
        static public void RestoreFactoryDefaults()
		{
			// This default tone table is the same one that ReadSettings and the legacy Tones
			// element apply, so a change to the defaults must be made in all three places.
			ms_tones[(int)Settings.ToneEvent.ButtonPress]	= (byte)Settings.ToneType.ButtonClick;
			ms_tones[(int)Settings.ToneEvent.Error]			= (byte)Settings.ToneType.Error;
			ms_tones[(int)Settings.ToneEvent.Initilized]	= (byte)Settings.ToneType.ChordUp;
			ms_tones[(int)Settings.ToneEvent.Jam]			= (byte)Settings.ToneType.DingFlat;
			ms_tones[(int)Settings.ToneEvent.MultiFeed]		= (byte)Settings.ToneType.DingFlat;
			ms_tones[(int)Settings.ToneEvent.PatchDetected]	= (byte)Settings.ToneType.Ding;
			ms_tones[(int)Settings.ToneEvent.Warning]		= (byte)Settings.ToneType.Notify;

			// Sets only the culture string. ResourceString, the font and right-to-left mode are
			// not updated here; ReadSettings updates them afterwards through SetLanguage and
			// SetCurrentFont.
			ms_sLanguage = Settings.iSETTINGS_ENGLISH ;
			// Changes the device volume immediately, not just a stored value.
			Settings.Volume = Settings.Volumes.NORMAL ;

			m_userCount = 0;
			m_userCounterEnabled = false;

			m_CurrentCounter = CounterType.DocumentCounter;

			// Resets printer units to English, whereas a settings file with no PrinterUnits
			// element leaves the initial Metric.
			PrinterUnits = PrinterUnitsType.English;
			OverrideLanguage = Settings.LanguageType.UnKnown;

			m_OMITStyle = OMITStyle.Toggle;
			// Saves immediately, so when defaults are applied because of a missing or unreadable
			// file, they replace that file on disk.
			Settings.WriteSettings();
		}
        #endregion

		#region Language Functions
        static public Settings.LanguageType GetLanguageEnum()
        {
            // Any culture string not in the list, including one set through the Language property,
            // is reported as English.
            Settings.LanguageType lang = Settings.LanguageType.English;

			if (Settings.iSETTINGS_ENGLISH == ms_sLanguage) 
				lang = Settings.LanguageType.English;
			else if (Settings.iSETTINGS_FRENCH == ms_sLanguage)
				lang = Settings.LanguageType.French;
			else if (Settings.iSETTINGS_GERMAN == ms_sLanguage)
				lang = Settings.LanguageType.German;
			else if (Settings.iSETTINGS_ITALIAN == ms_sLanguage) 
				lang = Settings.LanguageType.Italian;
			else if (Settings.iSETTINGS_DUTCH == ms_sLanguage) 
				lang = Settings.LanguageType.Dutch;
			else if (Settings.iSETTINGS_PORTUGUESE == ms_sLanguage) 
				lang = Settings.LanguageType.Portuguese;
			else if (Settings.iSETTINGS_SPANISH == ms_sLanguage) 
				lang = Settings.LanguageType.Spanish;
			else if (Settings.iSETTINGS_JAPANESE == ms_sLanguage) 
				lang = Settings.LanguageType.Japanese;
			else if (Settings.iSETTINGS_SIMP_CHINESE == ms_sLanguage) 
				lang = Settings.LanguageType.ChineseSimp;
			else if (Settings.iSETTINGS_TRAD_CHINESE == ms_sLanguage) 
				lang = Settings.LanguageType.ChineseTrad;
			else if (Settings.iSETTINGS_KOREAN == ms_sLanguage) 
				lang = Settings.LanguageType.Korean;
			else if (Settings.iSETTINGS_RUSSIAN == ms_sLanguage) 
				lang = Settings.LanguageType.Russian;
			else if (Settings.iSETTINGS_CZECH == ms_sLanguage) 
				lang = Settings.LanguageType.Czech;
			else if (Settings.iSETTINGS_TURKISH == ms_sLanguage) 
				lang = Settings.LanguageType.Turkish;
			else if (Settings.iSETTINGS_ARABIC == ms_sLanguage) 
				lang = Settings.LanguageType.Arabic;
			else if (Settings.iSETTINGS_POLISH == ms_sLanguage) 
				lang = Settings.LanguageType.Polish;
			else if (Settings.iSETTINGS_GREEK == ms_sLanguage) 
				lang = Settings.LanguageType.Greek;
			else if (Settings.iSETTINGS_HUNGARIAN == ms_sLanguage) 
				lang = Settings.LanguageType.Hungarian;
			else if (Settings.iSETTINGS_ROMANIAN == ms_sLanguage) 
				lang = Settings.LanguageType.Romanian;

            return lang;
        }

		static public int GetFontWeight(string lang)
		{
			// Returns 400 for the Korean, both Chinese and Japanese culture names, and 700 for
			// every other string, including unknown ones.
			if ((lang == Settings.iSETTINGS_KOREAN) 
				|| (lang == Settings.iSETTINGS_TRAD_CHINESE) 
				|| (lang == Settings.iSETTINGS_SIMP_CHINESE)
				|| (lang == Settings.iSETTINGS_JAPANESE))
				return 400;
			else
				return 700;
		}

		static public void SetLanguage(LanguageType lang)
		{
			// Maps the enum to its culture name. UnKnown, NumLanguages and any other unlisted
			// value fall to the default branch and select English.
			switch (lang)
			{
				case Settings.LanguageType.English:
				default:
					ms_sLanguage = Settings.iSETTINGS_ENGLISH;
					break;

				case Settings.LanguageType.French:
					ms_sLanguage = Settings.iSETTINGS_FRENCH;
					break;

				case Settings.LanguageType.German:
					ms_sLanguage = Settings.iSETTINGS_GERMAN;
					break;

				case Settings.LanguageType.Italian:
					ms_sLanguage = Settings.iSETTINGS_ITALIAN;
					break;

				case Settings.LanguageType.Dutch:
					ms_sLanguage = Settings.iSETTINGS_DUTCH;
					break;

				case Settings.LanguageType.Portuguese:
					ms_sLanguage = Settings.iSETTINGS_PORTUGUESE;
					break;

				case Settings.LanguageType.Spanish:
					ms_sLanguage = Settings.iSETTINGS_SPANISH;
					break;

				case Settings.LanguageType.Japanese:
					ms_sLanguage = Settings.iSETTINGS_JAPANESE;
					break;

				case Settings.LanguageType.ChineseSimp:
					ms_sLanguage = Settings.iSETTINGS_SIMP_CHINESE;
					break;

				case Settings.LanguageType.ChineseTrad:
					ms_sLanguage = Settings.iSETTINGS_TRAD_CHINESE;
					break;

				case Settings.LanguageType.Korean:
					ms_sLanguage = Settings.iSETTINGS_KOREAN;
					break;

				case Settings.LanguageType.Russian:
					ms_sLanguage = Settings.iSETTINGS_RUSSIAN;
					break;

				case Settings.LanguageType.Czech:
					ms_sLanguage = Settings.iSETTINGS_CZECH;
					break;

				case Settings.LanguageType.Turkish:
					ms_sLanguage = Settings.iSETTINGS_TURKISH;
					break;

				case Settings.LanguageType.Arabic:
					ms_sLanguage = Settings.iSETTINGS_ARABIC;
					break;

				case Settings.LanguageType.Polish:
					ms_sLanguage = Settings.iSETTINGS_POLISH;
					break;

				case Settings.LanguageType.Greek:
					ms_sLanguage = Settings.iSETTINGS_GREEK;
					break;
					
				case Settings.LanguageType.Hungarian:
					ms_sLanguage = Settings.iSETTINGS_HUNGARIAN;
					break;
					
				case Settings.LanguageType.Romanian:
					ms_sLanguage = Settings.iSETTINGS_ROMANIAN;
					break;
			}
			// The resource culture is switched after ms_sLanguage is updated, but the font is not,
			// so callers follow with SetCurrentFont as ReadSettings and ReadAlterationFile do.
			ResourceString.SetCulture(ms_sLanguage);
			
			// Right-to-left text is turned on only for Arabic and off for every other language,
			// replacing the field's initial true.
			if (lang == Settings.LanguageType.Arabic)
				Settings.RightToLeftTextMode = true;
			else
				Settings.RightToLeftTextMode = false;
		}

		static public string GetExitTogglePatchString(int a_nTogglePatch)
		{
			string tmpStr = "";

			// 0 shows OFF, 5 shows the toggle marker T, 4 shows 4 and Toggle, and any other count
			// is inserted as a number. For example, 2 produces the EXIT_TRAY_TOGGLE_PATCH_X text
			// with 2 in its placeholder.
			if( a_nTogglePatch == 0 )
			{
				// Off
				tmpStr = ResourceString.LoadStr("OFF");
			}
			else if( a_nTogglePatch == 5 )
			{
				// Toggle
				tmpStr = String.Format(ResourceString.LoadStr("EXIT_TRAY_TOGGLE_PATCH_X"), "T");
			}
			else if( a_nTogglePatch == 4 )
			{
				// N and Toggle
				tmpStr = String.Format(ResourceString.LoadStr("EXIT_TRAY_TOGGLE_PATCH_X"), "4 and Toggle");
			}
			else
			{
				tmpStr = String.Format(ResourceString.LoadStr("EXIT_TRAY_TOGGLE_PATCH_X"), a_nTogglePatch);
			}
			return tmpStr;
		}

		static public string GetLanguageString()
		{
			// Starts from the English name so an unrecognised culture string still yields text;
			// each branch loads the localized name in the current resource culture.
			string tmpStr = ResourceString.LoadStr("ENGLISH");
			if (Settings.iSETTINGS_FRENCH == ms_sLanguage)
				tmpStr = ResourceString.LoadStr("FRENCH");		
			else if (Settings.iSETTINGS_GERMAN == ms_sLanguage)
				tmpStr = ResourceString.LoadStr("GERMAN");		
			else if (Settings.iSETTINGS_ITALIAN == ms_sLanguage)
				tmpStr = ResourceString.LoadStr("ITALIAN");		
			else if (Settings.iSETTINGS_DUTCH == ms_sLanguage)
				tmpStr = ResourceString.LoadStr("DUTCH");		
			else if (Settings.iSETTINGS_PORTUGUESE == ms_sLanguage)
				tmpStr = ResourceString.LoadStr("BRAZIL_PORTUGUESE");		
			else if (Settings.iSETTINGS_SPANISH == ms_sLanguage)
				tmpStr = ResourceString.LoadStr("SPANISH");
			else if (Settings.iSETTINGS_JAPANESE == ms_sLanguage)
				tmpStr = ResourceString.LoadStr("JAPANESE");
			else if (Settings.iSETTINGS_SIMP_CHINESE == ms_sLanguage)
				tmpStr = ResourceString.LoadStr("SIMPLIFIED_CHINESE");
			else if (Settings.iSETTINGS_TRAD_CHINESE == ms_sLanguage)
				tmpStr = ResourceString.LoadStr("TRADITIONAL_CHINESE");
			else if (Settings.iSETTINGS_KOREAN == ms_sLanguage)
				tmpStr = ResourceString.LoadStr("KOREAN");
			else if (Settings.iSETTINGS_RUSSIAN == ms_sLanguage)
				tmpStr = ResourceString.LoadStr("RUSSIAN");
			else if (Settings.iSETTINGS_CZECH == ms_sLanguage)
				tmpStr = ResourceString.LoadStr("CZECH");
			else if (Settings.iSETTINGS_TURKISH == ms_sLanguage)
				tmpStr = ResourceString.LoadStr("TURKISH");
			else if (Settings.iSETTINGS_ARABIC == ms_sLanguage)
				tmpStr = ResourceString.LoadStr("ARABIC");
			else if (Settings.iSETTINGS_POLISH == ms_sLanguage)
				tmpStr = ResourceString.LoadStr("POLISH");
			else if (Settings.iSETTINGS_HUNGARIAN == ms_sLanguage)
				tmpStr = ResourceString.LoadStr("HUNGARIAN");
			else if (Settings.iSETTINGS_ROMANIAN == ms_sLanguage)
				tmpStr = ResourceString.LoadStr("ROMANIAN");
			else if (Settings.iSETTINGS_GREEK == ms_sLanguage)
				tmpStr = ResourceString.LoadStr("GREEK");
			return tmpStr;
		}

		static public string GetCharacterSet(string lang)
		{
			// Returns the character-set number as a string for the languages listed, and 0 for all
			// others, including the Western European ones.
			string charSet = "0";

			if (lang == Settings.iSETTINGS_KOREAN)
				charSet = "130";
			else if (lang == Settings.iSETTINGS_TRAD_CHINESE || lang == Settings.iSETTINGS_SIMP_CHINESE)
				charSet = "136";
			else if (lang == Settings.iSETTINGS_JAPANESE)
				charSet = "128";
			else if (lang == Settings.iSETTINGS_ARABIC)
				charSet = "178";
			else if (lang == Settings.iSETTINGS_RUSSIAN)
				charSet = "204";
			else if (lang == Settings.iSETTINGS_GREEK)
				charSet = "161";
			else if (lang == Settings.iSETTINGS_TURKISH)
				charSet = "162";

			return charSet;
		}
		
		static public void LoadArimoFont()
		{
			// The embedded font is copied out only when the target file is missing; on later calls
			// the existing file is reused and only registered again.
			if (!File.Exists(iARIMO_FONT_FILE_PATH))
			{
				// Read font resource file as a stream
				using ( Stream resourceStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(iARIMO_FONT_RES_PATH) )
				{
					// FileMode.CreateNew throws if the file already exists, so a file created
					// between the existence check and this line is not overwritten and the
					// exception reaches the caller.
					using ( Stream fileWindowsFFont = new FileStream(iARIMO_FONT_FILE_PATH, FileMode.CreateNew) )
					{
						using ( System.IO.BinaryReader resourceBinaryReader = new System.IO.BinaryReader(resourceStream) )
						{
							using ( BinaryWriter writeNewFontFile = new BinaryWriter(fileWindowsFFont) )
							{
								if (resourceStream != null && fileWindowsFFont != null)
								{
									// The buffer is sized from the resource stream's full length
									// and filled by a single Read; only the n bytes actually read
									// are written.
									byte[] chResourceData = new byte[resourceStream.Length];
									int n = resourceBinaryReader.Read( chResourceData, 0, chResourceData.Length);

									// Write new font file
									writeNewFontFile.Write(chResourceData, 0, n);
								}
							}
						}
					}
				}
			}

			// call Add ResourceFont
			int retVal = AddFontResource(iARIMO_FONT_FILE_PATH);
			// AddFontResource runs on every call, including when the file already existed, and its
			// result is only traced.
			SystemManager.Trace(String.Format("AddFontResource({0}) = {1}", iARIMO_FONT_FILE_PATH, retVal));
		}

		static public string GetCurrentFont()
        {
            return Settings.ms_sFontStr;
        }

        static public void SetCurrentFont()
		{
            // Chooses the face name from the current culture string. The four East Asian languages
            // get their own faces, Greek gets Arimo, and every other language, including Arabic
            // and Russian, uses Tahoma.
            if (Settings.iSETTINGS_JAPANESE == ms_sLanguage)
                Settings.ms_sFontStr = Settings.iFONT_MSUIGOTHIC;
            else if (Settings.iSETTINGS_SIMP_CHINESE == ms_sLanguage)
                Settings.ms_sFontStr = Settings.iFONT_SIMSUN;
            else if (Settings.iSETTINGS_TRAD_CHINESE == ms_sLanguage)
                Settings.ms_sFontStr = Settings.iFONT_MINGLIU;
            else if (Settings.iSETTINGS_KOREAN == ms_sLanguage)
                Settings.ms_sFontStr = Settings.iFONT_GULIM;
			else if (Settings.iSETTINGS_GREEK == ms_sLanguage)
			{
				Settings.ms_sFontStr = Settings.iFONT_ARIMO;
				// Each time Greek is selected, this creates the font file if it is missing and
				// registers the font with the system.
				LoadArimoFont();
            }
			else
				Settings.ms_sFontStr = Settings.iFONT_TAHOMA;
		}

		static public void FontCollection()
		{
			// Enumerates the installed font families and traces each name; it changes no settings.
			InstalledFontCollection col = new InstalledFontCollection();
			FontFamily [] fmfamilies = col.Families ;
			foreach( FontFamily family in fmfamilies)
				SystemManager.Trace("FontCollection :" + family.Name);
		}
		#endregion

			#region Miscel Functions

		static public void ClearEventCode()
		{
			// Returns the five message and critical-error fields to the values they start with.
			MessageText = "";
			MessageCode = EventCode.UNUSED_ERROR;
			MessageSeverity = Severity.UNDEFINED;
			CriticalErrorMsgText = "";
			CriticalErrorState = false;
		}

		static public string GetCurrentVolumeString()
		{
			// NORMAL is the fallback text and has no case of its own, so it is shown for NORMAL
			// and for any value without a case.
			string tmpStr = ResourceString.LoadStr("NORMAL");
			switch (Settings.Volume)
			{
				case Settings.Volumes.OFF:
					tmpStr = ResourceString.LoadStr("OFF");
					break;

				case Settings.Volumes.LOW:
					tmpStr = ResourceString.LoadStr("LOW");
					break;

				case Settings.Volumes.MEDIUM:
					tmpStr = ResourceString.LoadStr("MEDIUM");
					break;

				case Settings.Volumes.HIGH:
					tmpStr = ResourceString.LoadStr("HIGH");
					break;

				case Settings.Volumes.VERY_HIGH:
					tmpStr = ResourceString.LoadStr("VERY_HIGH");
					break;
			}

			return tmpStr;							
		}
			#endregion

				#region Tone Functions

		static public void PlayTone(ToneType a_toneType)
		{
			// Nothing plays when the device volume reads as OFF, which also covers any level the
			// Volume getter does not recognise, or when the tone is NoTone, which has no file
			// name.
			if (Settings.Volume != Settings.Volumes.OFF && 
				a_toneType != Settings.ToneType.NoTone)
			{
				// The resource name is the Waves namespace prefix plus the file name, and manifest
				// resource lookup is case-sensitive, so each entry in ms_sFilenames must match the
				// embedded name exactly, for example button_click.WAV.
				string name = "EvteTo.Resources.Waves." + Settings.ms_sFilenames[(int)a_toneType];
				Sound s = new Sound(Assembly.GetExecutingAssembly().GetManifestResourceStream(name));
				s.Play();
			}
		}		// end function

		static public void PlayEvent(ToneEvent a_toneEvent)
		{
			// Casts the event's stored byte to ToneType. Tone bytes must be below NumToneTypes
			// (22), or the file lookup in PlayTone goes out of range.
			ToneType toneType = (Settings.ToneType)ms_tones[(int)a_toneEvent];
			PlayTone(toneType);
		}

		static public void InitSoundFilenames()
		{
			// Fills the table only once; later calls leave it unchanged. NoTone gets no entry and
			// stays null.
			if ( Settings.ms_sFilenames == null )
			{
				ms_sFilenames = new string[(int)Settings.ToneType.NumToneTypes];
				ms_sFilenames[(int)Settings.ToneType.Block]			= "block.wav";
				ms_sFilenames[(int)Settings.ToneType.ButtonClick]	= "button_click.WAV";
				ms_sFilenames[(int)Settings.ToneType.ButtonPress]	= "button_press.WAV";
				ms_sFilenames[(int)Settings.ToneType.Chimes]		= "chimes.wav";
				ms_sFilenames[(int)Settings.ToneType.ChordDown]		= "chord_down.wav";
				ms_sFilenames[(int)Settings.ToneType.ChordFlat]		= "chord_flat.wav";
				ms_sFilenames[(int)Settings.ToneType.ChordLow]		= "chord_block_low.wav";
				ms_sFilenames[(int)Settings.ToneType.ChordSharp]	= "chord_sharp.wav";
				ms_sFilenames[(int)Settings.ToneType.ChordSynth]	= "chord_low_synth.wav";
				ms_sFilenames[(int)Settings.ToneType.ChordSynthLow]	= "chord2_low_synth.wav";
				ms_sFilenames[(int)Settings.ToneType.ChordUp]		= "chord_up.wav";
				ms_sFilenames[(int)Settings.ToneType.Clicks]		= "clicks.wav";
				ms_sFilenames[(int)Settings.ToneType.Ding]			= "ding.wav";
				ms_sFilenames[(int)Settings.ToneType.DingFlat]		= "ding_flat.WAV";
				ms_sFilenames[(int)Settings.ToneType.DingThree]		= "dings3.wav";
				ms_sFilenames[(int)Settings.ToneType.Error]			= "error.wav";
				ms_sFilenames[(int)Settings.ToneType.Exclamation]	= "exclamation.wav";
				ms_sFilenames[(int)Settings.ToneType.Notify]		= "notify.wav";
				ms_sFilenames[(int)Settings.ToneType.PopHigh]		= "pop_high.WAV";
				ms_sFilenames[(int)Settings.ToneType.PopLow]		= "pop_low.wav";
				ms_sFilenames[(int)Settings.ToneType.PopUp]			= "pop_up.wav";
			}
		}

		static public void InitStrings()
		{
			// The arrays are allocated once, but the text is reloaded on every call, so calling
			// this again after a language change refreshes the names in the new culture.
			if ( Settings.m_strEvents == null )
				Settings.m_strEvents = new string[(int)Settings.ToneEvent.NumToneEvents];

			if ( Settings.m_strTones == null )
				Settings.m_strTones = new string[(int)Settings.ToneType.NumToneTypes];

			Settings.m_strTones[(int)Settings.ToneType.Block]			= ResourceString.LoadStr("BLOCK");
			Settings.m_strTones[(int)Settings.ToneType.ButtonClick]		= ResourceString.LoadStr("BUTTON_CLICK");
			Settings.m_strTones[(int)Settings.ToneType.ButtonPress]		= ResourceString.LoadStr("BUTTON_PRESS");
			Settings.m_strTones[(int)Settings.ToneType.Chimes]			= ResourceString.LoadStr("CHIMES");
			Settings.m_strTones[(int)Settings.ToneType.ChordDown]		= ResourceString.LoadStr("CHORD_DOWN");
			Settings.m_strTones[(int)Settings.ToneType.ChordFlat]		= ResourceString.LoadStr("CHORD_FLAT");
			Settings.m_strTones[(int)Settings.ToneType.ChordLow]		= ResourceString.LoadStr("CHORD_LOW");
			Settings.m_strTones[(int)Settings.ToneType.ChordSharp]		= ResourceString.LoadStr("CHORD_SHARP");
			Settings.m_strTones[(int)Settings.ToneType.ChordSynth]		= ResourceString.LoadStr("CHORD_SYNTH");
			Settings.m_strTones[(int)Settings.ToneType.ChordSynthLow]	= ResourceString.LoadStr("CHORD_SYNTH_LOW");
			Settings.m_strTones[(int)Settings.ToneType.ChordUp]			= ResourceString.LoadStr("CHORD_SYNTH_UP");
			Settings.m_strTones[(int)Settings.ToneType.Clicks]			= ResourceString.LoadStr("CLICKS");
			Settings.m_strTones[(int)Settings.ToneType.Ding]			= ResourceString.LoadStr("DING");
			Settings.m_strTones[(int)Settings.ToneType.DingFlat]		= ResourceString.LoadStr("DING_FLAT");
			Settings.m_strTones[(int)Settings.ToneType.DingThree]		= ResourceString.LoadStr("DING_THREE");
			Settings.m_strTones[(int)Settings.ToneType.Error]			= ResourceString.LoadStr("ERROR");
			Settings.m_strTones[(int)Settings.ToneType.Exclamation]		= ResourceString.LoadStr("EXCLAMATION");
			Settings.m_strTones[(int)Settings.ToneType.Notify]			= ResourceString.LoadStr("NOTIFY");
			Settings.m_strTones[(int)Settings.ToneType.PopHigh]			= ResourceString.LoadStr("POP_HIGH");
			Settings.m_strTones[(int)Settings.ToneType.PopLow]			= ResourceString.LoadStr("POP_LOW");
			Settings.m_strTones[(int)Settings.ToneType.PopUp]			= ResourceString.LoadStr("POP_UP");
			Settings.m_strTones[(int)Settings.ToneType.NoTone]			= ResourceString.LoadStr("TONE_NONE");
			
			Settings.m_strEvents[(int)Settings.ToneEvent.ButtonPress]	= ResourceString.LoadStr("BUTTON_PRESS");
			Settings.m_strEvents[(int)Settings.ToneEvent.Error]			= ResourceString.LoadStr("ERROR");
			Settings.m_strEvents[(int)Settings.ToneEvent.Initilized]	= ResourceString.LoadStr("INITIALIZED");
			Settings.m_strEvents[(int)Settings.ToneEvent.Jam]			= ResourceString.LoadStr("JAM");
			Settings.m_strEvents[(int)Settings.ToneEvent.MultiFeed]		= ResourceString.LoadStr("MULTIFEED");
			Settings.m_strEvents[(int)Settings.ToneEvent.PatchDetected]	= ResourceString.LoadStr("PATCH_DETECTED");
			Settings.m_strEvents[(int)Settings.ToneEvent.Warning]		= ResourceString.LoadStr("WARNING");
		}

		//first check if counter enabled, then increment
		static public void IncrementUserCounter()
		{
			// Counts up to 999,999,999. The next increment reaches 1,000,000,000 and is reset to
			// 1, so after wrapping the counter starts again at 1.
			m_userCount++;
			if (m_userCount == 1000000000)
				m_userCount = 1;						// reset the count to 1, not 0.
		}

		//first check if counter enabled, then decrement
		static public void DecrementUserCounter()
		{
			// Stops at zero instead of letting the unsigned count wrap to its maximum.
			if (m_userCount != 0)
				m_userCount--;
		}

		//first check if counter enabled, then reset
		static public void ResetUserCounter()
		{
			m_userCount = 0;
		}
		#endregion

		#region Tone Funcs

		static public string GetToneString(ToneType a_tone)
		{
			return m_strTones[(int)a_tone];
		}

		static public string GetEventString(ToneEvent a_event)
		{
			return m_strEvents[(int)a_event];
		}

		static public string GetToneStringFromEvent(ToneEvent a_event)
		{
			// Two lookups: the event's tone byte from ms_tones, then that tone's localized name.
			// InitStrings must have run first.
			return m_strTones[ms_tones[(int)a_event]];
		}

		static public Settings.ToneType GetToneFromEvent(ToneEvent a_event)
		{
			return (Settings.ToneType) ms_tones[(int)a_event];
		}

		static public void SetToneFromEvent(ToneEvent a_event, ToneType a_type)
		{
			ms_tones[(int)a_event] = (byte)a_type;
		}

		static public byte[] GetToneFromEventArray()
		{
			// Returns the live array, not a copy, so writes into it change the tones used by
			// PlayEvent and saved by WriteSettings.
			return ms_tones;
		}

		static public void SetToneFromEventArray(byte[] a_toneEvent)
		{
			// Replaces the array reference. The new array must have at least NumToneEvents
			// entries, since every tone method indexes it by event.
			ms_tones = a_toneEvent;
		}
		#endregion

	#endregion

	#region Properties
	#endregion

	#region Handlers
	
	/// <summary>
	/// Writes the named value to the named element and attribute in the Settings.
	/// </summary>
	/// <param name="element"> The element name in which to write the value.  </param>
	/// <param name="attribute"> The name of the attribute in which to write the value. </param>
	/// <param name="value"> The value to write to the named element and attribute. </param>
	protected static void WriteSettingsValue(System.Xml.XmlWriter xmlWriter, string element, string attribute, string value)
	{
		// Writes one element with one attribute, the shape ReadSettings expects. An exception is
		// traced and WriteSettings goes on to the next value.
		try
		{
			xmlWriter.WriteStartElement(element);
			xmlWriter.WriteAttributeString(attribute, value);
			xmlWriter.WriteEndElement();
		}
		catch ( Exception e )
		{
			SystemManager.Trace ( e.Message ) ;
		}
	}

	/// <summary>
	/// Parses the Setting parameters out of the xml file.
	/// </summary>
	/// <param name="setting"> The element name in which is being parsed. </param>
	/// <param name="attribute"> The name of the attribute that is being parsed. </param>
	/// <param name="value"> The value that was parsed out of the named element and attribute. </param>
	protected static void UpdateSettings(string setting, string attribute, string value)
	{
		// Dispatches on the element name. Unknown elements are ignored, and parse failures throw
		// back to ReadSettings, which traces them and continues. Enum values are cast with no
		// range check, so a number outside the enum is stored as it is.
		if ( setting == "Volume" ) 
			Settings.Volume = (Settings.Volumes)int.Parse(value) ;
		else if ( setting == "Language" )
			Settings.OcpLanguage = (Settings.LanguageType)int.Parse(value);

		else if ( setting == "PrinterUnits" )
			m_printerUnits = (PrinterUnitsType)int.Parse(value);

		else if ( setting == "UserCounter" )
		{
			// The Enabled attribute sets the flag; WriteSettings writes the count through the
			// separate UserCount element.
			if ( attribute == "Enabled" )
				m_userCounterEnabled = bool.Parse(value);
			else if ( attribute == "value" )
				m_userCount = uint.Parse(value);
		}

		else if ( setting == "ToneEvents" )
		{
			// Matches the attribute name against each event's enum name, and a name that matches
			// no event is ignored. The int-to-byte cast keeps only the low 8 bits, so a value of
			// 256 is stored as 0.
			for (int tone=0; tone<(int)Settings.ToneEvent.NumToneEvents; tone++)
			{
				if (attribute == ((Settings.ToneEvent)tone).ToString())
					ms_tones[tone] = (byte)int.Parse(value);
			}
		}
		else if ( setting == "Tones" )	// older version setting
		{
			// A Tones element from an older file format carries no per-event data, so the default
			// tone table is applied whatever its attribute holds.
			ms_tones[(int)Settings.ToneEvent.ButtonPress]	= (byte)Settings.ToneType.ButtonClick;
			ms_tones[(int)Settings.ToneEvent.Error]			= (byte)Settings.ToneType.Error;
			ms_tones[(int)Settings.ToneEvent.Initilized]	= (byte)Settings.ToneType.ChordUp;
			ms_tones[(int)Settings.ToneEvent.Jam]			= (byte)Settings.ToneType.DingFlat;
			ms_tones[(int)Settings.ToneEvent.MultiFeed]		= (byte)Settings.ToneType.DingFlat;
			ms_tones[(int)Settings.ToneEvent.PatchDetected]	= (byte)Settings.ToneType.Ding;
			ms_tones[(int)Settings.ToneEvent.Warning]		= (byte)Settings.ToneType.Notify;			
		}

		// User Counter Related
		else if ( setting == "UserCount" )
			m_userCount = uint.Parse(value);
		else if ( setting == "CurrentCounter" )
			m_CurrentCounter = (CounterType)uint.Parse(value);


		// Model
		else if ( setting == "ScannerModel" )
			m_nModel = (BlazeModel)uint.Parse(value);

		else if ( setting == "PatchTonesVerified" )
			m_blPatchTonesVerified = bool.Parse(value);

		else if ( setting == "LastIndexingMode" )
			m_LastIndexingFormat = (IndexingFormat) uint.Parse(value);

		else if ( setting == "HostLanguage" )
				HostLanguage = (Settings.LanguageType) uint.Parse(value);
		else if ( setting == "OverrideLanguage" )
				OverrideLanguage = (Settings.LanguageType)int.Parse(value);

		else if ( setting == "BatchCount" )
			Settings.IABatchCount = uint.Parse(value);
		else if ( setting == "BatchCountEnabled" )
			JobSetup.BatchCountEnabled = bool.Parse(value);
		else if ( setting == "LastImageAddress" )
            Settings.NextImageAddress = value;
		else if ( setting == "LastIATemplateA" )
            JobSetup.IATemplateA = value;
		else if ( setting == "LastIATemplateB" )
            JobSetup.IATemplateB = value;
		else if ( setting == "LastIATemplateC" )
            JobSetup.IATemplateC = value;
		else if ( setting == "LastIATemplateD" )
            JobSetup.IATemplateD = value;
		else if ( setting == "LastIAPadding" )
			JobSetup.IAPadding = (IAPadding) int.Parse(value);

		else if (setting == "OMITStyle")
				OmitStyle = (OMITStyle) int.Parse(value);

		}

		///<summary>
		/// Reads in the override parameters from the alteration xml file.  
		/// If a new alteration file is present then it is read in and 
		/// written to the alteration file.
		///</summary> 
		protected static void ReadAlterationFile()
		{
			// Need to Check if new params exist and add them to the alteration file 
			if(File.Exists(@"\.\Hard Disk\New" + ParameterFile.sOcpAltParamFile)) 
			{
				// When a pending New file exists and an alteration file already exists, the two
				// are merged. Otherwise the pending file is simply renamed to become the
				// alteration file.
				if(File.Exists(@"\.\Hard Disk\" + ParameterFile.sOcpAltParamFile)) 
				{
					ParameterFile fromParamFile = new ParameterFile();
					// The existing file is loaded first and the pending file second with the extra
					// true argument. The combined result is then written back over the existing
					// file.
					fromParamFile.Init(@"\.\Hard Disk\" + ParameterFile.sOcpAltParamFile);
					fromParamFile.Init(@"\.\Hard Disk\New" + ParameterFile.sOcpAltParamFile, true);

					fromParamFile.WriteFile(@"\.\Hard Disk\" + ParameterFile.sOcpAltParamFile); 
					fromParamFile = null;

					// The pending file is deleted only after the merged file has been written, so
					// an exception during the merge leaves it in place for the next start.
					System.IO.File.Delete(@"\.\Hard Disk\New" + ParameterFile.sOcpAltParamFile); 
				} 
				else 
				{
					System.IO.File.Move(@"\.\Hard Disk\New" + ParameterFile.sOcpAltParamFile, @"\.\Hard Disk\" + ParameterFile.sOcpAltParamFile); 
				}
			}

			// Now parse through and get any params set in there
			if(File.Exists(@"\.\Hard Disk\" + ParameterFile.sOcpAltParamFile))
			{
				// The empty outer catch swallows any failure while loading or reading the
				// alteration file, so a bad file does not stop start-up.
				try
				{
					ParameterFile paramFile = new ParameterFile();
					paramFile.Init(@"\.\Hard Disk\" + ParameterFile.sOcpAltParamFile);
					try
					{
						try
                    	{
							// A missing parameter leaves ApplicationOverridesVisible at its
							// previous value, which is 1 unless it was set earlier.
							ApplicationOverridesVisible = paramFile.GetParameterValue(ParameterFile.sOcpAltParamApplicationOverride);
                    	}
						catch
                    	{
							// Tolerate there not being a value in this file.
                    	}
					}
					finally
                    {
						// The finally block applies the visibility check whether or not the
						// parameter read succeeded.
						paramFile = null;

						// Allow override of Application changeable params
						if (ApplicationOverridesVisible == 0)
						{
							// When overrides are hidden (value 0), a stored override language is
							// cleared and the UI switches back to the host language, font and
							// count area layout. The cleared override is not saved here, so it
							// reaches Settings.xml only on the next WriteSettings.
							if ( OverrideLanguage != LanguageType.UnKnown )
							{
								OverrideLanguage = LanguageType.UnKnown;
								SetLanguage(HostLanguage);
								SetCurrentFont();
								CountArea.UpdateLayout();
							}
						}
                    }
				}
					// Allows us to avoid a crash if for any reason this file is no good.
				catch
				{
				}
			}
		}
		#endregion
	}
}
