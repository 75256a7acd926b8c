/*
 * Holds the state of one tag-write attempt: the tag's original EPC, its TID words, an optional new
 * EPC, a status, an error code and timestamps. WriteTagManager keys these records by TIDAsString.
 * For a TID already present, it calls Update on the stored record with the incoming status instead
 * of replacing it. IsSuccess combines ErrorCode and Status, and IsExpired uses the same 2500 ms
 * window as TagRecord.
 */
using System;
using NorthernApex.RFID.EPCglobal.TDS;
using NorthernApex.Utility;

namespace GalaxyTrack.Pridanor.BayTagInit
{
  public class WriteTagRecord
  {
    public enum TagError
    { None, Success, NewTagError, MultiTagError, AlreadyVerified }

    public enum TagStatus
    { None, Read, WriteError, WriteSuccess, Verified, AlreadyEncodedTag, Visibility, Expired }

    private const int EXPIRATIONTIME = 2500;
    private EPCEncoding _OriginalTag;
    private ushort[] _TagTID;
    private EPCEncoding _NewTag;
    private TagStatus _Status;
    private TagError _ErrorCode;
    private DateTime _FirstSeen;
    private DateTime _LastSeen;
    private string _LastError;

    public WriteTagRecord()
    {
      _NewTag = null;
      _OriginalTag = null;
      FirstSeen = DateTime.Now;
      LastSeen = DateTime.Now;
      Status = TagStatus.None;
    }

    /// <summary>
    /// Error-only records set no tag, TID or timestamps. LastSeen stays DateTime.MinValue, so
    /// IsExpired is true at once, and TIDAsString is null.
    /// </summary>
    public WriteTagRecord(string ErrMsg, TagError ErrorCode)
    {
      this.ErrorCode = ErrorCode;
      LastError = ErrMsg;
    }

    public WriteTagRecord(EPCEncoding OriginalTag, ushort[] TagTID)
    {
      _OriginalTag = OriginalTag.Clone();
      // The TID array is stored through ArrayEx.Clone rather than as the passed reference.
      _TagTID = ArrayEx.Clone(TagTID);
      _NewTag = null;
      FirstSeen = DateTime.Now;
      LastSeen = DateTime.Now;
      Status = TagStatus.None;
    }

    public WriteTagRecord(EPCEncoding OriginalTag, ushort[] TagTID, EPCEncoding NewTag)
    {
      _OriginalTag = OriginalTag.Clone();
      _TagTID = ArrayEx.Clone(TagTID);
      _NewTag = NewTag.Clone();
      FirstSeen = DateTime.Now;
      LastSeen = DateTime.Now;
      Status = TagStatus.None;
    }

    public void Update(TagStatus NewStatus)
    {
      LastSeen = DateTime.Now;
      Status = NewStatus;
    }

    /// <summary>
    /// Considered a success if the error code is Success
    /// and the TagStatus is WriteSuccess.
    /// </summary>
    public bool IsSuccess
    {
      get
      {
        // The tag constructors leave ErrorCode at None, so a caller must set it to Success as well
        // as reaching WriteSuccess for this to be true.
        return (ErrorCode == TagError.Success && Status == TagStatus.WriteSuccess);
      }
    }

    #region Public Properties
    /////////////////////////////////////////////////OPERATION START
    public bool IsExpired
    {
      get
      {
        TimeSpan ts = DateTime.Now.Subtract(LastSeen);
        // A record updated 2600 ms ago is expired, and one at exactly 2500 ms is not.
        return ts.TotalMilliseconds > EXPIRATIONTIME;
      }
    }

    ///////////////////////////////////////OPERATION END
    public TagStatus Status
    {
      get { return _Status; }
      set { _Status = value; }
    }

    public TagError ErrorCode
    {
      get { return _ErrorCode; }
      set { _ErrorCode = value; }
    }

    public DateTime FirstSeen
    {
      get { return _FirstSeen; }
      private set { _FirstSeen = value; }
    }

    public DateTime LastSeen
    {
      get { return _LastSeen; }
      set { _LastSeen = value; }
    }

    public string LastError
    {
      get { return _LastError; }
      set { _LastError = value; }
    }

    public EPCEncoding OriginalTag
    {
      get { return _OriginalTag; }
    }

    public string TIDAsString
    {
      get
      {
        // Returns null for a missing or empty TID, which matters because this string is the
        // WriteTagManager key.
        if (_TagTID == null || _TagTID.Length == 0)
          return null;
        return ArrayEx.AsString(_TagTID, "0x", "");
      }
    }

    public byte[] TIDAsBytes
    {
      get
      {
        // Unlike TIDAsString, an empty TID array does not give null here; it goes through
        // ByteWriter, giving whatever bytes it produces for no words.
        if (_TagTID == null)
          return null;
        ByteWriter bw = new ByteWriter();
        bw.AddUInt16Array(_TagTID);
        return bw.ToArray();
      }
    }

    public EPCEncoding NewTag
    {
      get { return _NewTag; }
    }

    #endregion
  } // of class WriteTagRecord
} // of namespace GalaxyTrack.Pridanor.BayTagInit
