using System.IO;

namespace App2
{
	/// <summary>
	/// Reads a hidden payload resource. The payload and its decoding are not part of this source: the bytes
	/// are returned as they are stored, and a missing resource fails the read.
	/// </summary>
	internal static class ResourceStreamReader
	{
		internal static byte[] Read(long key, Stream stream)
		{
			if (stream == null)
			{
				throw new FileNotFoundException("The program's hidden payload resource is not part of this build.");
			}
			using (MemoryStream bytes = new MemoryStream())
			{
				stream.CopyTo(bytes);
				return bytes.ToArray();
			}
		}
	}
}
