/*
 * Defines an internal exception for UniRPC connection failures, whose three constructors pass
 * their arguments to ApplicationException and all set the same fixed Source text.
 */
using System;

namespace IBM.Data.U2.Unirpc
{
	internal sealed class UniRPCConnectionException : ApplicationException
	{
		public UniRPCConnectionException() : base()
		{
			this.Source = "UniRPCConnection Class";
		}

		public UniRPCConnectionException(string message ) : base(message)
		{
			this.Source = "UniRPCConnection Class";
		}

		public UniRPCConnectionException(string message, Exception inner ) : base(message,inner)
		{
			this.Source = "UniRPCConnection Class";
		}
	}
}
