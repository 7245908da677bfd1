namespace IBM.Data.DB2
{
	public partial class TraceID
	{
		/// <summary>
		/// Name of a trace function for the console trace, indexed by function id (int or the low 16
		/// bits of an ECF id). No name table comes with these sources, so the name is the id itself.
		/// </summary>
		internal static readonly FunctionNames TraceStr = new FunctionNames();

		internal sealed class FunctionNames
		{
			internal string this[long function] { get { return "fnc" + function; } }
		}



		/// <summary>
		/// Public parameterless constructor; does no setup beyond the base constructor.
		/// </summary>
		public TraceID() : base()
		{
		}
	}
}
