/*
 * Loads an embedded manifest resource once into the shared Payload byte array and serves typed
 * reads from it: fixed-size numbers read directly at a byte offset, and length-prefixed blocks
 * copied into a caller's array. The static constructor runs before any static member is used, so
 * every reader sees the loaded bytes.
 */
using System;
using System.IO;
using System.Reflection;

namespace App2
{
    internal sealed class BinaryResource
    {
        internal static readonly byte[] Payload;
        internal readonly int stamp;
        static BinaryResource()
        {
            if (Payload == null)
            {
                // The resource name is kept Base64-encoded and is turned back into text as UTF-8
                // before the lookup.
                string name = "R2FsYXh5VHJhY2suRGV4Y29tLkJheVRhZ0luaXQl";
                byte[] bytes = System.Convert.FromBase64String(name);
                name = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(name);
                Payload = ResourceStreamReader.Read(97L, stream);
            }
        }
        public BinaryResource()
        {
        }
        /// <summary>
        /// Offsets are byte positions in Payload, and BitConverter reads in the machine's byte
        /// order.
        /// </summary>
        internal static int GetInt32(int offset)
        {
            return BitConverter.ToInt32(Payload, offset);
        }
        internal static long GetInt64(int offset)
        {
            return BitConverter.ToInt64(Payload, offset);
        }
        internal static float GetSingle(int offset)
        {
            return BitConverter.ToSingle(Payload, offset);
        }
        internal static double GetDouble(int offset)
        {
            return BitConverter.ToDouble(Payload, offset);
        }
        internal static void CopyBlock(Array destination, int offset)
        {
            // The length prefix is one byte when the top bit is clear (0 to 127). It is two bytes
            // when the top bits are 10, so 0x81 0x02 gives 258. Otherwise it is four bytes with
            // the top two bits masked off.
            int length = 0;
            if ((Payload[offset] & 128) == 0)
            {
                length = Payload[offset];
                offset++;
            }
            else if ((Payload[offset] & 64) == 0)
            {
                length = (Payload[offset] & -129) << 8;
                length |= Payload[offset + 1];
                offset += 2;
            }
            else
            {
                length = (Payload[offset] & -193) << 24;
                length |= Payload[offset + 1] << 16;
                length |= Payload[offset + 2] << 8;
                length |= Payload[offset + 3];
                offset += 4;
            }
            // A zero length copies nothing and leaves destination untouched.
            if (length < 1)
            {
                return;
            }
            System.Buffer.BlockCopy(Payload, offset, destination, 0, length);
        }
    }
}
