using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using GalaxyTrack.Pridanor.BayTagInit;
using GalaxyTrack.Pridanor.TagStructure;
using NorthernApex.RFID.ThingMagic;
using NorthernApex.RFID.ThingMagic.C1G2;
using Xunit;

namespace BayTagInit.Tests
{
    /// <summary>
    /// The reader jobs through MxeControl as the program creates it, on the reader stand-in: its serial number
    /// or port names a field file of "EPC, TID" lines.
    /// </summary>
    public class MxeControlTests : IDisposable
    {
        private const string Epc1 = "300833B2DDD9014000000001";
        private const string Tid1 = "E2801160200074CF085A0A2B";
        private const string Epc2 = "300833B2DDD9014000000002";
        private const string Tid2 = "E2801160200074CF085A0A2C";
        /// <summary>
        /// Upper bound for waiting on an expected event; checks that expect no event sleep for a
        /// fixed time and then test a count.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(5);

        /// <summary>
        /// GetTempFileName creates an empty file, so the port is listening with no tags in its
        /// field until a test writes lines into it.
        /// </summary>
        private readonly string _Field = Path.GetTempFileName();
        private readonly MxeControl _Reader = new MxeControl();
        private readonly BlockingCollection<bool> _Connections = new BlockingCollection<bool>();
        private readonly BlockingCollection<Response> _Writes = new BlockingCollection<Response>();
        private readonly BlockingCollection<List<RFIDTag>> _Reads = new BlockingCollection<List<RFIDTag>>();
        /// <summary>
        /// Keeps every state in the order it was raised, while _State holds only the latest one.
        /// </summary>
        private readonly ConcurrentQueue<MxeControl.CtrlState> _States = new ConcurrentQueue<MxeControl.CtrlState>();
        private MxeControl.CtrlState _State;

        public MxeControlTests()
        {
            _Reader.ConnectionStatusChanged += connected => _Connections.Add(connected);
            // Copies the status and the error at raise time, so a later change to the same record
            // object cannot alter what the test saw.
            _Reader.TagWriteResponse += (sender, record) => _Writes.Add(new Response { Record = record, Status = record.Status, Error = record.ErrorCode });
            _Reader.RFIDTagsRead += (sender, tags) => _Reads.Add(tags);
            _Reader.StatusChange += (sender, state) => { _States.Enqueue(state); _State = state; };
        }

        public void Dispose()
        {
            // Stops the control even when the test already stopped it, bounded at 2 s, then
            // removes the temporary file.
            _Reader.Stop(2000);
            File.Delete(_Field);
        }

        private void Field(params string[] lines)
        {
            File.WriteAllLines(_Field, lines);
        }

        /// <summary>
        /// Fails unless the first connection event within Wait reports true.
        /// </summary>
        private void Connect()
        {
            _Reader.SerialNumber = _Field;
            _Reader.Start();
            bool connected;
            Assert.True(_Connections.TryTake(out connected, Wait) && connected, "the reader did not connect");
        }

        /// <summary>
        /// Walks up the base types because GetField with NonPublic does not return private fields
        /// that a base class declares. If no class in the chain declares the name, info stays null
        /// and GetValue throws.
        /// </summary>
        private static T StandInField<T>(object owner, string field)
        {
            Type type = owner.GetType();
            FieldInfo info = null;
            for (; info == null && type != null; type = type.BaseType)
            {
                info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
            }
            return (T)info.GetValue(owner);
        }

        /// <summary>A write response as it stood when it was raised.</summary>
        private class Response
        {
            public WriteTagRecord Record;
            public WriteTagRecord.TagStatus Status;
            public WriteTagRecord.TagError Error;
        }

        /// <summary>
        /// Gathers write responses until one of them ends the job: Verified, any error other than
        /// None, or a WriteError after an earlier response. It also returns once Wait passes with
        /// no response. A good write therefore gives WriteSuccess and then Verified, which is two
        /// records, and a refused write gives two WriteErrors.
        /// </summary>
        private List<Response> WritesUntilTheJobEnds()
        {
            var records = new List<Response>();
            Response record;
            while (_Writes.TryTake(out record, Wait))
            {
                records.Add(record);
                if (record.Status == WriteTagRecord.TagStatus.Verified || record.Error != WriteTagRecord.TagError.None
                    || (records.Count > 1 && record.Status == WriteTagRecord.TagStatus.WriteError))
                {
                    break;
                }
            }
            return records;
        }

        [Fact]
        public void Connect_ConfiguresTheReader_AndStopCloses()
        {
            Field(Epc1 + ", " + Tid1);
            _Reader.Gen2Session = Session.S2;
            _Reader.Gen2Target = Target.B;
            _Reader.Antenna = Antennas.Antenna1;
            _Reader.TxPower = 21.5;

            Connect();

            Assert.True(_Reader.IsConnected);
            // The control's private reader object, looked up by the field name as it stands.
            object reader = StandInField<object>(_Reader, "_MercuryComm");
            var gen2 = StandInField<Dictionary<ProtocolParam, byte?>>(reader, "_Gen2Params");
            Assert.Equal((byte)Session.S2, gen2[ProtocolParam.GEN2_SESSION]);
            Assert.Equal((byte)Target.B, gen2[ProtocolParam.GEN2_TARGET]);
            Assert.Equal(Antennas.Antenna1, StandInField<Antennas>(reader, "_ReadAntennas"));
            Assert.Equal(2150, StandInField<ushort>(reader, "_ReadPower"));
            Assert.True(StandInField<bool>(reader, "_FullPowerMode"));

            // Stopping must finish within 2 s and raise one more connection event, this time
            // false.
            Assert.True(_Reader.Stop(2000));
            bool connected;
            Assert.True(_Connections.TryTake(out connected, Wait));
            Assert.False(connected);
            Assert.False(_Reader.IsConnected);
            Assert.Equal(MxeControl.CtrlState.Stopped, _State);
        }

        [Fact]
        public void Connect_MissingFieldFile_NeverConnectsAndFaults()
        {
            _Reader.ComPort = _Field + ".missing";
            _Reader.Start();
            // A fixed sleep, because this test checks that events are absent rather than waiting
            // for one.
            Thread.Sleep(800);

            Assert.False(_Reader.IsConnected);
            Assert.Equal(0, _Connections.Count);
            Assert.Contains(MxeControl.CtrlState.Faulted, _States);
            Assert.Equal("Disconnected", _Reader.GetStatusMessage());
        }

        [Fact]
        public void ReadTag_AndStartReadTag_RaiseTheTagsOfTheField()
        {
            Field(Epc1 + ", " + Tid1, Epc2 + "," + Tid2);
            Connect();

            _Reader.ReadTag();
            List<RFIDTag> tags;
            Assert.True(_Reads.TryTake(out tags, Wait));
            // TID is built from the words as uppercase four-digit hex with no separator, so the
            // field's uppercase TIDs come back unchanged.
            Assert.Equal(new[] { Epc1 + "/" + Tid1, Epc2 + "/" + Tid2 }, tags.Select(t => t.EPCString + "/" + t.TID));

            // A continuous read with a 10 s limit; one batch is enough here, and a stop with wait
            // must return the control to Idle.
            _Reader.StartReadTag(10000);
            Assert.True(_Reads.TryTake(out tags, Wait));
            Assert.Equal(2, tags.Count);
            Assert.True(_Reader.StopReadTagWithWait(2000));
            Assert.Equal(MxeControl.CtrlState.Idle, _State);
        }

        [Fact]
        public void Inventory_RaisesANewTagOnce_AndAgainAfterAGapLongerThanItsTimeout()
        {
            var seen = new BlockingCollection<string>();
            _Reader.InventoryTagRead += (sender, tag) => seen.Add(tag.EPCString);
            Field(Epc1 + ", " + Tid1);
            Connect();

            _Reader.StartInventory(1000);
            string epc;
            Assert.True(seen.TryTake(out epc, Wait));
            Assert.Equal(Epc1, epc);
            // The discard only confirms that a whole-field read was also raised.
            Assert.True(_Reads.TryTake(out _, Wait), "the inventory also reports the whole field");

            Field(Epc1 + ", " + Tid1, Epc2 + ", " + Tid2);
            Assert.True(seen.TryTake(out epc, Wait));
            Assert.Equal(Epc2, epc);
            Thread.Sleep(1200);
            Assert.Equal(0, seen.Count);

            Field();
            Thread.Sleep(1600);
            Field(Epc1 + ", " + Tid1);
            Assert.True(seen.TryTake(out epc, Wait));
            Assert.Equal(Epc1, epc);

            Assert.True(_Reader.StopInventoryWithWait(2000));
            Thread.Sleep(1200);
            Assert.Equal(0, seen.Count);
        }

        [Fact]
        public void WriteTag_WritesTheBayTagIntoTheOneTag_ThenReportsItVerified()
        {
            Field(Epc1 + ", " + Tid1);
            Connect();
            // The job should write this tag's EPC over the single tag's EPC words and leave the
            // TID after the comma as it was. The file check therefore needs the tag's string form
            // to equal the uppercase hex of the words written.
            var bayTag = new BayTag96(BayTag96.FilterValues.Bay, "001", "A1", "B2", 3);

            _Reader.ClearWriteTagBuffer();
            _Reader.StartWriteTag(5000, bayTag);
            List<Response> records = WritesUntilTheJobEnds();

            Assert.Equal(2, records.Count);
            Assert.Equal(WriteTagRecord.TagStatus.WriteSuccess, records[0].Status);
            Assert.Equal(WriteTagRecord.TagStatus.Verified, records[1].Status);
            Assert.Equal(WriteTagRecord.TagError.Success, records[1].Error);
            Assert.Equal(bayTag, records[1].Record.NewTag);
            Assert.Equal(new[] { bayTag + ", " + Tid1 }, File.ReadAllLines(_Field));
            // No further response within 1 s shows that the job ended at Verified.
            Thread.Sleep(1000);
            Assert.Equal(0, _Writes.Count);
            Assert.Equal(MxeControl.CtrlState.Idle, _State);
        }

        [Fact]
        public void WriteTag_TwoTagsInTheField_EndsWithMultiTagError()
        {
            Field(Epc1 + ", " + Tid1, Epc2 + ", " + Tid2);
            Connect();

            _Reader.StartWriteTag(5000, new BayTag96(BayTag96.FilterValues.Bay, "001", "A1", "B2", 0));
            List<Response> records = WritesUntilTheJobEnds();

            Assert.Equal(WriteTagRecord.TagError.MultiTagError, records.Single().Error);
            Assert.Equal(new[] { Epc1 + ", " + Tid1, Epc2 + ", " + Tid2 }, File.ReadAllLines(_Field));
        }

        [Fact]
        public void WriteTag_RefusedByTheReader_EndsInWriteError()
        {
            // A 64-bit TID can't match the 96-bit select filter, so the reader refuses the write.
            Field(Epc1 + ", E2801160200074CF");
            Connect();

            _Reader.StartWriteTag(5000, new BayTag96(BayTag96.FilterValues.Bay, "001", "A1", "B2", 0));
            List<Response> records = WritesUntilTheJobEnds();

            Assert.Equal(2, records.Count);
            Assert.All(records, r => Assert.Equal(WriteTagRecord.TagStatus.WriteError, r.Status));
            Assert.Equal(new[] { Epc1 + ", E2801160200074CF" }, File.ReadAllLines(_Field));
        }

        [Fact]
        public void WriteTag_ThatCannotFinish_RaisesRFIDProcessTimeoutAfterItsTimeout()
        {
            var timedOut = new ManualResetEventSlim();
            _Reader.RFIDProcessTimeout += sender => timedOut.Set();
            Field();
            Connect();

            Stopwatch clock = Stopwatch.StartNew();
            _Reader.StartWriteTag(800, new BayTag96(BayTag96.FilterValues.Bay, "001", "A1", "B2", 0));

            Assert.True(timedOut.Wait(Wait));
            Assert.InRange(clock.ElapsedMilliseconds, 700, 4000);
            Assert.Equal(MxeControl.CtrlState.Faulted, _State);
        }

        [Fact]
        public void DetectReader_FindsAListeningPortOnly_AndNoUsbReaderIsAttached()
        {
            Field(Epc1 + ", " + Tid1);
            Assert.True(MxeControl.DetectReader(_Field));
            Assert.False(MxeControl.DetectReader(_Field + ".missing"));

            string serialNumber;
            Assert.False(MxeControl.DetectUSBReader(out serialNumber));
            Assert.Equal(string.Empty, serialNumber);
        }

        [Fact]
        public void TxPower_IsClampedToTheReadersMinimumAndMaximum()
        {
            Field();
            Connect();

            _Reader.TxPower = 99;
            Assert.Equal(_Reader.MaxTxPower_dBm, _Reader.TxPower);
            _Reader.TxPower = -3;
            Assert.Equal(_Reader.MinTxPower_dBm, _Reader.TxPower);
            _Reader.TxPower = 21.5;
            Assert.Equal(21.5, _Reader.TxPower);
        }

        [Fact]
        public void Gen2StartingQ_KeepsFourToSevenOnly()
        {
            _Reader.Gen2StartingQ = 7;
            _Reader.Gen2StartingQ = 8;
            Assert.Equal(7, _Reader.Gen2StartingQ);
            _Reader.Gen2StartingQ = 3;
            Assert.Equal(7, _Reader.Gen2StartingQ);
            _Reader.Gen2StartingQ = 4;
            Assert.Equal(4, _Reader.Gen2StartingQ);
        }
    }
}
