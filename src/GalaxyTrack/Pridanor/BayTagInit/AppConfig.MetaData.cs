using System;
using System.Collections.Generic;
using System.Reflection;

namespace GalaxyTrack.Pridanor.BayTagInit
{
	public partial class AppConfig
	{
		public static class AssemblyInfo
		{
			static Assembly _Assembly = Assembly.GetExecutingAssembly() ?? Assembly.GetEntryAssembly();

			static string _Description = null;
			static string _Title = null;
			static string _Product = null;
			static string _Copyright = null;
			static string _Trademark = null;
			private static string _Company;

			///<summary>Assembly name with extension</summary>
			public static string AssemblyName { get { return System.IO.Path.GetFileName(_Assembly.Location); } }
			///<summary>Assembly description.</summary>
			public static string Description
			{
				get
				{
					// Null means the attribute has not been looked up yet. Storing "" for a
					// missing attribute marks it as looked up, so the reflection call runs at most
					// once; the other cached properties follow the same pattern.
					if (AssemblyInfo._Description == null)
					{
						var attribute = (AssemblyDescriptionAttribute)GetMyAttribute(typeof(AssemblyDescriptionAttribute));

						if (attribute != null) AssemblyInfo._Description = attribute.Description;
						else AssemblyInfo._Description = "";
					}

					return AssemblyInfo._Description;
				}
			}
			///<summary>Name of parent directory of this assembly</summary>
			public static string DirectoryPath { get { return System.IO.Path.GetDirectoryName(_Assembly.Location); } }

			///<summary>Loaded assemblies.</summary>
			public static System.Collections.ObjectModel.ReadOnlyCollection<Assembly> LoadedAssemblies
			{
				get
				{
					// Each call copies the domain's current assemblies into a new collection. An
					// assembly loaded later does not appear in a list already returned.
					System.Collections.ObjectModel.Collection<Assembly> assemblies = new System.Collections.ObjectModel.Collection<Assembly>();

					foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
						assemblies.Add(asm);

					return new System.Collections.ObjectModel.ReadOnlyCollection<Assembly>(assemblies);
				}
			}
			///<summary>Name of the company.</summary>
			public static string CompanyName
			{
				get
				{
					if (AssemblyInfo._Company == null)
					{
						var attribute = (AssemblyCompanyAttribute)GetMyAttribute(typeof(AssemblyCompanyAttribute));

						if (attribute != null) AssemblyInfo._Company = attribute.Company;
						else AssemblyInfo._Company = "";
					}

					return AssemblyInfo._Company;
				}
			}
			///<summary>Assembly product name.</summary>
			public static string ProductName
			{
				get
				{
					if (AssemblyInfo._Product == null)
					{
						var attribute = (AssemblyProductAttribute)GetMyAttribute(typeof(AssemblyProductAttribute));

						if (attribute != null) AssemblyInfo._Product = attribute.Product;
						else AssemblyInfo._Product = "";
					}

					return AssemblyInfo._Product;
				}
			}
			///<summary>Stack trace</summary>
			public static string StackTrace { get { return System.Environment.StackTrace; } }
			///<summary>Assembly title.</summary>
			public static string Title
			{
				get
				{
					if (AssemblyInfo._Title == null)
					{
						var attribute = (AssemblyTitleAttribute)GetMyAttribute(typeof(AssemblyTitleAttribute));

						if (attribute != null) AssemblyInfo._Title = attribute.Title;
						else AssemblyInfo._Title = "";
					}
					return AssemblyInfo._Title;
				}
			}
			///<summary>Assembly trademark.</summary>
			public static string Trademark
			{
				get
				{
					if (AssemblyInfo._Trademark == null)
					{
						var attribute = (AssemblyTrademarkAttribute)GetMyAttribute(typeof(AssemblyTrademarkAttribute));

						if (attribute != null) AssemblyInfo._Trademark = attribute.Trademark;
						else AssemblyInfo._Trademark = "";
					}

					return AssemblyInfo._Trademark;
				}
			}
			///<summary>Assembly version.</summary>
			public static Version Version { get { return System.Reflection.AssemblyName.GetAssemblyName(_Assembly.Location).Version; } }
			///<summary>Bytes that are currently mapped to physical memory.</summary>
			public static long WorkingSet { get { return Environment.WorkingSet; } }
			///<summary>Assembly copyright.</summary>
			public static string Copyright
			{
				get
				{
					if (AssemblyInfo._Copyright == null)
					{
						var attribute = (AssemblyCopyrightAttribute)GetMyAttribute(typeof(AssemblyCopyrightAttribute));

						if (attribute != null) AssemblyInfo._Copyright = attribute.Copyright;
						else AssemblyInfo._Copyright = "";
					}

					return AssemblyInfo._Copyright;
				}
			}

			/// <summary>
			/// Returns the first matching attribute declared on _Assembly, or null when there is
			/// none. The null lets callers fall back to "".
			/// </summary>
			private static object GetMyAttribute(Type attributeType)
			{
				var attributes = _Assembly.GetCustomAttributes(attributeType, false);

				if (attributes.Length == 0) return null;

				return attributes[0];
			}
		}
	}
}
