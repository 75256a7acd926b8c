// Stand-in for the GalaxyTrack Core server and its client (NorthernApex.GalaxyTrack.Pridanor.Core): an in-process,
// in-memory server. The client connects and signs in at Start; the server stores the observations submitted to it
// and answers the location and EPC look-ups from them. An observation is filed under the location that its station
// last looked up.
using System;
using System.Collections.Generic;
using System.Linq;
using NorthernApex.RFID.EPCglobal.TDS;
using NorthernApex.Threading;

namespace NorthernApex.GalaxyTrack.Pridanor.Core
{
    public class CoreMessage
    {
        public string ErrMsg { get; set; }

        public bool IsErrorResponse
        {
            get { return !string.IsNullOrEmpty(ErrMsg); }
        }
    }

    public class CoreAuthResponse : CoreMessage
    {
    }

    public class CoreResponse : CoreMessage
    {
    }

    public class LocationListResponse : CoreResponse
    {
        public int LocationCnt { get; set; }
    }

    public class ObservationLocation
    {
        public enum ObservationType { Initialization }

        public ObservationLocation(string Station, EPCEncoding Epc, ObservationType Type, Enum Status)
        {
            this.Epc = Epc.ToString();
        }

        public string Epc { get; private set; }
        internal string Location;
    }

    public class CoreClientControl : ThreadManager
    {
        public delegate void ConnectionStatusChangedDelegate(object sender, bool Connected);
        public delegate void AuthenticationChangedDelegate(object sender, CoreAuthResponse Response);

        public event ConnectionStatusChangedDelegate ConnectionStatusChanged;
        public event AuthenticationChangedDelegate AuthenticationChanged;

        private static readonly List<ObservationLocation> Observations = new List<ObservationLocation>();
        private static readonly Dictionary<string, string> LastLocation = new Dictionary<string, string>();

        private string _Server;
        private int _Port;
        private string _Station;

        public CoreClientControl(string Server, int Port, string Station)
        {
            _Server = Server;
            _Port = Port;
            _Station = Station ?? string.Empty;
        }

        public bool IsConnected { get; private set; }

        /// <summary>0 stopped, 2 connected: the in-process server connects at once, so 1 (connecting) is never seen.</summary>
        public int ReaderState { get; private set; }

        public string StatusMessage { get; private set; }

        public string LastError { get; private set; }

        /// <summary>The in-process server needs neither reconnecting nor a secure link, so both options are left unused.</summary>
        public void SetOptions(bool AutoReconnect, bool Secure)
        {
        }

        public void Reconnect(string Server, int Port, string Station)
        {
            Disconnect();
            _Server = Server;
            _Port = Port;
            _Station = Station ?? string.Empty;
            Connect();
        }

        public void DeregisterFromEvents(int Timeout_ms)
        {
            Stop(Timeout_ms);
        }

        public bool GetLocations(string Warehouse, string Aisle, string Bay, ref LocationListResponse Response)
        {
            string location = string.Join("/", Warehouse, Aisle, Bay);
            lock (Observations)
            {
                LastLocation[_Station] = location;
                return Answer(ref Response, Observations.Count(o => o.Location == location));
            }
        }

        public bool GetLocationsByEpc(string Epc, ref LocationListResponse Response)
        {
            lock (Observations)
            {
                return Answer(ref Response, Observations.Count(o => o.Epc == Epc));
            }
        }

        public bool SubmitObservation(ObservationLocation Observation, ref CoreResponse Response)
        {
            Response = new CoreResponse();
            if (!IsConnected)
            {
                Response.ErrMsg = LastError = "Not connected to Core";
                return false;
            }
            lock (Observations)
            {
                LastLocation.TryGetValue(_Station, out Observation.Location);
                Observations.Add(Observation);
            }
            return true;
        }

        protected override void ThreadMain()
        {
            Connect();
            _WaitForQuitEvent.WaitOne();
            Disconnect();
        }

        private bool Answer(ref LocationListResponse Response, int Count)
        {
            Response = new LocationListResponse { LocationCnt = Count };
            if (!IsConnected)
            {
                Response.ErrMsg = LastError = "Not connected to Core";
            }
            return IsConnected;
        }

        private void Connect()
        {
            StatusMessage = string.Format("{0}:{1}", _Server, _Port);
            IsConnected = true;
            ReaderState = 2;
            ConnectionStatusChanged?.Invoke(this, true);
            AuthenticationChanged?.Invoke(this, new CoreAuthResponse());
        }

        private void Disconnect()
        {
            if (!IsConnected)
            {
                return;
            }
            IsConnected = false;
            ReaderState = 0;
            ConnectionStatusChanged?.Invoke(this, false);
        }
    }
}
