namespace GalaxyTrack.Pridanor.BayTagInit
{
	/// <summary>
	/// Constants shared by the program's parts.
	/// </summary>
	internal static class Global
	{
		/// <summary>Logged with the error when the settings file could not be read and was replaced.</summary>
		internal const string MSG_CONFIGERR = "The settings file could not be read; it was kept as a dated backup and the defaults were written: {0}";
		internal const string LOCALHOST_IP = "127.0.0.1";
		internal const int COREPRT_DFLT = 20051;
	}
}
