/*
 * Holds the current scan job's options in static fields and fills them from a host message byte
 * array in Init, tracing each value. Each option is read with ExternalComm.GetMsgData at a fixed
 * position kept in the private offset fields, then cast to its enum or turned into a bool. Init
 * also derives MultifeedEnabled and DiagnosticJob from other options. For non-diagnostic jobs with
 * patch detection on in Settings, it sets the image-address indexing fields and pushes the
 * starting address into Settings. All state is static and the indexing fields are rewritten only
 * in some branches, so values from an earlier Init survive into later jobs when a branch is
 * skipped.
 */
using System;

namespace EvteTo
{
  /// <summary>
  /// Every member is static, so all callers read and write one shared job setup without any
  /// locking.
  /// </summary>
  public class JobSetup
  {
	/// <summary>
	/// These defaults apply only until the first Init. Init overwrites most of them, but the
	/// indexing fields keep their earlier values whenever their branch does not run.
	/// </summary>
	static private bool				m_printingenabled							        = false;
	static private bool				m_multifeedenabled						        = false;
	static private bool				m_multifeedlengthcheckenabled	        = false;
	static private ADFHandling m_documenthandling				        = ADFHandling.Normal;
	static private bool				m_patchtone								            = false;
  static private bool				m_countonlymode								        = false;
	static private bool				m_printtest							              = false;
	static private PatchTestType		  m_patchtest										    = PatchTestType.None;
	static private bool				m_printendorsement						        = false;
	static private CalibrationType	m_caltype 						            = CalibrationType.NoCalibration;
	static private eUDDSSensitivity	m_uddssensitivity					        = eUDDSSensitivity.None;
	static private MultifeedResponse 		m_multifeedresponse				  = MultifeedResponse.Continue;
	static private ScanType 		  m_scantype										      = ScanType.KodakPerfectPage; 	
	static private bool				m_multifeedrescan						          = false;
	static private bool 			m_DualStacking 							          = false;
	static private int 				m_numberofimagesfront 				        = 0;
	static private int 				m_numberofimagesrear 					        = 0;
	static private int				m_printerindexdigits 					        = 0;
	static private bool				m_diagnostic							            = false;
	static private bool 			m_printonimagefront 					        = false;
	static private bool 			m_printonimagerear 						        = false;
	static private UDDSSensorState m_uddssensorleft 					        = UDDSSensorState.SensorOn;
	static private UDDSSensorState m_uddssensorleftcenter 				    = UDDSSensorState.SensorOn;
	static private UDDSSensorState m_uddssensorcenter 					      = UDDSSensorState.SensorOn;
	static private UDDSSensorState m_uddssensorrightcenter 				    = UDDSSensorState.SensorOn;
	static private UDDSSensorState m_uddssensorright 					        = UDDSSensorState.SensorOn;
	static private PatchDetectionSource m_patchdetectionsource 			= PatchDetectionSource.CameraPatchDetection;

	static private EvteTo.IndexingFormat	  m_IndexingFormat			    = EvteTo.IndexingFormat.None;
	static private bool						    m_BatchCountEnabled				  = false;
	static private string					      m_sIATemplateA				      = string.Empty;
	static private string					      m_sIATemplateB				      = string.Empty;
	static private string					      m_sIATemplateC				      = string.Empty;
	static private string					      m_sIATemplateD				      = string.Empty;
	/// <summary>
	/// Has no initializer, so it holds the enum's default value until one of the indexing branches
	/// in Init assigns it.
	/// </summary>
	static private IAPadding				    m_IAPadding;

	static private IDPSensitivity			  m_IDPSensitivity			      = IDPSensitivity.None;

	static private int						      m_indexingdocument			    = 0;
	static private int						      m_indexingsheet				      = 0;

	static private Sorting                  m_intelligentsorting        = Sorting.Disabled;
	static private Sorting                  m_sortmultifeed             = Sorting.Disabled;
	static private Sorting                  m_sortpatch                 = Sorting.Disabled;
	static private Sorting                  m_sortsize                  = Sorting.Disabled;
	/// <summary>
	/// Set at the end of each Init to show whether BatchCountEnabled differs from its value before
	/// that Init.
	/// </summary>
	static private bool						          m_batchCountingChanged		  = false;

	/// <summary>
	/// Positions in the host message, passed to ExternalComm.GetMsgData and
	/// Utils.GetStringFromByteArray; changing one changes which part of the message feeds that
	/// option.
	/// </summary>
	static private int StackingOffset=12;
	static private int MultifeedLengthOffset=52;
	static private int MultifeedResponseOffset=60;
	static private int PatchAlarmOffset=96;
	static private int PrintingEnableOffset=104;
    static private int PrinterIndexDigitsOffset=160;
	static private int UDDSSensitivityOffset=64;
	static private int UDDSSensorLeftOffset=72;
	static private int UDDSSensorLeftCenterOffset=76;
	static private int UDDSSensorCenterOffset=80;
	static private int UDDSSensorRightCenterOffset=84;
	static private int UDDSSensorRightOffset=88;
	static private int PrintTestOffset=532;
	static private int CountOnlyModeOffset=536;
	static private int CalibrationTypeOffset=544;
	static private int ScanTypeOffset=568;
	static private int PatchTestOffset=564;
	static private int PrintEndorsementOffset=572;
	static private int MultifeedRescanOffset=656;
	static private int NumberOfImagesFrontOffset=660;
	static private int NumberOfImagesRearOffset=664;
	static private int DualStackingOffset=668;
	static private int BatchCountEnabledOffset=720;
	static private int BatchCountOffset=724;
	static private int BatchCountLevelOffset=728;
	static private int StartingImageAddressOffset=756;
	static private int IAPaddingOffset=876;
	static private int IndexingFormatOffset=880;
	/// <summary>
	/// The four template positions are 18 apart, matching the 18-character length read for each
	/// template in the ImageAddress branch; IDPSensitivityOffset follows the last one at 938 + 18 =
	/// 956.
	/// </summary>
	static private int IATemplateAOffset=884;
	static private int IATemplateBOffset=902;
	static private int IATemplateCOffset=920;
	static private int IATemplateDOffset=938;
	static private int IDPSensitivityOffset=956;
	static private int IndexingDocumentOffset=1052;
	static private int IndexingSheetOffset=1056;
	static private int PrintOnImageFrontOffset=1072;
	static private int PrintOnImageRearOffset=1076;
	static private int IntelligentSortingOffset = 1080;
	static private int SortMultifeedEnableOffset = 1088;
	static private int SortPatchEnableOffset = 1096;
	static private int SortLengthEnableOffset = 1484;
    
    #region public properties
      
      static public bool PrintingEnabled
      {
        	get{return m_printingenabled;}
          set{m_printingenabled = value;}
      }

      static public bool  MultifeedEnabled
      {
	        get{return m_multifeedenabled;}
          set{m_multifeedenabled = value;}
      }
      
      static public ADFHandling DocumentHandling
      {
        	get{return m_documenthandling;}
          set{m_documenthandling = value;}
      }
        
      static public bool PlayPatchAlarm
      {
            get{return m_patchtone;}
            set{m_patchtone = value;}
      }

      static public bool CountOnlyMode
      {
            get{return m_countonlymode;}
            set{m_countonlymode = value;}
      }

      static public bool PrintTestEnabled
      {
            get{return m_printtest;}
            set{m_printtest = value;}
      }
      
      static public PatchTestType PatchTest
      {
            get{return m_patchtest;}
            set{m_patchtest = value;}
      }

      static public UDDSSensorState UDDSSensorLeft
      {
	        get{return m_uddssensorleft;}
          set{m_uddssensorleft = value;}
      }

      static public UDDSSensorState UDDSSensorLeftCenter
      {
	        get{return m_uddssensorleftcenter;}
          set{m_uddssensorleftcenter = value;}
      }
      
      static public UDDSSensorState UDDSSensorCenter
      {
	        get{return m_uddssensorcenter;}
          set{m_uddssensorcenter = value;}
      }
     
      static public UDDSSensorState UDDSSensorRightCenter
      {
	        get{return m_uddssensorrightcenter;}
          set{m_uddssensorrightcenter = value;}
      }
      
      static public UDDSSensorState UDDSSensorRight
      {
	        get{return m_uddssensorright;}
          set{m_uddssensorright = value;}
      }

      static public CalibrationType	Calibration
      {
        	get{return m_caltype;}
          set{m_caltype = value;}
      }

      static public eUDDSSensitivity UDDSSensorSensitivity
      {
	        get{return m_uddssensitivity;}
          set{m_uddssensitivity = value;}
      }

      static public bool MultifeedLenghtCheckEnabled
      {
	        get{return m_multifeedlengthcheckenabled;}
          set{m_multifeedlengthcheckenabled = value;}
      }

      static public MultifeedResponse MultifeedResponse
      {
            get{return m_multifeedresponse;}
            set{m_multifeedresponse = value;}
      }

      static public  ScanType ScanType
      {
        	get{return m_scantype;}
          set{m_scantype = value;}
      }

      static public bool PrintEndorsement
      {
            get{return m_printendorsement;}
            set{m_printendorsement = value;}
      }

      static public bool MultifeedRescan
      {
	        get{return m_multifeedrescan;}
          set{m_multifeedrescan = value;}
      }

      static public bool DualStacking
      {
	        get{return m_DualStacking;}
          set{m_DualStacking = value;}
      }

      static public int NumFrontImages
      {
	        get{return m_numberofimagesfront;}
          set{m_numberofimagesfront = value;}
      }

      static public int NumRearImages
      {
	        get{return m_numberofimagesrear;}
          set{m_numberofimagesrear = value;}
      }

      static public PatchDetectionSource PatchDetectionSource
      {
	        get{return m_patchdetectionsource;}
          set{m_patchdetectionsource = value;}
      }

      static public bool BatchCountEnabled
      {
	        get{return m_BatchCountEnabled;}
          set{m_BatchCountEnabled = value;}
      }

      static public IndexingFormat IndexingFormat
      {
	        get{return m_IndexingFormat;}
          set{m_IndexingFormat = value;}
      }

      static public IAPadding IAPadding
      {
	        get{return m_IAPadding;}
          set{m_IAPadding = value;}
      }

      static public string IATemplateA
      {
	        get{return m_sIATemplateA;}
          set{m_sIATemplateA = value;}
      }

      static public string IATemplateB
      {
	        get{return m_sIATemplateB;}
          set{m_sIATemplateB = value;}
      }

      static public string IATemplateC
      {
	        get{return m_sIATemplateC;}
          set{m_sIATemplateC = value;}
      }

      static public string IATemplateD
      {
	        get{return m_sIATemplateD;}
          set{m_sIATemplateD = value;}
      }
      
      static public IDPSensitivity IDPSensitivity
      {
	        get{return m_IDPSensitivity;}
          set{m_IDPSensitivity = value;}
      }
      
      static public int PrinterIndexDigits
      {
	        get{return m_printerindexdigits;}
          set{m_printerindexdigits = value;}
      }

      static public int IndexingDocument
      {
	        get{return m_indexingdocument;}
          set{m_indexingdocument = value;}
      }

      static public int IndexingSheet
      {
	        get{return m_indexingsheet;}
          set{m_indexingsheet = value;}
      }

      static public bool DiagnosticJob
      {
	        get{return m_diagnostic;}
          set{m_diagnostic = value;}
      }

      static public bool BatchCountingChanged
      {
	        get{return m_batchCountingChanged;}
          set{m_batchCountingChanged = value;}
      }

      static public bool PrintOnImageFront
      {
	        get{return m_printonimagefront;}
          set{m_printonimagefront = value;}
      }

      static public bool PrintOnImageRear
      {
	        get{return m_printonimagerear;}
          set{m_printonimagerear = value;}
      }

      static public Sorting IntelligentSorting
      {
	        get{return m_intelligentsorting;}
          set{m_intelligentsorting = value;}
      }

      static public Sorting MultifeedSorting
      {
	        get{return m_sortmultifeed;}
          set{m_sortmultifeed = value;}
      }

      static public Sorting PatchSorting
      {
	        get{return m_sortpatch;}
          set{m_sortpatch = value;}
      }

      static public Sorting SizeSorting
      {
	        get{return m_sortsize;}
          set{m_sortsize = value;}
      }

      /// <summary>
      /// Read-only and derived. It is Enabled when any of the multifeed, patch or size sort values
      /// is nonzero, whatever that value is, and IntelligentSorting is not considered. It compares
      /// raw values with 0 rather than with Sorting.Disabled. For example, MultifeedSorting and
      /// SizeSorting at 0 with a nonzero PatchSorting gives Enabled.
      /// </summary>
      static public Sorting SimpleSorting
      {
            get
            {
                if(MultifeedSorting != 0 ||
                   PatchSorting != 0 ||
                   SizeSorting != 0)
                {
                    return Sorting.Enabled;
                }

                return Sorting.Disabled;
            }
      }
      #endregion public properties

      /// <summary>
      /// Must be called with a full job message before the properties describe the new job. Order
      /// matters: the previous BatchCountEnabled is captured before any read, and the UDDS
      /// sensitivity and length check are read before MultifeedEnabled is derived. The test and
      /// calibration flags are read before DiagnosticJob gates indexing. Positions are passed to
      /// GetMsgData without any length check here.
      /// </summary>
      static public void Init(byte[] data)
      {
        SystemManager.Trace(">>>JobSetup::Init");

        // The snapshot is taken before the reads below, because both the read at
        // BatchCountEnabledOffset and the indexing branches can change BatchCountEnabled.
        bool prevbatchcount = JobSetup.BatchCountEnabled;

        // Booleans are decoded two ways. Here and for most flags, only exactly 1 gives true, so 2
        // reads as false. PrintEndorsement, MultifeedRescan and DualStacking instead treat any
        // nonzero value as true.
        PrintingEnabled = (ExternalComm.GetMsgData(data, PrintingEnableOffset) == 1) ? true : false;
        SystemManager.Trace("PrintingEnabled = " + PrintingEnabled);
        PrinterIndexDigits = ExternalComm.GetMsgData(data, PrinterIndexDigitsOffset);
        SystemManager.Trace("PrinterIndexDigits = " + PrinterIndexDigits);
        // Enum casts take the raw value unchecked, so an out-of-range number becomes an unnamed
        // enum value and is traced as a number.
        DocumentHandling = (ADFHandling)ExternalComm.GetMsgData(data, StackingOffset);
        SystemManager.Trace("DocumentHandling = " + DocumentHandling);
        PlayPatchAlarm = (ExternalComm.GetMsgData(data, PatchAlarmOffset) == 1) ? true : false;
        SystemManager.Trace("PlayPatchAlarm = " + PlayPatchAlarm);
        Calibration = (CalibrationType)ExternalComm.GetMsgData(data, CalibrationTypeOffset);
        SystemManager.Trace("Calibration = " + JobSetup.Calibration);
        CountOnlyMode = (ExternalComm.GetMsgData(data, CountOnlyModeOffset) == 1) ? true : false;
        SystemManager.Trace("CountOnlyMode = " + CountOnlyMode);
        PrintTestEnabled = (ExternalComm.GetMsgData(data, PrintTestOffset) == 1) ? true : false;
        SystemManager.Trace("PrintTestEnabled = " + PrintTestEnabled);
        PatchTest = (PatchTestType)ExternalComm.GetMsgData(data, PatchTestOffset);
        SystemManager.Trace("PatchTestEnabled = " + PatchTest);
        UDDSSensorSensitivity = (eUDDSSensitivity)ExternalComm.GetMsgData(data, UDDSSensitivityOffset);
        SystemManager.Trace("UDDSSensorSensitivity = " + UDDSSensorSensitivity);
        MultifeedResponse = (EvteTo.MultifeedResponse)ExternalComm.GetMsgData(data, MultifeedResponseOffset);
        SystemManager.Trace("MultifeedResponse = " + MultifeedResponse);
        MultifeedLenghtCheckEnabled = (ExternalComm.GetMsgData(data, MultifeedLengthOffset) == 1) ? true : false;
        SystemManager.Trace("MultifeedLenghtCheckEnabled = " + MultifeedLenghtCheckEnabled);

        // Multifeed counts as enabled if either a UDDS sensitivity is set or the length check is
        // on; only both off disables it. For example, sensitivity None with a length-check value
        // of 1 still gives true.
        if(UDDSSensorSensitivity == eUDDSSensitivity.None &&
            !MultifeedLenghtCheckEnabled)
        {
          MultifeedEnabled = false;
        }
        else
        {
          MultifeedEnabled = true;
        }

        SystemManager.Trace("MultifeedEnabled = " + MultifeedEnabled);

        // The five sensor states are read together and traced on one line from left to right.
        UDDSSensorLeft = (UDDSSensorState)ExternalComm.GetMsgData(data, UDDSSensorLeftOffset);
        UDDSSensorLeftCenter = (UDDSSensorState)ExternalComm.GetMsgData(data, UDDSSensorLeftCenterOffset);
        UDDSSensorCenter = (UDDSSensorState)ExternalComm.GetMsgData(data, UDDSSensorCenterOffset);
        UDDSSensorRightCenter = (UDDSSensorState)ExternalComm.GetMsgData(data, UDDSSensorRightCenterOffset);
        UDDSSensorRight = (UDDSSensorState)ExternalComm.GetMsgData(data, UDDSSensorRightOffset);

        SystemManager.Trace("UDDS Sensors = " + UDDSSensorLeft + " " + UDDSSensorLeftCenter + " " + UDDSSensorCenter + " " + UDDSSensorRightCenter + " " + UDDSSensorRight);
        ScanType = (ScanType)ExternalComm.GetMsgData(data, ScanTypeOffset);
        SystemManager.Trace("ScanType = " + ScanType);

        PrintEndorsement = (ExternalComm.GetMsgData(data, PrintEndorsementOffset) == 0) ? false:true;
        SystemManager.Trace("Print Endorsement = " + PrintEndorsement);
        MultifeedRescan = (ExternalComm.GetMsgData(data, MultifeedRescanOffset) == 0) ? false:true;
        SystemManager.Trace("Multifeed Rescan = " + MultifeedRescan);

        // Image counts are stored exactly as read, with no range check.
        NumFrontImages = ExternalComm.GetMsgData(data, NumberOfImagesFrontOffset);
        NumRearImages = ExternalComm.GetMsgData(data, NumberOfImagesRearOffset);

        SystemManager.Trace(String.Format("Images Front = {0}, Rear = {1}",NumFrontImages,NumRearImages));

        DualStacking = (ExternalComm.GetMsgData(data, DualStackingOffset) == 0) ? false:true; 
        SystemManager.Trace("Dual Stacking = " + DualStacking);
        
        // Any of the SinglePage, MultiplePage or BatesStamp branches below forces this back to
        // false.
        BatchCountEnabled = (ExternalComm.GetMsgData(data, BatchCountEnabledOffset)== 1) ? true : false;
        SystemManager.Trace("Batch Count Enabled = " + BatchCountEnabled);

        PrintOnImageFront = (ExternalComm.GetMsgData(data, PrintOnImageFrontOffset) == 1) ? true:false;
        SystemManager.Trace("Print On Image Front = " + PrintOnImageFront);
        PrintOnImageRear = (ExternalComm.GetMsgData(data, PrintOnImageRearOffset) == 1) ? true:false;
        SystemManager.Trace("Print On Image Rear = " + PrintOnImageRear);
        
        IntelligentSorting = (Sorting)ExternalComm.GetMsgData(data, IntelligentSortingOffset);
        SystemManager.Trace("Intelligent Sorting = " + IntelligentSorting);

        MultifeedSorting = (Sorting)ExternalComm.GetMsgData(data, SortMultifeedEnableOffset);
        SystemManager.Trace("Mulitfeed Sorting = " + MultifeedSorting);

        PatchSorting = (Sorting)ExternalComm.GetMsgData(data, SortPatchEnableOffset);
        SystemManager.Trace("Patch Sorting = " + PatchSorting);

        SizeSorting = (Sorting)ExternalComm.GetMsgData(data, SortLengthEnableOffset);
        SystemManager.Trace("Length Sorting = " + SizeSorting);
        
        // Any patch test, calibration, print test or count-only mode marks the job as diagnostic,
        // which skips all indexing setup below.
        if(PatchTest != PatchTestType.None || Calibration != CalibrationType.NoCalibration || PrintTestEnabled == true
            || CountOnlyMode == true)
        {
          DiagnosticJob = true;
        }
        else
        {
          DiagnosticJob = false;
        }
        
        // Gated on Settings.PatchDetectionSource, not this class's PatchDetectionSource property,
        // which Init never assigns. When the block is skipped, the format, templates, padding,
        // IndexingDocument and IndexingSheet keep whatever the previous Init left.
        if(Settings.PatchDetectionSource != PatchDetectionSource.NoPatchDetection && DiagnosticJob == false)
        {
          m_IndexingFormat = (IndexingFormat)ExternalComm.GetMsgData(data, IndexingFormatOffset);
          SystemManager.Trace("Indexing Format = " + m_IndexingFormat);
	  
		      // SinglePage uses fixed templates and padding, turns batch counting off, and builds
		      // the starting address from the document number with sheet 0. For IndexingDocument
		      // 42, Settings.NextImageAddress becomes .42.0.
		      if(m_IndexingFormat == EvteTo.IndexingFormat.SinglePage)
		      {
			      IndexingDocument = (int)ExternalComm.GetMsgData(data, IndexingDocumentOffset);

			      IATemplateA = "F";
			      IATemplateB = "222222222";
			      IATemplateC = "111111111";
			      IATemplateD = "";
			      BatchCountEnabled = false;
			      IAPadding = EvteTo.IAPadding.SuppressLeadingZeros;
			      string sIA = "."+IndexingDocument+".0.";
			      Settings.NextImageAddress = sIA;

			      SystemManager.Trace("Starting IA = " + sIA);
          }
		      else if(m_IndexingFormat == EvteTo.IndexingFormat.MultiplePage)
		      {
			      // MultiplePage also reads the sheet number; document 42 with sheet 3 gives
			      // .42.3. as the starting address.
			      IndexingDocument = (int)ExternalComm.GetMsgData(data, IndexingDocumentOffset);
			      IndexingSheet = (int)ExternalComm.GetMsgData(data, IndexingSheetOffset);

			      IATemplateA = "F";
			      IATemplateB = "222222222";
			      IATemplateC = "111111111";
			      IATemplateD = "";
			      BatchCountEnabled = false;
			      IAPadding = EvteTo.IAPadding.SuppressLeadingZeros;
			      string sIA = "."+IndexingDocument+"."+IndexingSheet+".";
			      Settings.NextImageAddress = sIA;

			      SystemManager.Trace("Starting IA = " + sIA);
		      }
		      else if(m_IndexingFormat == EvteTo.IndexingFormat.BatesStamp)
		      {
			      // Gives the same starting address as SinglePage: the document number followed by
			      // sheet 0.
			      IndexingDocument = (int)ExternalComm.GetMsgData(data, IndexingDocumentOffset);

			      IATemplateA = "F";
			      IATemplateB = "222222222";
			      IATemplateC = "111111111";
			      IATemplateD = "";
			      BatchCountEnabled = false;
			      IAPadding = EvteTo.IAPadding.SuppressLeadingZeros;
			      BatchCountEnabled = false;
			      string sIA = "."+IndexingDocument+".0.";
			      Settings.NextImageAddress = sIA;

			      SystemManager.Trace("Starting IA = " + sIA);
		      }
		      else if(m_IndexingFormat == EvteTo.IndexingFormat.ImageAddress)
		      {
			      // ImageAddress takes everything from the message instead of fixed values. The
			      // batch count and level go to Settings, the starting address is a 60-character
			      // field and each template an 18-character field, with NUL characters stripped so
			      // that shorter text carries no padding. BatchCountEnabled keeps the value read
			      // earlier.
			      Settings.IABatchCount = (uint)ExternalComm.GetMsgData(data, BatchCountOffset);
			      SystemManager.Trace("Batch Count = " + Settings.IABatchCount);
			      Settings.NextImageAddressLevel = (uint)ExternalComm.GetMsgData(data, BatchCountLevelOffset);
			      SystemManager.Trace("Batch level = " + Settings.NextImageAddressLevel);
			      string sIA = Utils.GetStringFromByteArray(data, StartingImageAddressOffset, 60).Replace("\0","");
			      Settings.NextImageAddress = Utils.GetStringFromByteArray(data, StartingImageAddressOffset, 60).Replace("\0","");
			      SystemManager.Trace("Starting IA = " + sIA);
			      m_IAPadding = (IAPadding)ExternalComm.GetMsgData(data, IAPaddingOffset);
			      SystemManager.Trace("IA Padding = " + m_IAPadding);
			      m_sIATemplateA = Utils.GetStringFromByteArray(data, IATemplateAOffset, 18).Replace("\0","");
			      SystemManager.Trace("IA Template A = " + m_sIATemplateA);
			      m_sIATemplateB = Utils.GetStringFromByteArray(data, IATemplateBOffset, 18).Replace("\0","");
			      SystemManager.Trace("IA Template B = " + m_sIATemplateB);
			      m_sIATemplateC = Utils.GetStringFromByteArray(data, IATemplateCOffset, 18).Replace("\0","");
			      SystemManager.Trace("IA Template C = " + m_sIATemplateC);
			      m_sIATemplateD = Utils.GetStringFromByteArray(data, IATemplateDOffset, 18).Replace("\0","");
			      SystemManager.Trace("IA Template D = " + m_sIATemplateD);
		      }
          
          // Settings are written only when the format differs from the last one stored, so
          // repeated jobs with the same format skip WriteSettings. A format that matches none of
          // the four branches is still stored here.
          if(m_IndexingFormat != Settings.LastIndexingFormat)
          {
            Settings.LastIndexingFormat = m_IndexingFormat;
            Settings.WriteSettings();
          }
        }

        // Check if batch counting was changed
        if(JobSetup.BatchCountEnabled == prevbatchcount)
        {
          JobSetup.BatchCountingChanged = false;
        }
        else
        {
          // This is true whenever the final value differs from the snapshot. For example, if batch
          // counting was on before and the message enables it again, SinglePage indexing forces it
          // off, so the change is reported.
          JobSetup.BatchCountingChanged = true;
        }

        // Read on every Init outside the indexing gate, so it is refreshed even for diagnostic
        // jobs.
        IDPSensitivity = (IDPSensitivity)ExternalComm.GetMsgData(data, IDPSensitivityOffset);
        SystemManager.Trace("Intelligent Document Protection = " + IDPSensitivity);

        SystemManager.Trace("<<<JobSetup::Init");

      } 
    
  } // JobSetup class
}
