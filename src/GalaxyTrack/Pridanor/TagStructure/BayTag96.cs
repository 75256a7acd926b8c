using System;
using System.Text;
using NorthernApex.RFID.EPCglobal.TDS;

namespace GalaxyTrack.Pridanor.TagStructure
{
	/// <summary>
	/// The 96-bit EPC of a bay tag: one byte of header, one of filter, the warehouse (3), aisle (2) and bay (2)
	/// codes as ASCII, one reserved byte, then the antenna configuration in two bytes, most significant first.
	/// </summary>
	public class BayTag96 : EPCEncoding
	{
		public enum FilterValues : byte { Bay = 1 }

		private const byte HEADER = 0xBA;
		private readonly byte[] _Bytes = new byte[12];

		public BayTag96(FilterValues Filter, string Warehouse, string Aisle, string Bay, ushort AntennaConfig)
		{
			_Bytes[0] = HEADER;
			_Bytes[1] = (byte)Filter;
			PutCode(Warehouse, 2, 3);
			PutCode(Aisle, 5, 2);
			PutCode(Bay, 7, 2);
			_Bytes[10] = (byte)(AntennaConfig >> 8);
			_Bytes[11] = (byte)AntennaConfig;
		}

		public override int Numbits
		{
			get { return 96; }
		}

		public override ushort[] ToUShortArray()
		{
			ushort[] words = new ushort[6];
			for (int i = 0; i < words.Length; i++)
			{
				words[i] = (ushort)((_Bytes[2 * i] << 8) | _Bytes[2 * i + 1]);
			}
			return words;
		}

		/// <summary>Puts a code of at most width characters, padded with spaces, at the offset.</summary>
		private void PutCode(string Code, int Offset, int Width)
		{
			if (Code == null || Code.Length > Width)
			{
				throw new ArgumentException(string.Format("A code of at most {0} characters is needed: '{1}'", Width, Code));
			}
			Encoding.ASCII.GetBytes(Code.PadRight(Width), 0, Width, _Bytes, Offset);
		}
	}
}
