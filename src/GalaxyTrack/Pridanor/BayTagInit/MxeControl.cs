using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using NorthernApex;
using NorthernApex.Logger;
using NorthernApex.FTDI;
using NorthernApex.RFID.ThingMagic;
using NorthernApex.RFID.ThingMagic.C1G2;
using NorthernApex.RFID.EPCglobal.TDS;
using NorthernApex.Threading;
using NorthernApex.Utility;
using GalaxyTrack.Pridanor.TagStructure;

namespace GalaxyTrack.Pridanor.BayTagInit
{
	public class MxeControl : ThreadManager
	{
		public delegate void ConnectionStatusChangedDelegate(bool IsConnected);
		public delegate void RFIDTagsReadDelegate(MxeControl sender, List<RFIDTag> TagList);
		public delegate void InventoryTagReadDelegate(MxeControl sender, RFIDTag Tag);
		public delegate void StatusChangeDelegate(MxeControl sender, MxeControl.CtrlState Status);
		public delegate void TagWriteResponseDelegate(object sender, WriteTagRecord TagRec);
		public delegate void RFIDProcessTimeoutDelegate(MxeControl sender);
		public delegate void ReaderInformationChangeDelegate (MxeControl sender, ReaderInformation ReaderInfo);

		/// <summary>
		/// this is used by the CtrlEvents
		/// </summary>
		public class CtrlEvent
		{
			/// <summary>
			/// unique ID of the desired CtrlEvent
			/// </summary>
			public CtrlEventId EventId;
			/// <summary>
			/// any additional data associated with the CtrlEvent
			/// </summary>
			public object Data;

			#region Constructors

			/// <summary>
			/// CtrlEvent without additional data
			/// </summary>
			/// <param name="EventId">the CtrlEvent id</param>
			public CtrlEvent(CtrlEventId EventId) : this(EventId, null)
			{
			}

			/// <summary>
			/// CtrlEvent with additional data
			/// </summary>
			/// <param name="EventId">the CtrlEvent id</param>
			/// <param name="Data">additional data</param>
			public CtrlEvent(CtrlEventId EventId, object Data)
			{
				this.EventId = EventId;
				this.Data = Data;
			}

			#endregion
			/// <summary>
			///  returns a string description of the event
			/// </summary>
			/// <returns>the event id followed by the additional data, if any</returns>
			public override string ToString()
			{
				string Event = EventId.ToString();
				if (Data != null)
				{
					Event += " : " + Data;
				}
				return Event;
			}
		}
			/// <summary>
			/// Contains the required Gen2 Write Tag command information
			/// </summary>
		public class TagActivity
		{
			/// <summary>
			/// the resulting EPC tag
			/// </summary>
			public EPCEncoding EPCTag;
			/// <summary>
			/// the current reader antenna
			/// </summary>
			public int Antenna;
			/// <summary>
			/// RSSI from the reader to the tag -128 is noise floor -127 means the RSSI could not be calculated from the read
			/// </summary>
			public sbyte RSSI;
			/// <summary>
			/// contains the tag's serialize TID
			/// </summary>
			public List<ushort> SerializedTID;
			/// <summary>
			///  number of times this tag was read
			/// </summary>
			public int ReadCount;
			/// <summary>
			///  the run frequency
			/// </summary>
			public uint Frequency;
			/// <summary>
			/// The timestamp of when the packet was received (available since firmware version 5.05.06)  
			/// </summary>
			public uint TimeStamp;
			/// <summary>
			///  phase shift of the reader when reading tag
			/// </summary>
			public ushort Phase;
			/// <summary>
			/// To identify protocol-dependent content (All models)
			/// </summary>
			public byte ProtocolID;
			/// <summary>
			///  the length of the tag data
			/// </summary>
			public ushort TagDataLength;
			/// <summary>
			///  the tag data
			/// </summary>
			public ushort[] TagData;
			/// <summary>
			/// GPx status. Bit 1 set indicates GPI1 is high. Through bit 6 for GPI6. (available from 5.4.0.0)
			/// </summary>
			public byte GPIO;
			/// <summary>
			///  result of the tag's memory access
			/// </summary>
			public AccessStatus Gen2TagAccessStatus;
			/// <summary>
			///  result of why the memory access failed
			/// </summary>
			public ErrorCodes Gen2AccessDataError;
			/// <summary>
			///   result of if the epc/tid was written (non-zero)
			/// </summary>
			public WriteResult Gen2WriteResult;
			/// <summary>
			///  the tag's handle
			/// </summary>
			public ushort Gen2Handle;

			/// <summary>
			/// Tag activity without a serialized TID
			/// </summary>
			/// <param name="Tag"></param>
			/// <param name="Ant"></param>
			/// <param name="RSSI"></param>
			public TagActivity(
				EPCMemory Tag,
				int Ant,
				sbyte RSSI
				) : this(Tag, Ant, RSSI, null)
			{
			}

			/// <summary>
			/// 
			/// </summary>
			/// <param name="Tag"></param>
			/// <param name="Ant"></param>
			/// <param name="RSSI"></param>
			/// <param name="SerializedTID"></param>
			public TagActivity(
				EPCMemory Tag,
				int Ant,
				sbyte RSSI,
				List<ushort> SerializedTID)
			{
				EPCTag = Tag.Clone();
				Antenna = Ant;
				this.RSSI = RSSI;
				if (SerializedTID != null)
				{
					this.SerializedTID = new List<ushort>();
					this.SerializedTID.AddRange(SerializedTID);
				}
			}

			/// <summary>
			/// provides the TID as a string
			/// </summary>
			public string SerializedTIDString
			{
				get
				{
					if (SerializedTID == null || SerializedTID.Count == 0)
					{
						return null;
					}
					return ArrayEx.AsString(SerializedTID.ToArray(), " ", "");
				}
			}

			/// <summary>
			/// Dump the EPC.
			/// </summary>
			/// <returns>The EPC value.</returns>
			public override string ToString()
			{
				try
				{
					if (EPCTag != null)
					{
						string TA = String.Format("Tag: {0}, Ant{1}, RSSI: {2}", EPCTag, Antenna, RSSI);
						if (SerializedTID != null)
						{
							TA += ", TID: " + ArrayEx.AsString(SerializedTID.ToArray(), " ", "");
						}
						return TA;
					}
					else
					{
						return "NoTag";
					}
				}
				catch (Exception)
				{
					return "NoTag";
				}
			}
		}

		/// <summary>
		/// Contains the various states of the MXE controller
		/// </summary>
		public enum CtrlEventId
		{
			/// <summary>
			/// starts a read tags operation
			/// </summary>
			ReadTagStart,
			/// <summary>
			/// stops a read tags operation
			/// </summary>
			ReadTagStop,
			/// <summary>
			/// reads tags once
			/// </summary>
			ReadTag,
			/// <summary>
			/// Tag read from the RFID hardware
			/// </summary>
			TagRead,
			/// <summary>
			/// starts a inventory operation
			/// </summary>
			InventoryStart,
			/// <summary>
			/// stops a inventor read operation
			/// </summary>
			InventoryStop,
			/// <summary>
			/// start to write to a new RFID tag
			/// </summary>
			WriteTagStart,
			/// <summary>
			/// stop to write a new RFID tag
			/// </summary>
			WriteTagStop,
			ReWriteTagStart,
			ReWriteTagStop,
			RecodeTagStart,
			RecodeTagStop,
			FinishRecodeStart,
			FinishRecodeStop,
			KillTagStart,
			KillTagStop,
			TagKilled,
			TagKillFailed,
			ProcessTimeout,
			GetReaderStatus,
		}

		/// <summary>
		/// Contains the various states of the process within the controller
		/// </summary>
		public enum CtrlState
		{
			Idle,						// the controller is idle
			Initializing,				// the controller is initializing the hardware
			ReadingTag,					// the controller is reading tags
			Inventory,					// inventory mode reading tags
			WritingTag,					// writing a new tag
			Gen2AutoInventory,
			GetReaderStatus,
			Gen2WriteEPC,
			KillingTag,
			Stopped,
			Faulted,					// the controller faulted durring it's operation
		}

		public class InventoryRequest
		{
			public InventoryTagManager TagMgr;
			public int TagTimeout_ms;

			public InventoryRequest(int TagTimeout_ms)
			{
				TagMgr = new InventoryTagManager ();
				this.TagTimeout_ms = TagTimeout_ms;
			}
		}

		public class WriteTagResult
		{
			public EPCEncoding OriginalTag;
			public EPCEncoding NewTag;

			public WriteTagResult()
			{
			}

			public WriteTagResult(EPCEncoding OriginalTag, EPCEncoding NewTag)
			{
				this.OriginalTag = OriginalTag.Clone();
				this.NewTag = NewTag.Clone();
			}
		}

        protected const int MIN_WAKEUP_INTERVAL_MS = 10000; // 10 Seconds
        protected const int MAX_WAKEUP_INTERVAL_MS = 60000; // 60 Seconds = 1 Min
        protected const int DEFAULT_WAKEUP_INTERVAL_MS = MAX_WAKEUP_INTERVAL_MS;
        protected int mWakeupInterval = DEFAULT_WAKEUP_INTERVAL_MS;
        private const int ReadTimeoutMs = 500;
        protected const int ThreadSleep = 250;
        public event ConnectionStatusChangedDelegate ConnectionStatusChanged;
        public event TagWriteResponseDelegate TagWriteResponse;
        public event InventoryTagReadDelegate InventoryTagRead;
        public event RFIDTagsReadDelegate RFIDTagsRead;
        public event StatusChangeDelegate StatusChange;
        public event RFIDProcessTimeoutDelegate RFIDProcessTimeout;
		public event ReaderInformationChangeDelegate ReaderInformationChange;

        protected MercuryComm _MercuryComm;
        /// <summary>
        /// Sets the COM port to use to communicate the MX
        /// </summary>
        protected string _ComPort;
        public string ComPort
        {
            get
            {
                return _ComPort;
            }
            set
            {
                _ComPort = value;
                // Choosing a COM port clears the USB serial number, because InitializeReader
                // prefers USB whenever that number is set.
                _SerialNumber = null;
            }
        }

        /// <summary>
        /// Sets the USB serial number to use to communicate the MX
        /// </summary>
        protected string _SerialNumber;
        public string SerialNumber
        {
            get
            {
                return _SerialNumber;
            }
            set
            {
                _SerialNumber = value;
                _ComPort = null;
            }
        }


		private string _Id;
		public String Id
		{
			get
			{
				return _Id;
			}

			private set
			{
				_Id = value;
			}
		}

		/// <summary>
		/// Indicates the connection status of the MX modual, is true when connected, false when disconnected.
		/// </summary>
		public bool IsConnected
		{
			get
			{
				if(_MercuryComm != null)
				{
					return _MercuryComm.IsTransportListening();
				}
				return false;
			}
		}

		private bool _IsIdle = true;
		public bool IsIdle
		{
			get
			{
				return _IsIdle;
			}
			private set
			{
				_IsIdle = value;
			}
		}

        /// <summary>
        /// the TX power of the MX in dBm
        /// </summary>
        protected double _TxPower_dBm;
        public double TxPower
        {
            get
            {
                return _TxPower_dBm;
            }
            set
            {
                LimitTxPower(ref value);
                _TxPower_dBm = value;
            }
        }
        protected const uint KILL_PASSWORD = 0xDEADC0DE;

        /// <summary>
        /// this is the temperature of the MX modual in Deg. C
        /// </summary>
        protected byte mTempDegreesC;

        /// <summary>
        /// the kill password split into words
        /// </summary>
        protected static readonly ushort[] KILL_PASSWORD_ARRAY =
        {
            (ushort)(KILL_PASSWORD >> 16),
            (ushort)(KILL_PASSWORD & 0xFFFF)
        };

        private Antennas _Antenna = Antennas.All;
		public Antennas Antenna
		{
			get
			{
				return _Antenna;
			}
			set
			{
				_Antenna = value;
			}
		}

		/// <summary>
		/// the minimun legal TX power in dBm
		/// </summary>
		public double MinTxPower_dBm
		{
			get
			{
				return _MercuryComm.ReadMinimumPower();
			}
		}

		/// <summary>
		/// the max legal TX power in dBm
		/// </summary>
		public double MaxTxPower_dBm
		{
			get
			{
				return _MercuryComm.ReadMaximumPower();
			}
		}

		/// <summary>
		/// sets the GEN2 session parameter  of the MX modual
		/// </summary>
		private Session _Gen2Session = Session.S0;
		public Session Gen2Session
		{
			get
			{
				return _Gen2Session;
			}
			set
			{
				_Gen2Session = value;
			}
		}

		/// <summary>
		/// sets the GEN2 target parameter  of the MX modual
		/// </summary>
		private Target _Gen2Target = Target.A;
		public Target Gen2Target
		{
			get
			{
				return _Gen2Target;
			}
			set
			{
				_Gen2Target = value;
			}
		}

		/// <summary>
		/// sets the GEN2 starting Q parameter  of the MX modual, used durring inventory operation.
		/// </summary>
		protected byte mGen2StartingQ = 4;
		public byte Gen2StartingQ
		{
			get
			{
				return mGen2StartingQ;
			}
			set
			{
				// Values outside 4 to 7 are ignored, and the previous Q is kept.
				if (value >= 4 && value <= 7)
				{
					mGen2StartingQ = value;
				}
			}
		}

        /// <summary>
        /// this is the NM Device Name
        /// </summary>
        public override string Name
        {
            get
            {
                return "n02.Analytical_Infrastructure.NTCP_Modules.DexLink_Glint";
            }
        }

        public MxeControl()
        {
            _EventQueue = new BlockingQueue<CtrlEvent>();
            _WriteTagEvent = new ManualResetEvent(false);
            _PollReaderEvent = new ManualResetEvent(false);
            _ReadTagStopped = new AutoResetEvent(false);
            _WriteTagStopped = new AutoResetEvent(false);
            _ProcessTimeOutTimer = new System.Threading.Timer(ProcessTimeOutTimerCallback, null, Timeout.Infinite, Timeout.Infinite);
            mWriteTagMgr = new WriteTagManager();
            BaudRateList = new List<int> { 115200, 9600, 19200, 38400, 57600, 230400, 460800, 921600 };
        }

        /// <summary>
        /// the state of the controller, or Disconnected while no reader is connected
        /// </summary>
        public string GetStatusMessage()
        {
            return IsConnected ? mCurrentState.ToString() : "Disconnected";
        }

        /// <summary>
        /// the shortest and the longest wake-up interval in milliseconds
        /// </summary>
        public int MinimumInterval
        {
            get { return MIN_WAKEUP_INTERVAL_MS; }
        }

        public int MaximumInterval
        {
            get { return MAX_WAKEUP_INTERVAL_MS; }
        }

        #region Start Tag Methods

        /// <summary>
        /// Initiates a read/inventory of tags, default timeout is 500 ms
        /// </summary>
        public void ReadTag()
        {
            ReadTag(ReadTimeoutMs);
        }

        /// <summary>
        /// Initiates a read/inventory of tags
        /// </summary>
        /// <param name="Timeout_ms">duration to read for</param>
        public void ReadTag(ushort Timeout_ms)
        {
            _EventQueue.Enqueue(new CtrlEvent(CtrlEventId.ReadTag, Timeout_ms));
        }

        #endregion

        #region StarInventory Methods

        /// <summary>
        /// Continualy searches for tags till the Stop method is called
        /// </summary>
        public void StartReadTag(int TimeOut_ms)
        {
            _ProcessTimeOut_ms = TimeOut_ms;
            _EventQueue.Enqueue(new CtrlEvent(CtrlEventId.ReadTagStart));
        }

        /// <summary>
        /// 
        /// </summary>
        public bool StopReadTagWithWait(int Timeout_ms)
        {
            bool RetVal = false;
            _ReadTagStopped.Reset();
            StopReadTag();
            if (false == _ReadTagStopped.WaitOne(Timeout_ms, false))
            {
                Log.AddEvent(LogLevel.Error, "StopReadTagWithWait : Still running after timeout");
            }
            else
            {
                RetVal = true;
            }

            return RetVal;
        }

        /// <summary>
        /// Stops searching for tags
        /// </summary>
        public void StopReadTag()
        {
            _EventQueue.Enqueue(new CtrlEvent(CtrlEventId.ReadTagStop));
        }

        public void StartInventory(int TagTimeout_ms)
        {
            // Inventory never times out, so it runs until StopInventory.
            _ProcessTimeOut_ms = Timeout.Infinite; // don't timeout
            var Req = new InventoryRequest(TagTimeout_ms);
            _EventQueue.Enqueue(new CtrlEvent(CtrlEventId.InventoryStart, Req));
        }

        /// <summary>
        /// wait for the inventory thread to stop
        /// </summary>
        /// <param name="Timeout_ms">timeout until we assume the thread stopped</param>
        /// <returns>returns TRUE if stopped before the timeout. returns false if fails to stop before the timeout</returns>
        public bool StopInventoryWithWait(int Timeout_ms)
        {
            bool RetVal = false;
            // The read and inventory stops share _ReadTagStopped. A signal left by an earlier
            // non-blocking stop is cleared, so only this stop can satisfy the wait.
            _ReadTagStopped.Reset();
            StopInventory();
            if (false == _ReadTagStopped.WaitOne(Timeout_ms, false))
            {
                Log.AddEvent(LogLevel.Error, "StopInventoryWithWait : Still running after timeout");
            }
            else
            {
                RetVal = true;
            }

            return RetVal;
        }

        public void StopInventory()
        {
            _EventQueue.Enqueue(new CtrlEvent(CtrlEventId.InventoryStop));
        }

        #endregion

        #region StartWriteTagMethods

        /// <summary>
        /// clears the tag data to be written when WriteTag() is called
        /// </summary>
        public void ClearWriteTagBuffer()
        {
            _CurrentTagTid = null;
            // The write manager is replaced so that earlier write jobs are forgotten. Tags that
            // were already written count as new on the next write.
            mWriteTagMgr = new WriteTagManager();
        }

        /// <summary>
        /// Initiates the automatic continual write-tag function
        /// </summary>
        public void StartWriteTag(int TimeOut_ms, EPCEncoding newTag)
        {
            _ProcessTimeOut_ms = TimeOut_ms;
            _EventQueue.Enqueue(new CtrlEvent(CtrlEventId.WriteTagStart, newTag));
        }

        /// <summary>
        /// Stops the automatic continual write-tag function (Blocking)
        /// </summary>
        /// <param name="Timeout_ms">the timeout in milliseconds</param>
        /// <returns>false if it failed to shutdown</returns>
        public bool StopWriteTagWithWait(int Timeout_ms)
        {
            bool RetVal = false;

            _WriteTagStopped.Reset();
            StopWriteTag();
            // _WriteTagStopped is set by the WriteTagStop handler, which can block for up to 1000
            // ms. A Timeout_ms below that value can report a failure even though the stop goes
            // through.
            if (false == _WriteTagStopped.WaitOne(Timeout_ms, false))
            {
                Log.AddEvent(LogLevel.Error, "StopWriteTagWithWait : Still running after timeout");
            }
            else
            {
                RetVal = true;
            }

            return RetVal;
        }

        /// <summary>
        /// Stops the automatic continual write-tag function (Non-blocking), use the StopWriteTagWithWait for a blocking call
        /// </summary>
        public void StopWriteTag()
        {
            _EventQueue.Enqueue(new CtrlEvent(CtrlEventId.WriteTagStop));
        }
        #endregion

        #region Inernal Methods

        protected override void ThreadMain()
        {
            WaitHandle[] Handles = new WaitHandle[]
            {
                _WaitForQuitEvent,
                _EventQueue.WaitHandle,
                _WriteTagEvent,
                _PollReaderEvent,
            };
            bool Loop = true;
            int WaitResult = 0;
            do
            {
                try
                {
                    // Quit is tested before the connection, so a shutdown request is honoured even
                    // while the reader cannot be reached. The write and poll events are
                    // manual-reset, and they are cleared here so that no further pass runs on the
                    // way out.
                    if (_WaitForQuitEvent.WaitOne(0, false))
                    {
                        Loop = false;
                        _WriteTagEvent.Reset();
                        _PollReaderEvent.Reset();
                    }
                    else if (!IsConnected)
                    {
                        InitializeReader();
                    }
                    else
                    {
                        // Drains every queued request before waiting, so a Stop queued behind a
                        // Start takes effect in the same pass and never waits for the next
                        // wake-up.
                        while (!_EventQueue.IsEmpty)
                        {
                            HandleCtrlEvent(_EventQueue.Dequeue());
                        }

                        // Note: The WaitHandle.WaitTimeout was intentionally converted
                        //       to an int. In this way the value can be used as an
                        //       index into the WaitHandle array and can be used with
                        //       a switch
                        WaitResult = WaitHandle.WaitAny(Handles, mWakeupInterval, false);
                        switch (WaitResult)
                        {
                            case 0:
                                // will just fall through. This will force a close
                                break;
                            case 1:
                                break;
                            // _WriteTagEvent is a ManualResetEvent, so one write pass runs on
                            // every loop iteration until EndTagWrite, HandleCompletedTagWrite,
                            // WriteTagStop or a timeout resets it.
                            case 2:
                                HandleTagWriteState();
                                break;
                            // The read-tag and inventory modes poll through the manual-reset
                            // _PollReaderEvent in the same way: one 500 ms read on antenna 1 per
                            // loop until it is reset.
                            case 3:
                                HandleTagReadState(1, ReadTimeoutMs);
                                break;
                            default:
                                // Reading the temperature on the idle timeout serves as the
                                // keep-alive. If it fails, the reader is closed and IsConnected
                                // turns false, so the next pass reconnects.
                                if (WaitResult == WaitHandle.WaitTimeout)
                                {
                                    if (!_MercuryComm.GetTemp(ref mTempDegreesC))
                                    {
                                        SetState(CtrlState.Faulted);
                                        ShutdownReader();
                                    }
                                }
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    SetState(CtrlState.Faulted);
                    Log.AddEvent(LogLevel.ERROR1, "Exception {0} caught", ex.Message);
                }
            } while (Loop);

            // not doing a graceful-restart update, because somebody wanted the thread to shutdown
            ShutdownReader();
            SetState(CtrlState.Stopped);
        }

        private void HandleCtrlEvent(CtrlEvent Evt)
        {
            switch (Evt.EventId)
            {
                case CtrlEventId.ReadTagStart:
                    SetGen2ReadTagHardwarePropertyies();
                    _PollReaderEvent.Set();
                    IsIdle = false;
                    SetState(CtrlState.ReadingTag);
                    // The timer is one-shot, since its period is Timeout.Infinite. For inventory,
                    // _ProcessTimeOut_ms is Timeout.Infinite, so the timer never fires.
                    _ProcessTimeOutTimer.Change(_ProcessTimeOut_ms, Timeout.Infinite);
                    break;
                case CtrlEventId.ReadTag:
                    // Data is boxed as ushort by ReadTag(ushort). Any other boxed type would make
                    // this unboxing throw.
                    HandleTagReadState(1, (ushort)Evt.Data);
                    break;
                case CtrlEventId.ReadTagStop:
                    _ProcessTimeOutTimer.Change(Timeout.Infinite, Timeout.Infinite);
                    _PollReaderEvent.Reset();
                    SetState(CtrlState.Idle);
                    IsIdle = true;
                    _ReadTagStopped.Set();
                    break;
                case CtrlEventId.InventoryStart:
                    SetGen2ReadTagHardwarePropertyies();
                    // The "as" cast leaves _InventoryRequest null when Data is not an
                    // InventoryRequest. ConvertTempTagListToTagRecords reads TagMgr from it, and
                    // the exception that follows is caught and logged there.
                    _InventoryRequest = Evt.Data as InventoryRequest;
                    _PollReaderEvent.Set();
                    IsIdle = false;
                    SetState(CtrlState.Inventory);
                    _ProcessTimeOutTimer.Change(_ProcessTimeOut_ms, Timeout.Infinite);
                    break;
                case CtrlEventId.InventoryStop:
                    _ProcessTimeOutTimer.Change(Timeout.Infinite, Timeout.Infinite);
                    _PollReaderEvent.Reset();
                    SetState(CtrlState.Stopped);
                    IsIdle = true;
                    _ReadTagStopped.Set();
                    break;
                case CtrlEventId.WriteTagStart:
                    // The write target is stored before the write event is set, so the first write
                    // pass already sees it.
                    _TagDataToWrite = (EPCEncoding)Evt.Data;
                    IsIdle = false;
                    SetState(CtrlState.WritingTag);
                    SetGen2ReadTagHardwarePropertyies();
                    _WriteTagEvent.Set();
                    _ProcessTimeOutTimer.Change(_ProcessTimeOut_ms, Timeout.Infinite);
                    break;
                case CtrlEventId.WriteTagStop:
                    _ProcessTimeOutTimer.Change(Timeout.Infinite, Timeout.Infinite);
                    _WriteTagEvent.Reset();
                    // The wait returns at once while polling is still on, because _PollReaderEvent
                    // is manual-reset. The controller then goes back to Idle, since the read mode
                    // is still active. When polling is off it blocks for the full 1000 ms before
                    // it reports Stopped.
                    if (false == _PollReaderEvent.WaitOne(1000, false))
                    {
                        IsIdle = true;
                        SetState(CtrlState.Stopped);
                    }
                    else
                    {
                        SetState(CtrlState.Idle);
                    }
                    _WriteTagStopped.Set();
                    break;
                case CtrlEventId.ProcessTimeout:
                    IsIdle = true;
                    _PollReaderEvent.Reset();
                    _WriteTagEvent.Reset();
                    SetState(CtrlState.Faulted);
                    var TheEvent = RFIDProcessTimeout;
                    if (TheEvent == null) { break; }
                    TheEvent(this);
                    break;
                default:
                    // not handled
                    break;
            }
        }

        protected void SetState(CtrlState NewState)
        {
            // Subscribers hear only real transitions, but the field is assigned on every call.
            if (mCurrentState != NewState)
            {
                StatusChangeDelegate Event = StatusChange;
                if (Event == null)
                {
                }
                else
                {
                    Event(this, NewState);
                }
            }
            mCurrentState = NewState;
        }

        private string _CurrentTagTid;
        protected WriteTagManager mWriteTagMgr;
        protected EPCEncoding _TagDataToWrite;
        private InventoryRequest _InventoryRequest;
        protected RFIDTag _TagToKill;
        protected BlockingQueue<CtrlEvent> _EventQueue;
        protected CtrlState mCurrentState;
        protected System.Threading.Timer _ProcessTimeOutTimer;
        protected int _ProcessTimeOut_ms;
        protected ManualResetEvent _KillTagEvent;
        protected ManualResetEvent _WriteTagEvent;
        protected ManualResetEvent _PollReaderEvent;
        protected AutoResetEvent _ReadTagStopped;
        protected AutoResetEvent _WriteTagStopped;
        protected AutoResetEvent _KillTagStopped;
        protected List<int> BaudRateList;

        private void InitializeReader()
        {
            string Error = null;
            int BaudRate = 0;

            SetState(CtrlState.Initializing);

            // The USB serial number takes precedence over the COM port. The ComPort and
            // SerialNumber setters clear each other, so normally only one of them is set.
            if (!String.IsNullOrEmpty(_SerialNumber))
            {
                Error = OpenUSBConnection(_SerialNumber, ref BaudRate);
            }
            else if (!String.IsNullOrEmpty(_ComPort))
            {
                Error = OpenSerialPortConnection(_ComPort, ref BaudRate);
            }
            else
            {
                Error = "No Connection Parameter";
            }

            if (!String.IsNullOrEmpty(Error))
            {
                SetState(CtrlState.Faulted);
                Thread.Sleep(ThreadSleep);
                return;
            }

            // Whatever rate the probe connected at, the link is switched to 115200 before the
            // configuration commands run.
            if (BaudRate != 115200)
            {
                // step up the connection speed, since we're not connected at 115200
                _MercuryComm.SetBaudRate(115200);
            }

            if (TestMercuryComConnected())
            {
                Id = _MercuryComm.SerialNumber;

                ConnectionStatusChangedDelegate ConnectionEvent = ConnectionStatusChanged;
                if (ConnectionEvent == null)
                {
                }
                else
                {
                    ConnectionEvent(true);
                }

                // read the reader and ethernet status
                ReaderInformationChangeDelegate ReaderEvent = ReaderInformationChange;
                if (ReaderEvent == null)
                {
                }
                else
                {
                    ReaderEvent(this, _MercuryComm.ReaderInfo);
                }

                IsIdle = true;
                SetState(CtrlState.Idle);
            }
            else
            {
                // A failed configuration closes the port. IsConnected is then false, so ThreadMain
                // calls InitializeReader again on its next pass.
                ShutdownReader();
            }
        }

        /// <summary>
        /// Connects the reader via the serial port using the supplied parameters.
        /// </summary>
        /// <returns>null if pass, and failed reason if failed</returns>
        /// <param name="ComPort"> Serial port to connect to.</param>
        private string OpenSerialPortConnection(string ComPort, ref int BaudRate)
        {
            if(_MercuryComm == null)
            {
                _MercuryComm = new MercuryComm();
            }
            else
            {
                _MercuryComm.CloseConnection();
            }

            if (!String.IsNullOrEmpty(ComPort))
            {
                // The rates are tried in BaudRateList order, and the first one where the transport
                // listens is kept. When none works, BaudRate stays at 0, the caller's value.
                foreach (int BaudRateCount in BaudRateList)
                {
                    _MercuryComm.OpenSerialConnection(ComPort, BaudRateCount);

                     if (_MercuryComm.IsTransportListening())
                    {
                        BaudRate = BaudRateCount;
                        break;
                    }
                }
            }

            if (!_MercuryComm.IsTransportListening())
            {
                return "No Serial Port Connection";
            }

            return null;
        }

        private string OpenUSBConnection(string SerialNumber, ref int BaudRate)
        {
            if(_MercuryComm == null)
            {
                _MercuryComm = new MercuryComm();
            }
            else
            {
                _MercuryComm.CloseConnection();
            }

            if (!String.IsNullOrEmpty(SerialNumber))
            {
                foreach (int BaudRateCount in BaudRateList)
                {
                    FTDIUSBConnection ConnectionDevice = new FTDIUSBConnection(SerialNumber,
                                                                                   BaudRateCount,
                                                                                   FTDI.Data_Bits.DATA_BITS_8,
                                                                                   FTDI.Parity.PARITY_NONE,
                                                                                   FTDI.Stop_Bits.STOP_BITS_1);

                    _MercuryComm.OpenUSBConnection(ConnectionDevice);
                    if (_MercuryComm.IsTransportListening())
                    {
                        BaudRate = BaudRateCount;
                        break;
                    }
                }
            }

            if (!_MercuryComm.IsTransportListening())
            {
                return "No USB Port Connection";
            }
            return null;
        }

        private int ShutdownReader()
        {
            if (_MercuryComm != null)
            {
                if (_MercuryComm.IsTransportListening())
                {
                    _MercuryComm.CloseConnection();
                }
            }

            ConnectionStatusChangedDelegate Ev = ConnectionStatusChanged;
            if (Ev == null)
            {
            }
            else
            {
                Ev(false);
            }

            return 0;
        }

        private bool TestMercuryComConnected()
        {
            bool RetVal = false;
            RegionCodes Code = RegionCodes.UNSPEC;

            //check the connection
            _MercuryComm.GetRegionCode(ref Code);

                //set default transmit power
                RetVal = _MercuryComm.SetTxPower(1000); // hard code the 10dBm

                //restore old region
                if (RetVal)
                {
                    RetVal = _MercuryComm.SetRegionCode(Code);
                }

                // We're done with the initial test, now to make the hardware
                // operational
                if (RetVal)
                {
                    // Factory settings are restored after the region and power writes, so the Gen2
                    // properties applied last are what stays in effect.
                    RetVal = _MercuryComm.SetReaderConfiguration(ReaderConfigCode.RESTORE_FACTORY_SETTINGS, 0);
                }

                if (RetVal)
                {
                    RetVal = _MercuryComm.SetReaderConfiguration(ReaderConfigCode.SET_POWER_MODE_FULL, 0);
                }

                if (RetVal)
                {
                    RetVal = SetGen2ReadTagHardwarePropertyies();
                }

	        return RetVal;
        }

        /// <summary>
        /// Sets the Tag's configuration settings that require read/write access to tags
        /// </summary>
        private bool SetGen2ReadTagHardwarePropertyies()
        {
            bool RetVal = false;
            // The (ushort) cast truncates, and a negative product would wrap around. TxPower is
            // clamped by LimitTxPower only when it is set through the property while a reader exists.
            RetVal = _MercuryComm.SetReadTxPower((ushort)(_TxPower_dBm * 100));

            if(RetVal)
            {
                RetVal = _MercuryComm.SetWriteTxPower((ushort)(_TxPower_dBm * 100));
            }
            if (RetVal)
            {
                RetVal = _MercuryComm.SetAntenna(Antenna, Antenna);
            }
            if(RetVal)
            {
                RetVal = _MercuryComm.SetProtocolParam(ProtocolValue.TAG_OP_PROTOCOL_GEN2, (byte)ProtocolParam.GEN2_SESSION, null, (byte)Gen2Session);
            }
            if (RetVal)
            {
                RetVal = _MercuryComm.SetProtocolParam(ProtocolValue.TAG_OP_PROTOCOL_GEN2, (byte)ProtocolParam.GEN2_Q, (byte)0, null);
            }
            if (RetVal)
            {
                RetVal = _MercuryComm.SetProtocolParam(ProtocolValue.TAG_OP_PROTOCOL_GEN2, (byte)ProtocolParam.GEN2_TARGET, (byte)0, (byte)Gen2Target);
            }
            if (RetVal)
            {
                RetVal = _MercuryComm.SetProtocolParam(ProtocolValue.TAG_OP_PROTOCOL_GEN2, (byte)ProtocolParam.GEN2_TAG_ENCODING, null, (byte)0);
            }

            return RetVal;
        }


        /// <summary>
        /// prevents the command TX Power from getting wound up higher than the hardware will accept
        /// </summary>
        /// <param name="XpowerDbm">ref the Tx power level in dBm</param>
        private void LimitTxPower(ref double XpowerDbm)
        {
            // Each comparison asks the reader for its limit. Before the first connection there is
            // no reader to ask, and the value is kept as given.
            if (_MercuryComm == null)
            {
                return;
            }
            if (XpowerDbm < MinTxPower_dBm)
            {
                XpowerDbm = MinTxPower_dBm;
                return;
            }
            if (XpowerDbm > MaxTxPower_dBm)
            {
                XpowerDbm = MaxTxPower_dBm;
            }
        }

        private void ConvertTempTagListToTagRecords (List<RFIDTag> Tags)
        {
            if (Tags == null || Tags.Count < 1)
            {
                return;
            }

            TagRecord Record = null;
            try
            {
                foreach(var tag in Tags)
                {
                    var EpcStr = tag.EPCData.ToString();

                    // A tag read again after more than TagTimeout_ms is raised again. With
                    // TagTimeout_ms = 2000, a tag last seen 2500 ms ago fires InventoryTagRead,
                    // while one seen 1500 ms ago does not.
                    if (_InventoryRequest.TagMgr != null)
                    {
                        _InventoryRequest.TagMgr.TryGetValue(EpcStr, out Record);
                        if(Record != null)
                        {
                            TimeSpan TimeFromLastSighting = DateTime.Now - Record.LastSeen;

                            if (TimeFromLastSighting.TotalMilliseconds > _InventoryRequest.TagTimeout_ms)
                            {
                                var EvBusy = InventoryTagRead;
                                if (EvBusy != null)
                                {
                                    EvBusy(this, tag);
                                }
                            }
                            // The sighting is recorded, which restarts the tag's timeout.
                            Record.Update(TagRecord.TagStatus.Read);
                        }
                        else
                        {
                            Record = new TagRecord(tag.EPCData);
                            _InventoryRequest.TagMgr.UpsertTagRecord(Record);
                            var Ev = InventoryTagRead;
                            if (Ev != null)
                            {
                                Ev(this, tag);
                            }
                        }
                    }
                    else
                    {
                        var EV = InventoryTagRead;
                        if (EV != null)
                        {
                            EV.Invoke(this, tag);
                        }
                    }
                }
            }
            catch(Exception e)
            {
                Log.AddEvent(LogLevel.ERROR1, "Exception {0} caught", e);
            }
        }

        private void HandleTagReadState(byte ant, ushort timeout)
        {
            List<RFIDTag> Tags;
            if (AttemptBlockRead(ant, timeout, out Tags))
            {
                if (mCurrentState == CtrlState.Inventory)
                {
                    ConvertTempTagListToTagRecords(Tags);
                }
                var RFIDTagsReadEvent = RFIDTagsRead;
                if (RFIDTagsReadEvent == null) { return; }
                RFIDTagsReadEvent(this, Tags);
            }
        }

        private void HandlePollModeState(ushort Timeout_ms)
        {
            List<RFIDTag> Tags = new List<RFIDTag>();
            List<RFIDTag> AllTags = new List<RFIDTag>();

            byte TagCount = 0;
            bool RetVal = false;
            int TotalTags = 0;

            try
            {
                RetVal = _MercuryComm.ReadyTagBuffer();
                RetVal = _MercuryComm.ReadTagMultiple(Timeout_ms, ref TagCount);

                if (RetVal)
                {
                    if (TagCount > 0)
                    {
                        do
                        {
                            RetVal = _MercuryComm.GatherTagObjects(MetaDataFlags.READ | MetaDataFlags.DATA, ref Tags);
                            RetVal = _MercuryComm.RemainingReadsInTagBuffer(ref TotalTags);
                            AllTags.AddRange(Tags);
                        }
                        while (TotalTags > 0);
                    }
                }

                // NO_TAGS_FOUND counts as a normal empty read. Any other nonzero reader status
                // marks the controller Faulted.
                if (!RetVal && _MercuryComm.GetStatus() != ReaderStatus.NO_ERROR)
                {
                    if (_MercuryComm.GetStatus() != ReaderStatus.NO_TAGS_FOUND)
                    {
                        SetState(CtrlState.Faulted);
                    }
                }
            }
            catch (Exception e)
            {
                Log.AddEvent(LogLevel.ERROR1, "ERROR Polling: {0}", e.Message);
                SetState(CtrlState.Faulted);
            }

            if (mCurrentState == CtrlState.Inventory)
            {
                // In inventory mode only the list from the last gather is passed on, not AllTags.
                ConvertTempTagListToTagRecords(Tags);
                return;
            }
            var Ev = RFIDTagsRead;
            if (Ev == null) { return; }
            Ev(this, AllTags);
        }

        /// <summary>
        /// reports the write job and ends the write-tag process
        /// </summary>
        private void EndTagWrite(WriteTagRecord record)
        {
            var Ev = TagWriteResponse;
            if (Ev != null)
            {
                Ev(this, record);
            }
            _WriteTagEvent.Reset();
            _ProcessTimeOutTimer.Change(Timeout.Infinite, Timeout.Infinite);
            SetState(CtrlState.Idle);
        }

        private bool HandleTagWriteState()
        {
            bool RetVal = false;
            bool NewTagHandled = false;

            List<RFIDTag> Tags;

            try
            {
                if (AttemptBlockRead(1, ReadTimeoutMs, out Tags))
                {
                    if (Tags.Count == 0)
                    {
                        // Not Found
                    }
                    else if (Tags.Count > 1)
                    {
                        WriteTagRecord record = null;
                        // Exactly one tag must be in the field. Several tags end the write job
                        // with a MultiTagError, attached to the tag in progress when one is known.
                        if (!String.IsNullOrEmpty(_CurrentTagTid) && mWriteTagMgr.ContainsKey(_CurrentTagTid))
                        {
                            record = mWriteTagMgr[_CurrentTagTid];
                            record.LastError = String.Format("Too many tags ({0})", Tags.Count);
                            record.ErrorCode = WriteTagRecord.TagError.MultiTagError;
                        }
                        else
                        {
                            record = new WriteTagRecord(String.Format("Too many tags ({0})", Tags.Count), WriteTagRecord.TagError.MultiTagError);
                        }
                        _CurrentTagTid = null;
                        EndTagWrite(record);
                        return true;
                    }
                    else
                    {
                        RFIDTag Tag = Tags[0];
                        // Write jobs are keyed by the chip's TID, which the write leaves as it was.
                        string TagTid = ArrayEx.AsString(Tag.TagData, "0x", "");
                        WriteTagRecord record = null;
                        // Once a tag is being written, a different TID in the field ends the job
                        // with NewTagError rather than starting on the new tag.
                        if (!String.IsNullOrEmpty(_CurrentTagTid))
                        {
                            if (_CurrentTagTid != TagTid)
                            {
                                Log.AddEvent(LogLevel.ERROR1,
                                    "Don't Match\r\n{0}  Requested\r\n{1}  Read",
                                    _CurrentTagTid, TagTid);
                                if (mWriteTagMgr.ContainsKey(_CurrentTagTid))
                                {
                                    record = mWriteTagMgr[_CurrentTagTid];
                                    record.ErrorCode = WriteTagRecord.TagError.NewTagError;
                                    record.LastError = String.Format("record {0} does not match found {1}", record.TIDAsString, TagTid);
                                }
                                else
                                {
                                record = new WriteTagRecord (String.Format("remote requested {0} does not match found {1}", _CurrentTagTid, TagTid), 
                                                                WriteTagRecord.TagError.NewTagError);
                                }
                                _CurrentTagTid = null;
                                EndTagWrite(record);
                                return true;
                            }
                        }

                        // An unknown tag is written immediately in HandleTagWriteNewTag.
                        // NewTagHandled then skips the state machine below for this pass.
                        if (!mWriteTagMgr.ContainsKey(TagTid))
                        {
                            HandleTagWriteNewTag(Tag);
                            NewTagHandled = true;
                        }

                        record = mWriteTagMgr[TagTid];
                        // A tag that HandleTagWriteNewTag found already written has ended its job.
                        _CurrentTagTid = record.Status == WriteTagRecord.TagStatus.Verified ? null : TagTid;

                        if (!NewTagHandled)
                        {
                            WriteTagRecord.TagStatus RecordStatus = record.Status;
                            // The states progress None/Read, then write, then WriteSuccess, then
                            // verify. While in WriteSuccess, a read that shows the new EPC completes
                            // the job. A different EPC sets WriteError, and the write is retried.
                            switch (RecordStatus)
                            {
                                case WriteTagRecord.TagStatus.Expired:
                                    record.LastError = "Tag is in an invalid State, Skipping";
                                    record.ErrorCode = WriteTagRecord.TagError.AlreadyVerified;
                                    _CurrentTagTid = null;
                                    EndTagWrite(record);
                                    break;
                                case WriteTagRecord.TagStatus.WriteError:
                                    _CurrentTagTid = null;
                                    EndTagWrite(record);
                                    break;
                                case WriteTagRecord.TagStatus.None:
                                case WriteTagRecord.TagStatus.Read:
                                    if (WriteEPC(record.TIDAsBytes, record.NewTag.ToUShortArray()))
                                    {
                                        record.Status = WriteTagRecord.TagStatus.WriteSuccess;
                                    }
                                    else
                                    {
                                        record.Status = WriteTagRecord.TagStatus.WriteError;
                                    }
                                    break;
                                case WriteTagRecord.TagStatus.WriteSuccess:
                                    if (!Tag.EPCData.Equals(record.NewTag))
                                    {
                                        record.Status = WriteTagRecord.TagStatus.WriteError;
                                        if (WriteEPC(record.TIDAsBytes, record.NewTag.ToUShortArray()))
                                        {
                                            record.Status = WriteTagRecord.TagStatus.WriteSuccess;
                                            ReportTagWritten(record);
                                        }
                                        else
                                        {
                                            record.Status = WriteTagRecord.TagStatus.WriteError;
                                        }
                                    }
                                    else
                                    {
                                        _WriteTagEvent.Reset();
                                        record.Status = WriteTagRecord.TagStatus.Verified;
                                        record.ErrorCode = WriteTagRecord.TagError.Success;
                                        _CurrentTagTid = null;
                                        EndTagWrite(record);
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                        // The record is stored back on every pass, including after EndTagWrite, so
                        // its final status is kept.
                        mWriteTagMgr.UpsertTagRecord(record);
                    }
                }
            }
            catch (Exception e)
            {
                Log.AddEvent (LogLevel.ERROR1, "ERROR Polling: {0}", e);
                // An exception is only logged, and the write event stays set, so the next loop
                // pass tries again.
                RetVal = true;
            }
            return RetVal;
        }
       
        /// <summary>
        /// Finds the TAGs (if any) within the RF range of the MX controller
        /// </summary>
        private bool AttemptBlockRead(byte ant, ushort timeout, out List<RFIDTag> Tags)
        {
            Tags = new List<RFIDTag>();
            List<RFIDTag> ReadTags = new List<RFIDTag>();
            byte TagCount = 0;
            bool RetVal = false;
            int TotalTags = 0;

            try
            {
                RetVal = _MercuryComm.ReadyTagBuffer();
                // Antenna selection uses the configured list, and ant is passed through as given.
                RetVal = _MercuryComm.ReadTagMultiple(AntennaSelection.CONFIGURED_LIST, MemoryBank.RESERVED, 0, ant, timeout, ref TagCount);

                if (RetVal)
                {
                    if (TagCount > 0)
                    {
                        do
                        {
                            RetVal = _MercuryComm.GatherTagObjects(MetaDataFlags.DATA, ref ReadTags);

                            foreach(var tag in ReadTags)
                            {
                                // Tags that return no data are dropped. This leaves the write path
                                // with only tags it can select by data.
                                if(tag.TagData.Any())
                                {
                                    Tags.Add(tag);
                                }
                            }

                            RetVal = _MercuryComm.RemainingReadsInTagBuffer(ref TotalTags);
                        }
                        while (TotalTags > 0);
                    }
                }

                if (!RetVal)
                {
                    if (_MercuryComm.GetStatus() != ReaderStatus.NO_ERROR)
                    {
                        if (_MercuryComm.GetStatus() != ReaderStatus.NO_TAGS_FOUND)
                        {
                            SetState(CtrlState.Faulted);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.AddEvent(LogLevel.ERROR1, "ERROR Polling: {0}", e.Message);
                SetState(CtrlState.Faulted);
            }

            return RetVal;
        }

        /// <summary>
        /// Creates a write job for a tag that is not yet known and writes the new EPC to it
        /// </summary>
        protected bool HandleTagWriteNewTag(RFIDTag Tag)
        {
            bool RetVal = false;
            WriteTagRecord record = new WriteTagRecord(Tag.EPCData, Tag.TagData, _TagDataToWrite);
            BayTag96 Tag96 = Tag.EPCData as BayTag96;

            // A tag that already carries the requested EPC is reported complete without writing.
            // Otherwise a write is attempted, and its record goes into WriteSuccess or WriteError.
            if (Tag96 != null && Tag96.Equals(record.NewTag))
            {
                record.Status = WriteTagRecord.TagStatus.Verified;
                HandleCompletedTagWrite(record);
            }
            else if (WriteEPC(record.TIDAsBytes, record.NewTag.ToUShortArray()))
            {
                record.Status = WriteTagRecord.TagStatus.WriteSuccess;
                ReportTagWritten(record);
            }
            else
            {
                record.Status = WriteTagRecord.TagStatus.WriteError;
                ReportTagWriteFailed(record);
            }

            mWriteTagMgr.UpsertTagRecord(record);
            // RetVal is never assigned, so this method always returns false.
            return RetVal;
        }

        /// <summary>
        /// writes the new EPC to the tag holding the given data
        /// </summary>
        /// <param name="SelectData">the data used to select the tag</param>
        /// <param name="NewEPC">the EPC to write</param>
        /// <returns>true if the EPC was written</returns>
		private bool WriteEPC(byte[] SelectData, ushort[] NewEPC)
		{
            return WriteEPC(SelectData, 0, NewEPC);
		}

        /// <summary>
        /// writes the new EPC to the tag holding the given data
        /// </summary>
        /// <param name="SelectData">the data used to select the tag</param>
        /// <param name="AccessPassword">the tag's access password</param>
        /// <param name="NewEPC">the EPC to write</param>
        /// <returns>true if the EPC was written</returns>
		private bool WriteEPC(byte[] SelectData, uint AccessPassword, ushort[] NewEPC)
		{
			bool RetVal = false;
			try
			{
				_MercuryComm.ReadyTagBuffer();
				// The select filter matches the 96 bits from offset 0 of user memory against
				// SelectData.
				SelectFilter Filter = new SelectFilter(SelectContents.GEN2_USER_MEMORY, false, false, 0, 96, SelectData);
				// The EPC is written from word 2 of the EPC bank, after the CRC and PC words.
				RetVal = _MercuryComm.WriteTagData(AccessPassword, MemoryBank.EPC, 2, Filter, NewEPC, ReadTimeoutMs);
			}
			catch
			{
				RetVal = false;
			}
			return RetVal;
		}

        /// <summary>
        /// reports a failed write job
        /// </summary>
        private void ReportTagWriteFailed(WriteTagRecord record)
        {
            TagWriteResponseDelegate WriteTagEvent = TagWriteResponse;
            if (WriteTagEvent == null) {}
            else
            {
                WriteTagEvent(this, record);
            }
            Log.AddEvent(LogLevel.ERROR1, "Tag Write Failed “{0}”", record.ToString());
        }

        /// <summary>
        /// reports a write job whose new EPC was written
        /// </summary>
        private void ReportTagWritten(WriteTagRecord record)
        {
            TagWriteResponseDelegate WriteTagEvent = TagWriteResponse;
            if (WriteTagEvent == null) {}
            else
            {
                WriteTagEvent(this, record);
            }
            Log.AddEvent(LogLevel.Information, "Tag Written “{0}”", record.ToString());
        }

        /// <summary>
        /// fills the tag info back to the calling object and ends the write-tag process
        /// </summary>
        /// <param name="record">completed write job returned by the address of <c>record</c></param>
        private void HandleCompletedTagWrite(WriteTagRecord record)
        {
            TagWriteResponseDelegate WriteTagEvent = TagWriteResponse;
            if (WriteTagEvent == null) {}
            else
            {
                WriteTagEvent(this, record);
            }
            _WriteTagEvent.Reset();
            _ProcessTimeOutTimer.Change(Timeout.Infinite, Timeout.Infinite);
            SetState(CtrlState.Idle);
            Log.AddEvent(LogLevel.Information, "Tag Write Response Caught “{0}”", record.ToString());
        }

		private void RefreshReaderInformation()
		{
			// A failed refresh marks the controller Faulted. Subscribers are told only when the
			// refresh succeeds.
			if(!_MercuryComm.ReadReaderInformation())
			{
				SetState(CtrlState.Faulted);
				return;
			}
			ReaderInformationChangeDelegate Event = ReaderInformationChange;
			if (Event == null)
			{
				return;
			}
			Event (this, _MercuryComm.ReaderInfo);
		}

		private void ProcessTimeOutTimerCallback(Object state)
		{
			_EventQueue.Enqueue(new CtrlEvent(CtrlEventId.ProcessTimeout));
		}

		public static bool DetectUSBReader(out string SerialNumber)
		{
			SerialNumber = String.Empty;

			FTDI.DeviceInfo Ret = null;
			// Only the first device matching the chip ID is returned. SerialNumber stays empty
			// when none is found.
			FTDIPortEXpander.Product_Details((uint)EZ240.FTDI_CHIP_ID, ref Ret);
			if (Ret != null)
			{
				SerialNumber = Ret.SerialNumber;
			}

			return (Ret != null);
		}

		public static bool DetectReader(string ComPort)
		{
			MercuryComm RFID = new MercuryComm();

			try
			{
				RFID.OpenSerialConnection(ComPort);
				bool Ret = RFID.IsTransportListening();
				// The probe always closes its port, so the real connection can open it afterwards.
				RFID.CloseConnection();

				return Ret;
			}
			catch (Exception)
			{
				return false;
			}
		}

        #endregion
    }
}
