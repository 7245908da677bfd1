/*
 * Each operation is called directly on the calling thread, and its result or task is handed back
 * unchanged. The async forms check the token only once, before starting, and do not pass it on, so
 * any cancellation after that is up to the operation itself. RetriesOnFailure matches this single
 * attempt.
 */
using System;
using System.Data.Entity.Infrastructure;
using System.Threading;
using System.Threading.Tasks;

namespace IBM.Data.DB2.EntityFramework
{
    /// <summary>
    /// Runs each operation once, with no retry: a failure goes straight to the caller.
    /// </summary>
    public sealed class DB2DefaultSqlExecutionStrategy : IDbExecutionStrategy
    {
        public bool RetriesOnFailure
        {
            get { return false; }
        }

        public void Execute(Action operation)
        {
            Check.NotNull(operation, "operation");
            operation();
        }

        public TResult Execute<TResult>(Func<TResult> operation)
        {
            Check.NotNull(operation, "operation");
            return operation();
        }

        public Task ExecuteAsync(Func<Task> operation, CancellationToken cancellationToken)
        {
            Check.NotNull(operation, "operation");
            // If the token is already cancelled, OperationCanceledException is thrown and the
            // operation is never invoked.
            cancellationToken.ThrowIfCancellationRequested();
            return operation();
        }

        public Task<TResult> ExecuteAsync<TResult>(Func<Task<TResult>> operation, CancellationToken cancellationToken)
        {
            Check.NotNull(operation, "operation");
            cancellationToken.ThrowIfCancellationRequested();
            return operation();
        }
    }
}
