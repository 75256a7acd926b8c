/*
 * Tracks one RFID tag seen by a reader: the EPC it carried, an optional replacement EPC, a status,
 * and when it was first and last seen. Callers move it through TagStatus values with Update, which
 * also refreshes LastSeen. IsExpired reports a record that has not been updated within 2500 ms.
 */
using System;
using NorthernApex.RFID.EPCglobal.TDS;
using NorthernApex.Logger;

namespace GalaxyTrack.Pridanor.BayTagInit
{
  public class TagRecord
  {
		public enum TagStatus
    { None, Read, WriteError, WriteSuccess, Expired, WrongItemNumber, Success, Visibility, RecodeLookupFailed, WouldRequireConversion }

		private const int EXPIRATIONTIME = 2500;
		private TagStatus _Status;
		private DateTime _FirstSeen;
		private DateTime _LastSeen;
		private string _LastError;
		private string _TagId;
		private EPCEncoding _OriginalTag;
		private EPCEncoding _NewTag;

		public TagRecord(EPCEncoding OriginalTag)
    {
			// TagId is fixed from the original encoding's text at construction and has no public
			// setter to change it later.
			_TagId = OriginalTag.ToString();
			// Stores what Clone returns rather than the passed reference.
			_OriginalTag = OriginalTag.Clone();
			_NewTag = null;
			FirstSeen = DateTime.Now;
			LastSeen = DateTime.Now;
			Status = TagStatus.None;
    }

		public TagRecord(EPCEncoding OriginalTag, EPCEncoding NewTag)
    {
			_TagId = OriginalTag.ToString();
			_OriginalTag = OriginalTag.Clone();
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

		#region Public Properties
		/////////////////////////////////////////////////OPERATION START
		public bool IsExpired
    {
      get
      {
				// Measured from LastSeen, not FirstSeen: a record last updated 2600 ms ago is
				// expired, and one at exactly 2500 ms is not.
				TimeSpan ts = DateTime.Now.Subtract(LastSeen);
				return ts.TotalMilliseconds > EXPIRATIONTIME;
      }
    }

		public int Numbits
    {
      get
      {
        // Zero when no new encoding was supplied, as with the one-argument constructor.
        if (_NewTag == null)
          return 0;
        return _NewTag.Numbits;
      }
    }

		public int NumWordsToWrite
		{
			get
			{
				// Visibility-status records report 6 words, and every other status reports 8.
				if (Status == TagStatus.Visibility)
					return 6;
				return 8;
			}
		}

		///////////////////////////////////////OPERATION END
		public TagStatus Status
		{
			get { return _Status; }
			set { _Status = value; }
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

		public string TagId
		{
			get { return _TagId; }
			private set { _TagId = value; }
		}

		public EPCEncoding OriginalTag
		{
			get { return _OriginalTag; }
			private set { _OriginalTag = value; }
		}

		public EPCEncoding NewTag
		{
			get { return _NewTag; }
			private set { _NewTag = value; }
		}

		#endregion
  } // of class TagRecord
} // of namespace GalaxyTrack.Pridanor.BayTagInit
