/*
 * Checks with xUnit facts when inventory and write tag records expire, and how the two managers
 * merge repeated records under one key. Records and managers are built directly, and LastSeen is
 * set by hand to place a record on either side of the expiry limit.
 */
using System;
using GalaxyTrack.Pridanor.BayTagInit;
using NorthernApex.RFID.EPCglobal.TDS;
using Xunit;

namespace BayTagInit.Tests
{
    /// <summary>The rules of the tag records and their managers that the inventory and write jobs rest on.</summary>
    public class TagRecordTests
    {
        private static readonly EPCMemory Epc = new EPCMemory(new ushort[] { 0x3008, 0x33B2, 0xDDD9, 0x0140, 0, 1 });
        private static readonly ushort[] Tid = { 0xE280, 0x1160, 0x2000, 0x74CF, 0x085A, 0x0A2B };

        [Fact]
        public void Records_ExpireStrictlyAfter2500msWithoutASighting()
        {
            var tag = new TagRecord(Epc);
            var write = new WriteTagRecord(Epc, Tid);

            // 2400 ms ago is inside the 2500 ms window and 2600 ms is outside it; the 100 ms
            // margins absorb the time that passes before IsExpired is read.
            tag.LastSeen = write.LastSeen = DateTime.Now.AddMilliseconds(-2400);
            Assert.False(tag.IsExpired);
            Assert.False(write.IsExpired);

            tag.LastSeen = write.LastSeen = DateTime.Now.AddMilliseconds(-2600);
            Assert.True(tag.IsExpired);
            Assert.True(write.IsExpired);

            // Update is expected to refresh the sighting time, so a record that had expired is
            // live again.
            tag.Update(TagRecord.TagStatus.Read);
            write.Update(WriteTagRecord.TagStatus.Read);
            Assert.False(tag.IsExpired);
            Assert.False(write.IsExpired);
        }

        [Fact]
        public void WriteTagRecord_WithoutATid_HasNoKey_AndIsNotStored()
        {
            Assert.Null(new WriteTagRecord(Epc, null).TIDAsString);
            Assert.Null(new WriteTagRecord(Epc, new ushort[0]).TIDAsString);
            // The key is every TID word as 0x plus four upper-case hex digits, joined with no
            // separator.
            Assert.Equal("0xE2800x11600x20000x74CF0x085A0x0A2B", new WriteTagRecord(Epc, Tid).TIDAsString);

            var manager = new WriteTagManager();
            manager.UpsertTagRecord(new WriteTagRecord(Epc, null));
            Assert.Empty(manager);
        }

        [Fact]
        public void Managers_UpsertKeepsOneRecordPerKey()
        {
            var writes = new WriteTagManager();
            var first = new WriteTagRecord(Epc, Tid);
            writes.UpsertTagRecord(first);
            // Same TID under a different EPC: the write key is the TID, so this merges into the
            // first record.
            var again = new WriteTagRecord(new EPCMemory(new ushort[] { 1, 2, 3, 4, 5, 6 }), Tid);
            again.Status = WriteTagRecord.TagStatus.WriteSuccess;
            writes.UpsertTagRecord(again);

            Assert.Single(writes);
            Assert.Same(first, writes[first.TIDAsString]);
            Assert.Equal(WriteTagRecord.TagStatus.WriteSuccess, first.Status);
            // The stored record takes the newer status but keeps its own EPC.
            Assert.Equal(Epc, first.OriginalTag);

            var inventory = new InventoryTagManager();
            var seen = new TagRecord(Epc);
            seen.LastSeen = DateTime.Now.AddSeconds(-10);
            inventory.UpsertTagRecord(seen);
            var seenAgain = new TagRecord(Epc);
            // Same EPC key, so the older object stays and takes the newer LastSeen.
            inventory.UpsertTagRecord(seenAgain);

            Assert.Single(inventory);
            Assert.Same(seen, inventory[Epc.ToString()]);
            Assert.Equal(seenAgain.LastSeen, seen.LastSeen);
        }
    }
}
