/*
 * Represents a storage location: aisle and bay are cut from a tag string, while warehouse and
 * antenna setting come from the current configuration.
 */
using System.Runtime.Versioning;

namespace App2
{
	internal sealed class TagLocation
	{
		private string warehouse;

		private string aisle;

		private string bay;

		private ushort antennaConfig;

		/// <summary>
		/// Nine uppercase letters or digits, grouped as three, two, two and two characters.
		/// </summary>
		public const string LocationPattern = "^[0-9A-Z]{3}[0-9A-Z]{2}[0-9A-Z]{2}[0-9A-Z]{2}$";

		public string Warehouse
		{
			get
			{
				return this.warehouse;
			}
			set
			{
				this.warehouse = value;
			}
		}

		public string Aisle
		{
			get
			{
				return this.aisle;
			}
			set
			{
				this.aisle = value;
			}
		}

		public string Bay
		{
			get
			{
				return this.bay;
			}
			set
			{
				this.bay = value;
			}
		}

		public ushort AntennaConfig
		{
			get
			{
				return this.antennaConfig;
			}
			set
			{
				this.antennaConfig = value;
			}
		}

		public TagLocation()
		{
		}

		public TagLocation(string data)
		{
			// On a non-matching input, nothing is thrown and every field keeps its default (null
			// strings, zero antenna setting).
			if (RegexMatch.Invoke(data, StringTable.GetString(752)))
			{
				// The warehouse ignores the input string.
				this.Warehouse = GetBayTagWarehouse.Call(GetConfiguration.Invoke());
				this.Aisle = data.Substring(BinaryResource.GetInt32(60), BinaryResource.GetInt32(64));
				this.Bay = data.Substring(BinaryResource.GetInt32(68), BinaryResource.GetInt32(72));
				this.AntennaConfig = GetBayTagAntConfig.Call(GetConfiguration.Invoke());
			}
		}
	}
}
