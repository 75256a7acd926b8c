/*
 * Loads a second embedded resource into Payload and decodes length-prefixed UTF-16 strings from it
 * by byte offset, interning each result.
 */
using System;
using System.IO;
using System.Reflection;

namespace App2
{
    internal sealed class StringTable
    {
        internal static readonly byte[] Payload;
        static StringTable()
        {
            if (Payload == null)
            {
                string name = "R2FsYXh5VHJhY2suRGV4Y29tLkJheVRhZ0luaXQk";
                byte[] bytes = System.Convert.FromBase64String(name);
                name = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(name);
                Payload = ResourceStreamReader.Read(97L, stream);
            }
        }
        public StringTable()
        {
        }
        internal static string GetString(int offset)
        {
            // Uses the same prefix scheme as BinaryResource.CopyBlock: one, two or four bytes,
            // chosen by the top two bits of the first byte.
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
            // Zero length returns string.Empty without decoding or interning.
            if (length < 1)
            {
                return string.Empty;
            }
            // The length counts bytes, not characters: a prefix of 0x0A followed by ten bytes
            // decodes to five UTF-16 little-endian characters.
            string text = System.Text.Encoding.Unicode.GetString(Payload, offset, length);
            // Interning makes repeated lookups of equal text return the same string instance.
            return string.Intern(text);
        }
    }
}
