/*
 * Each class builds one command message for the machine controller. The constructor fixes cmd_code
 * and size_in_bytes and captures any arguments, and GetSizeInBytes reports how many bytes the
 * caller's array needs. Serialize then writes the fields in order through AddMessageData, which
 * advances index by ref. Every message starts with the same 8-byte header, cmd_code then
 * size_in_bytes. The constant returned by GetSizeInBytes matches the size_in_bytes set in each
 * constructor, so the two must change together. Some messages read JobOverrides, Settings or
 * SystemManager instead of arguments, so what they send depends on when that code runs.
 */
using System;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using EvteTo;

namespace EvteTo
{
    #region UDDS Sensor Messages

    /// <summary>
    /// Sends the five UDDS sensor settings after the header, ordered left, left-center, center,
    /// right-center, right. The values are read from JobOverrides in Serialize, not in the
    /// constructor, so a message built before the overrides change still sends the newer values.
    /// </summary>
    class UDDSSensorSelectMessage : Message
    {
        public UDDSSensorSelectMessage()
            : base()
        {
            cmd_code = (UInt32)ScannerMessage.UDDSSensorSelect;
            size_in_bytes = 48;
        }
 
        public override int GetSizeInBytes()
        {
            UInt32 size = 48; // cmd_code, size_in_bytes
            return (int)size;
        }

        public override void Serialize(byte[] array)
        {
            UInt32 index = 0;

            /*-------------------------*/
            /*-------- Header ---------*/
            /*-------------------------*/       

            AddMessageData( array, ref index, cmd_code );
            AddMessageData( array, ref index, size_in_bytes );
            AddMessageData( array, ref index, (UInt32)JobOverrides.UDDSSensorLeft );
            AddMessageData( array, ref index, (UInt32)JobOverrides.UDDSSensorLeftCenter );
            AddMessageData( array, ref index, (UInt32)JobOverrides.UDDSSensorCenter );
            AddMessageData( array, ref index, (UInt32)JobOverrides.UDDSSensorRightCenter );
            AddMessageData( array, ref index, (UInt32)JobOverrides.UDDSSensorRight );
        }
    }
    #endregion

    #region ResetPerformanceMeterMessage

    class ResetPerformanceMeterMessage : Message
    {
        private int m_meter;
        public ResetPerformanceMeterMessage(int a_meter)
            : base()
        {
            cmd_code = (UInt32)ScannerMessage.ResetPerformanceMeter;
            size_in_bytes = 12;
            m_meter = a_meter;
        }

        public override int GetSizeInBytes()
        {
            UInt32 size = 12; // cmd_code, size_in_bytes, meter
            return (int)size;
        }

        public override void Serialize( byte[] array )
        {
            UInt32 index = 0;

            AddMessageData( array, ref index, cmd_code );
            AddMessageData( array, ref index, size_in_bytes );
            // The (uint) cast keeps the bit pattern of the int, so a meter of -1 is sent as
            // 4294967295. The same holds for every int field cast this way below.
            AddMessageData( array, ref index, (uint)m_meter );
        }
    }
    #endregion
    #region RequestPerformanceMeters

    /// <summary>
    /// Overrides neither GetSizeInBytes nor Serialize, so both come from Message. Only the 8-byte
    /// header fields are set here.
    /// </summary>
    class RequestPerformanceMeters : Message
    {
        public RequestPerformanceMeters()
            : base()
        {
            cmd_code = (UInt32)ScannerMessage.GetPerformanceMeterReq;
            size_in_bytes = 8;
        }
    }
    #endregion
    #region GetLogResponseMessage

    class GetLogResponseMessage : Message
    {
        byte[] m_logData;
        /// <summary>
        /// Takes a snapshot of the log at construction. It asks SystemManager for the length,
        /// allocates that many bytes and fills them through GetLog. The total size is the length
        /// plus the 8-byte header, so a 1000-byte log gives 1008.
        /// </summary>
        public GetLogResponseMessage()
            : base()
        {
            int len = 0;
            cmd_code = (UInt32)ScannerMessage.GetLogResponse;
            len = SystemManager.GetLogSize();
            size_in_bytes = (UInt32)(len + 8);
            m_logData = new byte[len];
            SystemManager.GetLog(ref m_logData);
        }

        public override int GetSizeInBytes()
        {
            int size = (int)size_in_bytes;
            return (int)size;
        }

        public override void Serialize(byte[] array)
        {
            UInt32 index = 0;

            AddMessageData(array, ref index, cmd_code);
            AddMessageData(array, ref index, size_in_bytes);
            // The log bytes start at offset 8, copied directly instead of through AddMessageData.
            // The buffer is then released, so each instance can be serialized only once.
            System.Array.Copy(m_logData, 0, array, index, m_logData.Length);
            m_logData = null;
        }
    }
    #endregion

    #region RescanMessage

    class RescanMessage : Message
    {
        private int m_acceptImage;

        /// <summary>
        /// Sent under the USERINPUT command code. The accept value passes through unchanged, with
        /// no mapping in this class.
        /// </summary>
        public RescanMessage(int a_AcceptImage)
            : base()
        {
            cmd_code = (UInt32)ScannerMessage.Rescan;
            size_in_bytes = 12;
            m_acceptImage = a_AcceptImage;
        }

        public override int GetSizeInBytes()
        {
            UInt32 size = 12; // cmd_code, size_in_bytes
            return (int)size;
        }

        public override void Serialize(byte[] array)
        {
            UInt32 index = 0;

            AddMessageData(array, ref index, cmd_code);
            AddMessageData(array, ref index, size_in_bytes);
            AddMessageData(array, ref index, (uint)m_acceptImage);
        }
    }
    #endregion

    #region DualStacking Override Message

    class DualStackingOverride : Message
    {
        private int m_Override;

        /// <summary>
        /// Sends the override value as a third 4-byte field, making 12 bytes in all.
        /// </summary>
        public DualStackingOverride(int a_Override)
            : base()
        {
            cmd_code = (UInt32)ScannerMessage.DualStackingOverride;
            size_in_bytes = 12;
            m_Override = a_Override;
        }

        public override int GetSizeInBytes()
        {
            UInt32 size = 12; // cmd_code, size_in_bytes
            return (int)size;
        }

        public override void Serialize(byte[] array)
        {
            UInt32 index = 0;

            AddMessageData(array, ref index, cmd_code);
            AddMessageData(array, ref index, size_in_bytes);
            AddMessageData(array, ref index, (uint)m_Override);
        }
    }
    #endregion

    #region DualStacking Message

    class DualStackingMessage : Message
    {
        private DualStacking m_DualStacking;

        public DualStackingMessage(DualStacking a_DualStacking)
            : base()
        {
            cmd_code = (UInt32)ScannerMessage.DualStackingCmd;
            size_in_bytes = 12;
            m_DualStacking = a_DualStacking;
        }

        public override int GetSizeInBytes()
        {
            UInt32 size = 12; // cmd_code, size_in_bytes
            return (int)size;
        }

        public override void Serialize(byte[] array)
        {
            UInt32 index = 0;

            AddMessageData(array, ref index, cmd_code);
            AddMessageData(array, ref index, size_in_bytes);
            // The DualStacking value is cast to byte, so the AddMessageData overload taking a byte
            // is the one chosen here.
            AddMessageData(array, ref index, (byte)m_DualStacking);
        }
    }
    #endregion

    #region FileUpload Message

    class FileUploadMessage : Message
    {
        private string m_file;

        /// <summary>
        /// Values 0 to 3 select sAlterationFileIn, sAlterationFileOut, sIpbOverrideFile and
        /// sScbOverrideFile in that order. Any other value matches no case and leaves m_file unset.
        /// </summary>
        public FileUploadMessage(int file)
            : base()
        {
            cmd_code = (UInt32)ScannerMessage.FileUploadCmd;
            size_in_bytes = 140;
            switch (file)
            {
                case 0: m_file = ParameterFile.sAlterationFileIn; break;
                case 1: m_file = ParameterFile.sAlterationFileOut; break;
                case 2: m_file = ParameterFile.sIpbOverrideFile; break;
                case 3: m_file = ParameterFile.sScbOverrideFile; break;
            }
        }

        public override int GetSizeInBytes()
        {
            UInt32 size = 140; // cmd_code, size_in_bytes
            return (int)size;
        }

        public override void Serialize(byte[] array)
        {
            UInt32 index = 0;

            AddMessageData(array, ref index, cmd_code);
            AddMessageData(array, ref index, size_in_bytes);
            // The length is in bytes, not characters, because BigEndianUnicode uses two bytes per
            // UTF-16 unit. A 7-character name gives 14, and its bytes follow from offset 12.
            AddMessageData(array, ref index, (uint)((int)m_file.Length * 2)); // length of string

            byte[] bJobName = System.Text.Encoding.BigEndianUnicode.GetBytes(m_file);
            System.Array.Copy(bJobName, 0, array, index, bJobName.Length);
        }
    }
    #endregion

    #region OmitPatch Message

    class OmitPatchMessage : Message
    {
        private bool m_blOmitSelected;

        public OmitPatchMessage(bool a_blIsSelected)
            : base()
        {
            cmd_code = (UInt32)ScannerMessage.OmitPatch;
            size_in_bytes = 12; // cmd_code, size_in_bytes, omit selected
            m_blOmitSelected = a_blIsSelected;
        }

        public override int GetSizeInBytes()
        {
            UInt32 size = 12; // cmd_code, size_in_bytes
            return (int)size;
        }

        public override void Serialize(byte[] array)
        {
            UInt32 index = 0;

            AddMessageData(array, ref index, cmd_code);
            AddMessageData(array, ref index, size_in_bytes);
            // Convert.ToUInt32 turns true into 1 and false into 0.
            AddMessageData(array, ref index, Convert.ToUInt32(m_blOmitSelected));
        }
    }

    #endregion

    #region IncrementImageAddressMessage

    class IncrementImageAddressMessage : Message
    {
        private uint m_u32level;

        /// <summary>
        /// The level passes through unchanged, since Convert.ToUInt32 on a uint returns the same
        /// value.
        /// </summary>
        public IncrementImageAddressMessage(uint a_u32Level)
            : base()
        {
            cmd_code = (UInt32)ScannerMessage.IncrementImageAddress;
            size_in_bytes = 12; // cmd_code, size_in_bytes, level
            m_u32level = a_u32Level;
        }

        public override int GetSizeInBytes()
        {
            UInt32 size = 12; // cmd_code, size_in_bytes
            return (int)size;
        }

        public override void Serialize(byte[] array)
        {
            UInt32 index = 0;

            AddMessageData(array, ref index, cmd_code);
            AddMessageData(array, ref index, size_in_bytes);
            AddMessageData(array, ref index, Convert.ToUInt32(m_u32level));
        }
    }
    #endregion

    #region EndBatchMessage

    /// <summary>
    /// A header-only message of 8 bytes. Serialize writes cmd_code and size_in_bytes and nothing
    /// else.
    /// </summary>
    class EndBatchMessage : Message
    {
        public EndBatchMessage()
            : base()
        {
            cmd_code = (UInt32)ScannerMessage.EndOfBatch;
            size_in_bytes = 8; // cmd_code, size_in_bytes            
        }

        public override int GetSizeInBytes()
        {
            UInt32 size = 8; // cmd_code, size_in_bytes
            return (int)size;
        }

        public override void Serialize(byte[] array)
        {
            UInt32 index = 0;

            AddMessageData(array, ref index, cmd_code);
            AddMessageData(array, ref index, size_in_bytes);
        }
    }
    #endregion

    #region ExitToggleStackPatch Message

    class ExitStackTogglePatch : Message
    {
        private int m_u32Patch;

        public ExitStackTogglePatch(int a_u32Patch)
            : base()
        {
            cmd_code = (UInt32)ScannerMessage.DualStackingTogglePatchCmd;
            size_in_bytes = 16; // cmd_code, size_in_bytes, exittogglestackenable and patch
            m_u32Patch = a_u32Patch;
        }

        public override int GetSizeInBytes()
        {
            UInt32 size = 16; // cmd_code, size_in_bytes
            return (int)size;
        }

        public override void Serialize(byte[] array)
        {
            UInt32 index = 0;

            AddMessageData(array, ref index, cmd_code);
            AddMessageData(array, ref index, size_in_bytes);
            // The flag is derived from the patch: 1 when the patch is nonzero, otherwise 0, and
            // the patch itself follows. Patch 3 sends 1 then 3, and patch 0 sends 0 then 0.
            AddMessageData(array, ref index, Convert.ToUInt32(m_u32Patch != 0));
            AddMessageData(array, ref index, (uint)m_u32Patch);
        }
    }

    #endregion

    #region GetDiverterPositionMessage

    class GetDiverterPositionMessage : Message
    {
        private int m_u32Diverter;
        public GetDiverterPositionMessage(int a_u32Diverter)
            : base()
        {
            cmd_code = (UInt32)ScannerMessage.GetDiverterPosition;
            size_in_bytes = 12; // cmd_code, size_in_bytes, diverter
            m_u32Diverter = a_u32Diverter;
        }

        public override int GetSizeInBytes()
        {
            UInt32 size = 12; // cmd_code, size_in_bytes
            return (int)size;
        }

        public override void Serialize(byte[] array)
        {
            UInt32 index = 0;

            AddMessageData(array, ref index, cmd_code);
            AddMessageData(array, ref index, size_in_bytes);
            // The diverter number is the only field after the header.
            AddMessageData(array, ref index, (uint)m_u32Diverter);
        }
    }

    #endregion

    #region SetDiverterPosition message

    class SetDiverterPositionMessage : Message
    {
        private int m_u32Diverter;
        private int m_u32Position;

        public SetDiverterPositionMessage(int a_u32Diverter, int a_u32Position)
            : base()
        {
            cmd_code = (UInt32)ScannerMessage.SetDiverterPosition;
            size_in_bytes = 16; // cmd_code, size_in_bytes, diverter, position
            m_u32Diverter = a_u32Diverter;
            m_u32Position = a_u32Position;
        }

        public override int GetSizeInBytes()
        {
            UInt32 size = 16; // cmd_code, size_in_bytes
            return (int)size;
        }

        public override void Serialize(byte[] array)
        {
            UInt32 index = 0;

            // Field order is diverter and then position, each as a 4-byte value after the header,
            // giving 16 bytes.
            AddMessageData(array, ref index, cmd_code);
            AddMessageData(array, ref index, size_in_bytes);
            AddMessageData(array, ref index, (uint)m_u32Diverter);
            AddMessageData(array, ref index, (uint)m_u32Position);
        }

    }
    #endregion

    #region PrintCountAdjust Message

    class PrintCountAdjustMessage : Message
    {
        private int m_u32AdjustedPrintCount;
        public PrintCountAdjustMessage(int a_u32AdjustedPrintCount)
            : base()
        {
            cmd_code = (UInt32)ScannerMessage.PrintCountAdjust;
            size_in_bytes = 12; // cmd_code, size_in_bytes, adjusted print count
            m_u32AdjustedPrintCount = a_u32AdjustedPrintCount;
        }

        public override int GetSizeInBytes()
        {
            UInt32 size = 12; // cmd_code, size_in_bytes
            return (int)size;
        }

        public override void Serialize(byte[] array)
        {
            UInt32 index = 0;

            AddMessageData(array, ref index, cmd_code);
            AddMessageData(array, ref index, size_in_bytes);
            // The adjusted count is sent as is; a negative count wraps as described for the meter
            // field.
            AddMessageData(array, ref index, (uint)m_u32AdjustedPrintCount);
        }
    }

    #endregion

    #region UpdateIADataMessage

    class UpdateIADataMessage : Message
    {
        public UpdateIADataMessage()
            : base()
        {
            cmd_code = (UInt32)ScannerMessage.UpdateIAData;

            size_in_bytes = 76;// cmd_code, size_in_bytes
        }

        public override int GetSizeInBytes()
        {
            UInt32 size = 76; // cmd_code, size_in_bytes
            return (int)size;
        }

        /// <summary>
        /// Writes the header, then the byte length of Settings.NextImageAddress (characters times
        /// 2), then its big-endian UTF-16 bytes from offset 12. Index then jumps to 72, so
        /// IABatchCount always fills bytes 72 to 75 whatever the address length. For "A0001", the
        /// length is 10, the text fills bytes 12 to 21 and bytes 22 to 71 keep what the array held.
        /// </summary>
        public override void Serialize(byte[] array)
        {
            UInt32 index = 0;

            AddMessageData(array, ref index, cmd_code);
            AddMessageData(array, ref index, size_in_bytes);
            UInt32 length = (UInt32)(Settings.NextImageAddress.Length * 2);
            AddMessageData(array, ref index, length);
            
            byte[] text = System.Text.Encoding.BigEndianUnicode.GetBytes(Settings.NextImageAddress);
            Array.Copy(text, 0, array, index, text.Length );

            index = 72;
            AddMessageData(array, ref index, (UInt32)Settings.IABatchCount);
        }
    }

    #endregion

    #region GetStapleDetectionMessage

    /// <summary>
    /// Serialize is not overridden and comes from Message. Only the size is fixed here, at the
    /// 8-byte header.
    /// </summary>
    class GetStapleDetectionMessage : Message
    {
        public GetStapleDetectionMessage()
            : base()
        {
            cmd_code = (UInt32)ScannerMessage.GetStapleDetection;
            size_in_bytes = 8;
        }

        public override int GetSizeInBytes()
        {
            UInt32 size = 8;
            return (int)size;
        }
    }
    #endregion

    #region SetStapleDetectionMessage

    class SetStapleDetectionMessage : Message
    {
        private UInt32 m_u32StapleDetectionEnabled;

        /// <summary>
        /// The enabled value is stored and sent as a UInt32 with no conversion, giving a 12-byte
        /// message.
        /// </summary>
        public SetStapleDetectionMessage(UInt32 a_u32StapleDetectionEnabled)
            : base()
        {
            cmd_code = (UInt32)ScannerMessage.SetStapleDetection;
            size_in_bytes = 8 + 4;// cmd_code, size_in_bytes, u32StapleDetectionEnabled
            m_u32StapleDetectionEnabled = a_u32StapleDetectionEnabled;
        }

        public override int GetSizeInBytes()
        {
            UInt32 size = 12; // cmd_code, size_in_bytes, m_u32StapleDetectionEnabled
            return (int)size;
        }

        public override void Serialize(byte[] array)
        {
            UInt32 index = 0;

            AddMessageData(array, ref index, cmd_code);
            AddMessageData(array, ref index, size_in_bytes);
            AddMessageData(array, ref index, m_u32StapleDetectionEnabled);

        }

    }
    #endregion

}
