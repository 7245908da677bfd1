/*
 * Classifies native return codes from 32000 through 32099 as host warnings.
 */
namespace IBM.Data.DB2.iSeries
{
	internal class mpReturnCodes{
		
		internal static bool isHostWarning(int rc){
			if((rc>=32000)&&(rc<32100)){
				return true;
			}
			return false;
		}
	}
}
