using System.Data.Common;

namespace IBM.Data.Prireria
{
	/// <summary>
	/// Represents an abstract SmartLOB.
	/// </summary>
	public abstract class SmartLOB 
	{
        /// <summary>
        /// Default contstructor for the base type.
        /// </summary>
		public SmartLOB()
		{
		}

		#region Properties
		/// <summary>
		/// Returns wether the data represented by this object is Null.
		/// </summary>
		public abstract bool IsNull { get; }

		/// <summary>
		/// Gets the size of the large object.
		/// </summary>
		public abstract long Size { get; }
		#endregion
	}
}
