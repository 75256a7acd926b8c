// Stand-in for the RFID reader and its vendor driver (NorthernApex.RFID.ThingMagic). The reader's port name or
// USB serial number is the path of a text file that lists the tags in its field, one line each: EPC hex, TID hex.
// A read returns those tags, with the TID as the tag data; WriteTagData writes a new EPC into the one line whose
// TID its select filter matches. A missing file is a port that is not listening.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using NorthernApex.FTDI;
using NorthernApex.RFID.EPCglobal.TDS;
using NorthernApex.RFID.ThingMagic.C1G2;
using NorthernApex.Utility;

namespace NorthernApex.RFID.ThingMagic
{
    public enum RegionCodes { UNSPEC, NA }
    public enum ReaderConfigCode { RESTORE_FACTORY_SETTINGS, SET_POWER_MODE_FULL }
    public enum ProtocolValue { TAG_OP_PROTOCOL_GEN2 }
    public enum ProtocolParam { GEN2_SESSION, GEN2_Q, GEN2_TARGET, GEN2_TAG_ENCODING }
    public enum ReaderStatus { NO_ERROR, NO_TAGS_FOUND, NOT_LISTENING, WRITE_FAILED }
    public enum AntennaSelection { CONFIGURED_LIST }

    [Flags]
    public enum MetaDataFlags { READ = 1, DATA = 2 }

    [Flags]
    public enum Antennas { Antenna1 = 1, All = 0xF }

    public class ReaderInformation
    {
        public string SerialNumber { get; internal set; }
    }

    public class MercuryComm
    {
        private const double MIN_POWER_DBM = 5.0;
        private const double MAX_POWER_DBM = 30.0;

        private string _Path;
        private ReaderStatus _Status;
        private readonly List<RFIDTag> _Buffer = new List<RFIDTag>();
        private RegionCodes _Region = RegionCodes.NA;
        private ushort _ReadPower;
        private Antennas _ReadAntennas;
        private bool _FullPowerMode;
        private readonly Dictionary<ProtocolParam, byte?> _Gen2Params = new Dictionary<ProtocolParam, byte?>();

        public MercuryComm()
        {
            ReaderInfo = new ReaderInformation();
        }

        public ReaderInformation ReaderInfo { get; private set; }

        public string SerialNumber
        {
            get { return _Path == null ? null : Path.GetFileName(_Path); }
        }

        public void OpenSerialConnection(string ComPort)
        {
            OpenSerialConnection(ComPort, 115200);
        }

        public void OpenSerialConnection(string ComPort, int BaudRate)
        {
            _Path = File.Exists(ComPort) ? Path.GetFullPath(ComPort) : null;
        }

        public void OpenUSBConnection(FTDIUSBConnection Device)
        {
            OpenSerialConnection(Device.SerialNumber, Device.BaudRate);
        }

        public void CloseConnection()
        {
            _Path = null;
        }

        public bool IsTransportListening()
        {
            return _Path != null && File.Exists(_Path);
        }

        public ReaderStatus GetStatus()
        {
            return _Status;
        }

        public bool SetBaudRate(int BaudRate)
        {
            return Answer();
        }

        public double ReadMinimumPower()
        {
            return MIN_POWER_DBM;
        }

        public double ReadMaximumPower()
        {
            return MAX_POWER_DBM;
        }

        public bool GetRegionCode(ref RegionCodes Code)
        {
            Code = _Region;
            return Answer();
        }

        public bool SetRegionCode(RegionCodes Code)
        {
            _Region = Code;
            return Answer();
        }

        /// <summary>Sets the read and the write power, in hundredths of a dBm; the stand-in keeps only the read power.</summary>
        public bool SetTxPower(int Power_cdBm)
        {
            _ReadPower = (ushort)Power_cdBm;
            return Answer();
        }

        public bool SetReadTxPower(ushort Power_cdBm)
        {
            _ReadPower = Power_cdBm;
            return Answer();
        }

        public bool SetWriteTxPower(ushort Power_cdBm)
        {
            return Answer();
        }

        public bool SetAntenna(Antennas ReadAntennas, Antennas WriteAntennas)
        {
            _ReadAntennas = ReadAntennas;
            return Answer();
        }

        public bool SetProtocolParam(ProtocolValue Protocol, byte Param, byte? Option, byte? Value)
        {
            _Gen2Params[(ProtocolParam)Param] = Value ?? Option;
            return Answer();
        }

        public bool SetReaderConfiguration(ReaderConfigCode Code, int Value)
        {
            if (Code == ReaderConfigCode.RESTORE_FACTORY_SETTINGS)
            {
                _ReadPower = 0;
                _ReadAntennas = Antennas.All;
                _FullPowerMode = false;
                _Gen2Params.Clear();
            }
            else
            {
                _FullPowerMode = true;
            }
            return Answer();
        }

        public bool GetTemp(ref byte DegreesC)
        {
            DegreesC = 25;
            return Answer();
        }

        public bool ReadReaderInformation()
        {
            ReaderInfo.SerialNumber = SerialNumber;
            return Answer();
        }

        public bool ReadyTagBuffer()
        {
            _Buffer.Clear();
            return Answer();
        }

        public bool ReadTagMultiple(ushort Timeout_ms, ref byte TagCount)
        {
            return ReadTagMultiple(AntennaSelection.CONFIGURED_LIST, MemoryBank.TID, 0, 1, Timeout_ms, ref TagCount);
        }

        /// <summary>Listens for the whole read window, then buffers the tags of the field.</summary>
        public bool ReadTagMultiple(AntennaSelection Selection, MemoryBank Bank, uint Address, byte Antenna, ushort Timeout_ms, ref byte TagCount)
        {
            if (!Answer())
            {
                return false;
            }
            Thread.Sleep(Timeout_ms);
            _Buffer.Clear();
            foreach (string line in File.ReadAllLines(_Path))
            {
                string[] fields = Fields(line);
                if (fields != null)
                {
                    _Buffer.Add(new RFIDTag(new EPCMemory(Words(fields[0])), Words(fields[1])));
                }
            }
            TagCount = (byte)_Buffer.Count;
            _Status = _Buffer.Count > 0 ? ReaderStatus.NO_ERROR : ReaderStatus.NO_TAGS_FOUND;
            return _Buffer.Count > 0;
        }

        public bool GatherTagObjects(MetaDataFlags Flags, ref List<RFIDTag> Tags)
        {
            Tags = new List<RFIDTag>(_Buffer);
            _Buffer.Clear();
            return true;
        }

        public bool RemainingReadsInTagBuffer(ref int Count)
        {
            Count = _Buffer.Count;
            return true;
        }

        /// <summary>Writes Data from word Address of the bank into the one tag that the filter selects.</summary>
        public bool WriteTagData(uint AccessPassword, MemoryBank Bank, uint Address, SelectFilter Filter, ushort[] Data, int Timeout_ms)
        {
            if (!Answer())
            {
                return false;
            }
            string[] lines = File.ReadAllLines(_Path);
            string[][] fields = lines.Select(Fields).ToArray();
            int[] selected = Enumerable.Range(0, lines.Length)
                .Where(i => fields[i] != null && Filter.Matches(Words(fields[i][1])))
                .ToArray();
            // Only the EPC bank is held; its words 0 and 1 are the CRC and the PC, the EPC starts at word 2.
            if (Bank != MemoryBank.EPC || Address < 2 || selected.Length != 1)
            {
                _Status = ReaderStatus.WRITE_FAILED;
                return false;
            }
            string line = lines[selected[0]].TrimStart();
            string oldEpc = fields[selected[0]][0];
            List<ushort> epc = Words(oldEpc).ToList();
            int start = (int)Address - 2;
            while (epc.Count < start + Data.Length)
            {
                epc.Add(0);
            }
            for (int i = 0; i < Data.Length; i++)
            {
                epc[start + i] = Data[i];
            }
            lines[selected[0]] = ArrayEx.AsString(epc.ToArray(), "", "") + line.Substring(oldEpc.Length);
            File.WriteAllLines(_Path, lines);
            _Status = ReaderStatus.NO_ERROR;
            return true;
        }

        private bool Answer()
        {
            _Status = IsTransportListening() ? ReaderStatus.NO_ERROR : ReaderStatus.NOT_LISTENING;
            return _Status == ReaderStatus.NO_ERROR;
        }

        /// <summary>The EPC and the TID of a field file's line; null for a blank line or a comment.</summary>
        private static string[] Fields(string Line)
        {
            string[] fields = Line.Split(new[] { ',', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            return fields.Length >= 2 && !fields[0].StartsWith("#") ? fields : null;
        }

        private static ushort[] Words(string Hex)
        {
            return Enumerable.Range(0, Hex.Length / 4)
                .Select(i => ushort.Parse(Hex.Substring(i * 4, 4), NumberStyles.HexNumber))
                .ToArray();
        }
    }
}

namespace NorthernApex.RFID.ThingMagic.C1G2
{
    using NorthernApex.RFID.EPCglobal.TDS;
    using NorthernApex.Utility;

    public enum Session { S0, S1, S2, S3 }
    public enum Target { A, B }
    public enum MemoryBank { RESERVED, EPC, TID }
    public enum SelectContents { GEN2_USER_MEMORY }
    public enum AccessStatus { SUCCESS }
    public enum ErrorCodes { NO_ERROR }
    public enum WriteResult { NOT_WRITTEN }

    public class RFIDTag
    {
        public RFIDTag(EPCEncoding EPCData, ushort[] TagData)
        {
            this.EPCData = EPCData;
            this.TagData = TagData;
        }

        public EPCEncoding EPCData { get; private set; }

        public ushort[] TagData { get; private set; }

        public string EPCString
        {
            get { return EPCData.ToString(); }
        }

        public string TID
        {
            get { return ArrayEx.AsString(TagData, "", ""); }
        }
    }

    /// <summary>Selects the tags whose data holds the mask's bits from the bit pointer on.</summary>
    public class SelectFilter
    {
        private readonly bool _Invert;
        private readonly int _BitPointer;
        private readonly int _BitLength;
        private readonly byte[] _Mask;

        public SelectFilter(SelectContents Contents, bool Invert, bool Truncate, int BitPointer, int BitLength, byte[] Mask)
        {
            _Invert = Invert;
            _BitPointer = BitPointer;
            _BitLength = BitLength;
            _Mask = Mask;
        }

        internal bool Matches(ushort[] Words)
        {
            // A mask shorter than its bit length, or data that ends before it, selects nothing.
            if (_Mask == null || _Mask.Length * 8 < _BitLength || Words.Length * 16 < _BitPointer + _BitLength)
            {
                return false;
            }
            for (int bit = 0; bit < _BitLength; bit++)
            {
                int position = _BitPointer + bit;
                int tagBit = (Words[position / 16] >> (15 - position % 16)) & 1;
                int maskBit = (_Mask[bit / 8] >> (7 - bit % 8)) & 1;
                if (tagBit != maskBit)
                {
                    return _Invert;
                }
            }
            return !_Invert;
        }
    }
}
