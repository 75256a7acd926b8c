// Stand-in for the FTDI USB driver (NorthernApex.FTDI). No FTDI device is attached to this machine, so its device
// lists are empty. A USB connection is only the settings that the reader stand-in opens by serial number.
using System.Collections.Generic;
using System.Linq;

namespace NorthernApex.FTDI
{
    public class FTDI
    {
        public enum DeviceID_t { BridgeHID }
        public enum StatusCode { OK, OtherError }
        public enum Data_Bits { DATA_BITS_8 = 8 }
        public enum Parity { PARITY_NONE }
        public enum Stop_Bits { STOP_BITS_1 }

        public class DeviceInfo
        {
            public string SerialNumber;
            public DeviceID_t ID;
            internal uint ChipID;
        }

        /// <summary>Lists the attached FTDI devices: none on this machine.</summary>
        public static bool GetAllDevices(ref List<DeviceInfo> Devices, ref StatusCode Status)
        {
            Devices = new List<DeviceInfo>();
            Status = StatusCode.OK;
            return true;
        }
    }

    public static class EZ240
    {
        public const int FTDI_CHIP_ID = 0x04036001;
    }

    public static class FTDIPortEXpander
    {
        /// <summary>The first attached device with the chip ID; Device is left as it was when there is none.</summary>
        public static void Product_Details(uint ChipID, ref FTDI.DeviceInfo Device)
        {
            List<FTDI.DeviceInfo> devices = null;
            FTDI.StatusCode status = FTDI.StatusCode.OtherError;
            if (FTDI.GetAllDevices(ref devices, ref status))
            {
                Device = devices.FirstOrDefault(device => device.ChipID == ChipID) ?? Device;
            }
        }
    }

    public class FTDIUSBConnection
    {
        public FTDIUSBConnection(string SerialNumber, int BaudRate, FTDI.Data_Bits DataBits, FTDI.Parity Parity, FTDI.Stop_Bits StopBits)
        {
            this.SerialNumber = SerialNumber;
            this.BaudRate = BaudRate;
        }

        public string SerialNumber { get; private set; }

        public int BaudRate { get; private set; }
    }
}
