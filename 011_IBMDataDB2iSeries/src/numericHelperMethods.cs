using System;
using System.Globalization;
using System.Text;


namespace IBM.Data.DB2.iSeries
{

	internal class numericHelperMethods
	{
		/// <summary>
		/// Assumes invariant input. For example, under a culture that uses a comma as decimal
		/// separator, "1,234.5" becomes "1234,5". Commas are removed first so they are not confused
		/// with the new separator.
		/// </summary>
		public static string invariantToCultureSpecific(string s)
		{
			StringBuilder work = new StringBuilder(s); 
			NumberFormatInfo nfi = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;

			//remove all group separators since they do not have any affect on the value
			//	other than confusing the DC
			work.Replace(",",null);
			
            work.Replace('.', nfi.NumberDecimalSeparator[0]);			
			work.Replace('+', nfi.PositiveSign[0]);
			work.Replace('-', nfi.NegativeSign[0]);
			
			return work.ToString();
		}

		/// <summary>
		/// This is the reverse mapping. Group separators are removed as whole strings, while the
		/// other symbols are mapped by their first character only.
		/// </summary>
		public static string cultureSpecificToInvariant(string s)
		{		
			StringBuilder work = new StringBuilder(s); 
			NumberFormatInfo nfi = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;

			//remove all group separators since they do not have any affect on the value
			//	other than confusing the DC
			work.Replace(nfi.NumberGroupSeparator,null);
			
            work.Replace(nfi.NumberDecimalSeparator[0],'.');			
			work.Replace(nfi.PositiveSign[0], '+');
			work.Replace(nfi.NegativeSign[0], '-');
			
			
			return work.ToString();
		}
	}
}
