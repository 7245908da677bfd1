namespace IBM.Data.DB2.Core
{
	public partial class TraceID
	{


		/// <summary>
		/// Public parameterless constructor; does no setup beyond the base constructor.
		/// </summary>
		public TraceID() : base()
		{
		}
	}
}
