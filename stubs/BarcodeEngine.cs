// Stand-in for the barcode scanner SDK (NorthernApex.Zebra.BarcodeEngine): one scanner, whose scans are the
// lines of standard input. The end of the input is the scanner being unplugged.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace NorthernApex.Zebra.BarcodeEngine
{
    public enum USBHostMode { Snapi, LINEAR_TYPE_A }

    public class BarcodeScanData
    {
        public BarcodeScanData(string Data)
        {
            this.Data = Data;
        }

        public string Data { get; private set; }
    }

    public class scanner
    {
        public int ScannerID;
        public string ModelNumber;
        public string serialnumber;
        public Guid GUID;
        internal bool Enabled = true;
    }

    public class BarcodeEngine
    {
        public delegate void BarcodeReadDelegate(scanner Scanner, BarcodeScanData ScanData);
        public delegate void ScannerConnectionChangeDelegate(scanner Scanner, bool Arrived);

        public event BarcodeReadDelegate BarcodeRead;
        public event ScannerConnectionChangeDelegate ScannerConnectionChange;

        private readonly List<scanner> _Scanners = new List<scanner>();
        private scanner _Selected;

        public int ScannerCount
        {
            get { lock (_Scanners) { return _Scanners.Count; } }
        }

        public IEnumerable<scanner> Scanners
        {
            get { lock (_Scanners) { return _Scanners.ToArray(); } }
        }

        /// <summary>Attaches the scanner on standard input; returns the number of scanners.</summary>
        public int Open()
        {
            scanner input = new scanner { ScannerID = 1, ModelNumber = "STDIN", serialnumber = "stdin", GUID = Guid.NewGuid() };
            lock (_Scanners)
            {
                _Scanners.Add(input);
            }
            new Thread(() => ReadScans(input)) { IsBackground = true, Name = "BarcodeEngine" }.Start();
            return ScannerCount;
        }

        public void Close()
        {
            lock (_Scanners)
            {
                _Scanners.Clear();
            }
        }

        public bool ClaimScanner(int ScannerID)
        {
            return Find(ScannerID) != null;
        }

        public void SelectScanner(int ScannerID)
        {
            _Selected = Find(ScannerID);
        }

        /// <summary>The stand-in scanner reads standard input whatever its host mode, so the mode is not kept.</summary>
        public void SetHostMode(int ScannerID, USBHostMode Mode, bool Silent, bool Permanent)
        {
        }

        public void useCurrentCradle(int ScannerID, USBHostMode useUSBHostMode, bool useApostropheHack, bool useTildeHack)
        {
            SetHostMode(ScannerID, useUSBHostMode, false, false);
        }

        public void allowCommsWithLinea(int ScannerID)
        {
            EnableScanner(ScannerID);
        }

        public void EnableScanner(int ScannerID)
        {
            SetEnabled(ScannerID, true);
        }

        public void DisableScanner(int ScannerID)
        {
            SetEnabled(ScannerID, false);
        }

        private void SetEnabled(int ScannerID, bool Enabled)
        {
            scanner found = Find(ScannerID);
            if (found != null)
            {
                found.Enabled = Enabled;
            }
        }

        private scanner Find(int ScannerID)
        {
            lock (_Scanners)
            {
                return _Scanners.FirstOrDefault(s => s.ScannerID == ScannerID);
            }
        }

        private void ReadScans(scanner Input)
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                BarcodeReadDelegate handler = BarcodeRead;
                if (Input.Enabled && Find(Input.ScannerID) == Input && handler != null)
                {
                    handler(Input, new BarcodeScanData(line));
                }
            }
            bool removed;
            lock (_Scanners)
            {
                removed = _Scanners.Remove(Input);
            }
            ScannerConnectionChangeDelegate changed = ScannerConnectionChange;
            if (removed && changed != null)
            {
                changed(Input, false);
            }
        }
    }
}
