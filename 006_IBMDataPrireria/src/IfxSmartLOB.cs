using System;
using System.IO;

namespace IBM.Data.Prireria
{
	/// <summary>
	/// IfxSmartLOB extends SmartLOB to provide prolonged interaction with a Blob or Clob big object. Unlike the Blob and Clob
	/// the SmartLOB object continues to maintain knowledge of the underlying server big object. Methods of this object require
	/// association with a transaction. Multiple instances of a IfxSmartLOB can all be associated to a single transaction. The
	/// underlying server big object still will only support one read or write stream at a time.
	/// <br></br>
	/// To get the IfxSmartLOB the user can run <see cref="IfxDataReader.GetIfxBlob"/>, <see cref="IfxDataReader.GetIfxClob"/>, <see cref="IfxParameter.Value"/>,
	/// or <see cref="IfxSmartLOBLocator.GetIfxBlob"/>, <see cref="IfxSmartLOBLocator.GetIfxClob"/> 
	/// <br></br>
	/// The user can also construct a IfxSmartLOB and set its IfxSmartLOBLocator:
	/// <pre>
	///		IfxBlob data = new IfxBlob(conn);
	///		IfxSmartLOBLocator locator
	///		IfxCommand cmd = conn.CreateCommand();
	///		cmd.CommandText = "INSERT INTO staff(id, years, name, salary) VALUES(:id,:yrs,:name,111.11) WITH blobData as DataInFile";
	///		IfxParameter param = cmd.Parameters.Add(":id");
	///		param.Direction = ParameterDirection.Input;
	///		param.IfxType = IfxType.Integer;
	///		param.Value = 5;
	///		param = cmd.Parameters.Add(":yrs");
	///		param.Direction = ParameterDirection.Input;
	///		param.IfxType = IfxType.SmallInt;
	///		param.Value = 1;
	///		param = cmd.Parameters.Add(":name");
	///		param.Direction = ParameterDirection.OutputLOBLocator;
	///		param.IfxType = IfxType.Blob;
	///		IfxTransaction trans = conn.BeginTransaction();
	///		cmd.Prepare();
	///		cmd.ExecuteNonQuery();
	///		locator = (IfxSmartLOBLocator)cmd.Parameters[":name"].Value;
	///		locator.OpenForWrite(trans);
	///		data.Value = "Hello";
	///		data.Length = 5;
	///		locator.Write(data);
	///		locator.Close();<
	///		trans.Commit();
	/// </pre>
	/// </summary>
	public abstract class IfxSmartLOB : SmartLOB
	{
	/// <summary>
	/// If the IfxSmartLOB was created from a non-piecewise IfxDataReader (for example, if an output parameter of the stored procedure is 
	/// a LOB Locator), you have the option to open the SmartLOB for reading. If the only IfxDataReader type is used you can retrieve the accessor
	/// with <see cref="IfxDataReader.GetIfxBlob(int)"/> or <see cref="IfxDataReader.GetIfxClob(int)"/>.<see cref="IfxSmartLOBLocator.OpenForRead"/>.
	/// If a piecewise IfxDataReader is used, you can set <see cref="IfxDataReader.LONGDATALEN"/> and skip <see cref="IfxSmartLOBLocator.OpenForRead"/>.
	/// </summary>
	///<remarks>Note: There is no concept of the file pointer.</remarks>
	public IfxSmartLOB()
	{
	}

	#region Members
		/// <summary>
		/// Returns if the IfxSmartLOB can be read. This indicates if the IfxSmartLOB was presented by a non-LOB locator returning
		/// IfxDataReader.
		/// </summary>
        public abstract bool IsOpen { get; }

		/// <summary>
		/// Gets or sets the estimated size for the eventual smart large object.
		/// </summary>
		public abstract long EstimatedSize { get; set; }
		/// <summary>
		/// Gets the amount of storage actually used by the smart large object.
		/// </summary>
		public override long Size { get { return 0; } }
		#endregion

		#region File possibilities
		#endregion
	}
}
