using System;
using System.Collections.Generic;
using NorthernApex.Logger;
namespace GalaxyTrack.Pridanor.BayTagInit
{
    /// <summary>
    /// this may change, just sets up handling of tags to be inventoried
    /// </summary>
    public class InventoryTagManager: SortedDictionary<string, TagRecord>
    {
        /// <summary>
        /// default cotr
        /// </summary>
        public InventoryTagManager()
        {

        }
        /// <summary>
        /// Adds a tag not yet present, keyed by TagId. For a tag already present, only LastSeen
        /// is copied from the new read; the stored record object and its other fields stay as they
        /// were.
        /// </summary>
        public void UpsertTagRecord(TagRecord TagRec)
        {
            // Any exception is logged and swallowed, so the caller is never told the upsert
            // failed.
            try
            {
                if (this.ContainsKey(TagRec.TagId))
                {
                    this[TagRec.TagId].LastSeen = TagRec.LastSeen;
                }
                else
                {
                    // Plain SortedDictionary indexer, so keys sort by string order, not
                    // numerically.
                    this.Add(TagRec.TagId, TagRec);
                }

            }
            catch (Exception e)
            {
                Log.AddEvent(LogLevel.Error, "UpsertTagRecord Exception : {0}", e.Message);
            }
        }
    }
}
