using System.Text.RegularExpressions;
using System.Windows.Forms;
using GalaxyTrack.Pridanor.BayTagInit;

namespace App2
{
	/// <summary>Turns on the visual styles of the controls.</summary>
	internal static class EnableVisualStyles
	{
		internal static void Invoke()
		{
			Application.EnableVisualStyles();
		}
	}

	/// <summary>Chooses GDI+ (true) or GDI (false) text rendering for the controls.</summary>
	internal static class SetCompatibleTextRendering
	{
		internal static void Invoke(bool compatibleTextRendering)
		{
			Application.SetCompatibleTextRenderingDefault(compatibleTextRendering);
		}
	}

	/// <summary>Creates the main window.</summary>
	internal static class CreateMainForm
	{
		internal static Form Invoke()
		{
			return new frmMain();
		}
	}

	/// <summary>Runs the message loop of the main window.</summary>
	internal static class RunMainForm
	{
		internal static void Invoke(Form mainForm)
		{
			Application.Run(mainForm);
		}
	}

	/// <summary>True when the whole of data matches the pattern.</summary>
	internal static class RegexMatch
	{
		internal static bool Invoke(string data, string pattern)
		{
			return Regex.IsMatch(data, pattern);
		}
	}

	/// <summary>The program's settings.</summary>
	internal static class GetConfiguration
	{
		internal static AppConfig Invoke()
		{
			return App.Configuration;
		}
	}

	/// <summary>The warehouse code written into bay tags.</summary>
	internal static class GetBayTagWarehouse
	{
		internal static string Call(AppConfig config)
		{
			return config.BayTag_Warehouse;
		}
	}

	/// <summary>The antenna configuration written into bay tags.</summary>
	internal static class GetBayTagAntConfig
	{
		internal static ushort Call(AppConfig config)
		{
			return config.BayTag_AntConfig;
		}
	}
}
