using System;
using System.IO;

using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{
	/// <summary>
	/// DB2SmartLOB extends SmartLOB to provide prolonged interaction with a Blob or Clob big object. Unlike the Blob and Clob
	/// the SmartLOB object continues to maintain knowledge of the underlying IDS big object. Methods of this object require
	/// association with a transaction. Multiple instances of a DB2SmartLOB can all be associated to a single transaction. The
	/// underlying IDS big object still will only support one read or write stream at a time.
	/// <br></br>
	/// To get the DB2SmartLOB the user can run <see cref="DB2DataReader.GetDB2Blob"/>, <see cref="DB2DataReader.GetDB2Clob"/>, <see cref="DB2Parameter.Value"/>,
	/// or <see cref="DB2SmartLOBLocator.GetDB2Blob"/>, <see cref="DB2SmartLOBLocator.GetDB2Clob"/> 
	/// <br></br>
	/// The user can also construct a DB2SmartLOB and set its DB2SmartLOBLocator:
	/// <pre>
	///		DB2Blob data = new DB2Blob(conn);
	///		DB2SmartLOBLocator locator
	///		DB2Command cmd = conn.CreateCommand();
	///		cmd.CommandText = "INSERT INTO staff(id, years, name, salary) VALUES(:id,:yrs,:name,111.11) WITH blobData as DataInFile";
	///		DB2Parameter param = cmd.Parameters.Add(":id");
	///		param.Direction = ParameterDirection.Input;
	///		param.DB2Type = DB2Type.Integer;
	///		param.Value = 5;
	///		param = cmd.Parameters.Add(":yrs");
	///		param.Direction = ParameterDirection.Input;
	///		param.DB2Type = DB2Type.SmallInt;
	///		param.Value = 1;
	///		param = cmd.Parameters.Add(":name");
	///		param.Direction = ParameterDirection.OutputLOBLocator;
	///		param.DB2Type = DB2Type.Blob;
	///		DB2Transaction trans = conn.BeginTransaction();
	///		cmd.Prepare();
	///		cmd.ExecuteNonQuery();
	///		locator = (DB2SmartLOBLocator)cmd.Parameters[":name"].Value;
	///		locator.OpenForWrite(trans);
	///		data.Value = "Hello";
	///		data.Length = 5;
	///		locator.Write(data);
	///		locator.Close();<
	///		trans.Commit();
	/// </pre>
	/// </summary>
	public abstract class DB2SmartLOB : SmartLOB
	{
	/// <summary>
	/// If the DB2SmartLOB was created from a non-piecewise DB2DataReader (for example, if an output parameter of the stored procedure is 
	/// a LOB Locator), you have the option to open the SmartLOB for reading. If the only DB2DataReader type is used you can retrieve the accessor
	/// with <see cref="DB2DataReader.GetDB2Blob(int)"/> or <see cref="DB2DataReader.GetDB2Clob(int)"/>.<see cref="DB2SmartLOBLocator.OpenForRead"/>.
	/// If a piecewise DB2DataReader is used, you can set <see cref="DB2DataReader.LONGDATALEN"/> and skip <see cref="DB2SmartLOBLocator.OpenForRead"/>.
	/// </summary>
	///<remarks>Note: There is no concept of the file pointer.</remarks>
	public DB2SmartLOB()
	{
	}

	#region Members
		/// <summary>
		/// Returns if the DB2SmartLOB can be read. This indicates if the DB2SmartLOB was presented by a non-LOB locator returning
		/// DB2DataReader.
		/// </summary>
        public abstract bool IsOpen { get; }

		/// <summary>
		/// Gets or sets the estimated size for the eventual smart large object.
		/// </summary>
		public abstract long EstimatedSize { get; set; }
		/// <summary>
		/// Gets or sets the extent size for the smart large object. Obsolete in IBM DB2 8.1 or later.
		/// </summary>
		[System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public abstract int ExtentSize { get; set; }
		/// <summary>
		/// Gets or sets the maximum number of bytes to allow in the smart large object.
		/// </summary>
		[System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public abstract long MaxBytes { get; set; }
		/// <summary>
		/// Gets or sets the name of the smart large objects space to for storage on an IBM Database.
		/// The tablespace name is optionally schema qualified.
		/// </summary>
		[System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public abstract string SBSpace { get; set; }
		/// <summary>
		/// Gets or sets the position in the smart large object from which the smart large object can
		/// read or write the indicated number of pages. Each read or write changes the current position
		/// by the indicated amount.
		/// </summary>
		[System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public abstract long Position { get; set; }
		/// <summary>
		/// Moves read/write position in a smart large object so that the next data read from or written to the
		/// smart large object will either start from the beginning of the smart large object, from the
		/// current position, or from the end of the smart large object.
		/// </summary>
		[System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public abstract long Seek(long offset, DB2SmartLOBWhence whence);
		/// <summary>
		/// Gets the time at which the smart large object was last accessed.
		/// </summary>
		[System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public abstract int LastAccessTime { get; }
		/// <summary>
		/// Gets the time the smart large object's metadata last changed.
		/// </summary>
		[System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public abstract int LastChangeTime { get; }
		/// <summary>
		/// Gets or sets the time the smart large object's data was last changed.
		/// </summary>
		[System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public abstract int LastModificationTime { get; }
		/// <summary>
		/// Gets the number of database references to the smart large object.
		/// </summary>
		[System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public abstract int ReferenceCount { get; }
		/// <summary>
		/// Gets the amount of storage actually used by the smart large object.
		/// </summary>
		public override long Size { get { return 0; } }
		/// <summary>
		/// Truncates the smart large object to the new, smaller size specified by offset. Obsolete in IBM DB2 8.1 or later.
		/// </summary>
		[System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public abstract void Truncate(long offset);

		#endregion

		#region File possibilities
		/// <summary>
		/// Opens a client file to which the smart large object should be replicated. Obsolete in IBM DB2 8.1 or later.
		/// </summary>
		[System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public abstract string ToFile(string filename, FileMode mode, DB2SmartLOBFileLocation fileLocation);
		/// The from_file method fills a smart large object with contents from a client
		/// file replacing the entire content of the smart large object. There is no effect on the smart large object
		/// position. If an error occurs during the transfer, the content of the smart large object is indeterminate.
		/// This method requires an open transaction before it is called. This method is not supported by .NET CF.
		[System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public abstract void FromFile(string filename, bool appendToSmartLOB, DB2SmartLOBFileLocation fileLocation);
		#endregion
	}
}
