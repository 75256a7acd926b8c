using System.Drawing;

namespace GalaxyTrack.Pridanor.BayTagInit.Properties
{
	/// <summary>
	/// The main window's images and strings. The images are blank placeholders: the program's art is not part
	/// of this source.
	/// </summary>
	internal static class Resources
	{
		internal static Bitmap connect { get { return Placeholder(); } }
		internal static Bitmap readTag { get { return Placeholder(); } }
		internal static Bitmap clear { get { return Placeholder(); } }
		internal static Bitmap logo { get { return Placeholder(); } }

		internal static string Version { get { return "Version " + AppConfig.AssemblyInfo.Version.ToString(3); } }

		/// <summary>Part of the model number of a scanner that sits in an imager socket.</summary>
		internal static string scanner_ImagerSocket { get { return "IMAGER-SOCKET"; } }

		private static Bitmap Placeholder()
		{
			return new Bitmap(32, 32);
		}
	}
}
