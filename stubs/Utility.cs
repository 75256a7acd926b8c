// Stand-ins for the vendor library's small helpers (NorthernApex.Services, NorthernApex.Utility).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace NorthernApex
{
    public static class Services
    {
        /// <summary>The running program's version and the date it was built, ready for a format string.</summary>
        public static object[] GetVersion()
        {
            Assembly program = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            return new object[] { program.GetName().Version, File.GetLastWriteTime(program.Location).ToShortDateString() };
        }
    }
}

namespace NorthernApex.Utility
{
    public static class ArrayEx
    {
        public static T[] Clone<T>(T[] Source)
        {
            return Source == null ? null : (T[])Source.Clone();
        }

        /// <summary>Each word as four hex digits after the prefix, the words joined by the separator.</summary>
        public static string AsString(ushort[] Words, string Prefix, string Separator)
        {
            return string.Join(Separator, Words.Select(word => Prefix + word.ToString("X4")));
        }
    }

    /// <summary>Collects values as bytes, most significant byte first.</summary>
    public class ByteWriter
    {
        private readonly List<byte> _Bytes = new List<byte>();

        public void AddUInt16Array(ushort[] Words)
        {
            foreach (ushort word in Words)
            {
                _Bytes.Add((byte)(word >> 8));
                _Bytes.Add((byte)word);
            }
        }

        public byte[] ToArray()
        {
            return _Bytes.ToArray();
        }
    }
}
