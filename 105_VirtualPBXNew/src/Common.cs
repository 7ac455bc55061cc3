/*
 * Keeps one data-service wrapper that every GetDB caller shares, and adds two helpers: one flags
 * text containing <, >, &, or a double or single quote, the other merges phone configuration data
 * into a DataSet and shows any load error in a message box.
 */
using System.Data;
using Microsoft.VisualBasic;
using System;
using System.Linq;
using System.Windows.Forms;

namespace VirtualPBXNew
{
	internal static class Common
	{
		private static fenvalioServiceWrapper dataService = new fenvalioServiceWrapper();
		// Note: store in module-level variable to avoid multiple instantiations

		public static fenvalioServiceWrapper GetDB()
		{
			return dataService;
		}

		public static bool HasEscapeCharacters(string text)
		{
			return (text.Contains("<") == true) | (text.Contains(">") == true) | (text.Contains("&") == true) | (text.Contains("\"") == true) | (text.Contains("'") == true);
		}

		public static void FillPhoneConfigs(DataSet ds, string language, int company)
		{
			// Fetches only when the DataSet has no PhoneConfigs table yet.
			if (ds.Tables.Contains("PhoneConfigs") == false)
			{
				try
				{
					System.Data.DataTable dt = GetDB().getPhoneConfigData2(language, company);
					ds.Merge(dt);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}
		}
	}
}
