// Stand-in for the vendor library's EPC classes (NorthernApex.RFID.EPCglobal.TDS): an EPC is its 16-bit words,
// and two encodings are equal when their words are.
using System.Linq;

namespace NorthernApex.RFID.EPCglobal.TDS
{
    public abstract class EPCEncoding
    {
        /// <summary>The EPC's words, most significant first.</summary>
        public abstract ushort[] ToUShortArray();

        public virtual int Numbits
        {
            get { return ToUShortArray().Length * 16; }
        }

        public EPCEncoding Clone()
        {
            return (EPCEncoding)MemberwiseClone();
        }

        /// <summary>The EPC in hex, four digits a word.</summary>
        public override string ToString()
        {
            return string.Concat(ToUShortArray().Select(word => word.ToString("X4")));
        }

        public override bool Equals(object obj)
        {
            EPCEncoding other = obj as EPCEncoding;
            return other != null && ToUShortArray().SequenceEqual(other.ToUShortArray());
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }
    }

    /// <summary>An EPC as it was read from a tag's memory.</summary>
    public class EPCMemory : EPCEncoding
    {
        private readonly ushort[] _Words;

        public EPCMemory(ushort[] Words)
        {
            _Words = (ushort[])Words.Clone();
        }

        public override ushort[] ToUShortArray()
        {
            return (ushort[])_Words.Clone();
        }
    }
}
