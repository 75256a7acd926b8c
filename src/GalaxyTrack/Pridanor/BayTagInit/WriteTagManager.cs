using System;
using System.Collections.Generic;
using NorthernApex.Logger;

namespace GalaxyTrack.Pridanor.BayTagInit
{
  /// <summary>
  /// Write records are keyed by TID string, so one physical chip maps to one entry and the entries
  /// iterate in TID order.
  /// </summary>
  public class WriteTagManager : SortedDictionary<string, WriteTagRecord>
  {

    public WriteTagManager()
    {
    }

    /// <summary>
    /// If a WriteTagRecord with the same TID exists already, its status will be updated, otherwise a new
    /// record will be added.
    /// </summary>
    /// <param name="TagRec"></param>
    public void UpsertTagRecord(WriteTagRecord TagRec)
    {
      try
      {
        // A record with no TID has a null key. The null key throws here, and the error is only
        // logged.
        if (ContainsKey(TagRec.TIDAsString))
        {
          // An existing entry keeps its own times and encodings. Only its status and LastSeen
          // change.
          this[TagRec.TIDAsString].Update(TagRec.Status);
        }
        else
        {
          Add(TagRec.TIDAsString, TagRec);
        }
      }
      catch (Exception ex)
      {
        // Failures are logged and swallowed, so callers cannot tell whether the upsert happened.
        Log.AddEvent(LogLevel.Error, "UpserTag error {0}", ex.Message);
      }
    }
  }
}
