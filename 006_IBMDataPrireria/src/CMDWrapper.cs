using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
# if (WINDOWS || WIN_US || CE_US)
using System.Security;
# endif
using Thread = System.Threading.Thread;
# if (!LINUX && WINDOWS)
using System.EnterpriseServices;
using IBM.Data.U2.Ucinet;
using IBM.Data.Prireria;
# endif

namespace IBM.Data.Prireria

{
  //************************************************************************
  // 
  // Abstract: 
  // 
  // Class that wraps an IFX ODBC statement handle.
  //
  //************************************************************************

  /// <include file='doc\CMDWrapper.uex' path='docs/doc[@for="CMDWrapper"]/*' />
  sealed internal class CMDWrapper
  {
      //*******************************************************************
      // WRAPPER DATA

      // handle of statement, if it has been allocated
      internal IntPtr _keyinfostmt;

      // handle of statement, if it has been allocated
      internal IntPtr _stmt;

      // When the CMD is run (ExecuteReader) we pull up the data into here.
      internal CNativeBuffer _dataReaderBuf;

      // interlocked list of free statements on Connection
      internal IntPtr _pStmtListLink;
      internal IntPtr _pKeyInfoStmtListLink;

      // pointer to a busy-lock for _pStmtListLink
      internal IntPtr m_pListLock;

      public IntPtr _pListLock
      {
	  get
	  {
	      return m_pListLock;
	  }
	  set
	  {
	      m_pListLock = value;
	  }
      }

      internal IfxConnection _connection;
      internal IfxCommand _command;

      // did the calling thread abort?
      internal bool _bThreadAborted;
      internal nmpU2Class.UciStatementWrapper _mUciStatementWrapper = null;

      //*******************************************************************

      internal CMDWrapper ()
      {
      }
      //*******************************************************************

      ~CMDWrapper ()
      {
          if (_bThreadAborted)
	    {
	        // This statement handle is being finalized as part of a thread
	        // abort, so we cannot finalize it.  Timer saves us.
	        return;
	    }
          DismissStatement (false);
      }
      //*******************************************************************

      internal void DismissStatement (bool disposing)
      {
	  bool bTracing = (IfxTrace.IsTraceOn ());
	  UInt64 DataToTrace = 0;
	  if (bTracing)
	      IfxTrace.PDEntry1 (446825603u,
	      		      34u, 0, (object) disposing);

          if (disposing)
	    {
	      // 1) Dispose of unmanaged memory references contained in the
	      //    IfxParameterCollection class, ParamBinding items
	      IfxParameterCollection parameterbindings = _command.Parameters;
	      if (null != parameterbindings)
		  parameterbindings.Dispose ();

	      // 2) dispose of unmanaged buffer
	      if (null != _dataReaderBuf)
		{
		    _dataReaderBuf.Dispose ();
		    _dataReaderBuf = null;
		}
	    }

          if (!_connection._connSettings._bIsU2ServerType)
	    {
	        bool fLocked = false;

	        if ((IntPtr.Zero != _pStmtListLink) && (IntPtr.Zero != m_pListLock))
		  {
		      IntPtr ptr;
		      Ifx32.RETCODE r;
		      IntPtr fwdPtr;
		      IntPtr bwdPtr;
		      Exception e;
		      String s;

		      try
			{

			    IfxTrace.FncData (1155, 21, _pStmtListLink);

			    // ACQUIRE lock on connection's statement list

			    while (Marshal.ReadIntPtr (m_pListLock, 16) == IntPtr.Zero)
			      {
				  // spin on busylock until we acquire it
				  if (SafeNativeMethods.InterlockedCompareExchange (ADP.
						IntPtrOffset (m_pListLock,
								    8),
								    (IntPtr) 1,
							 IntPtr.Zero) ==
				      IntPtr.Zero)
				    {
					// nobody was using the busylock, so now I own it
					fLocked = true;
					break;
				    }
			      }

			    if (Marshal.ReadIntPtr (m_pListLock, 16) != IntPtr.Zero)
			      {
				  // someone is possibly already freeing the lock. let it go..   
			      }
			    else
			      {
				  // owning busylock, so safe to alter interlocked list

				  // free the ODBC statement
				  if (_stmt != IntPtr.Zero)
				    {
					IfxTrace.FncData (1155, 22, _stmt);
					ptr = Marshal.ReadIntPtr (ADP.
						   IntPtrOffset (_pStmtListLink,
								16));

					// marker for timer..
					if (ptr != IntPtr.Zero)
					  {
					      IfxTrace.FncData (1155, 23, ptr);
					      ptr =
						  SafeNativeMethods.
						  InterlockedCompareExchange (ADP.
						  IntPtrOffset (_pStmtListLink, 16),
							    IntPtr.Zero, ptr);
					      if (ptr != IntPtr.Zero)
						{
						    IfxTrace.FncData (1155, 24, ptr);
						    r = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLFreeHandle ((short)
							Ifx32.SQL_HANDLE.STMT, _stmt);
						}

					  }
					_stmt = IntPtr.Zero;
				    }

				  // free the keyinfo ODBC statement
				  if (_keyinfostmt != IntPtr.Zero)
				    {
					IfxTrace.FncData (1155, 32, _keyinfostmt);
					ptr = Marshal.ReadIntPtr (ADP.IntPtrOffset (_pKeyInfoStmtListLink, 16));

					// marker for timer..
					if (ptr != IntPtr.Zero)
					  {
					      IfxTrace.FncData (1155, 33, _keyinfostmt);
					      ptr = SafeNativeMethods.InterlockedCompareExchange (ADP.IntPtrOffset (_pKeyInfoStmtListLink, 16), IntPtr.Zero, ptr);
					      if (ptr != IntPtr.Zero)
						{
						    IfxTrace.FncData (1155, 34, _keyinfostmt);
						    r = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLFreeHandle ((short)
							Ifx32.SQL_HANDLE.STMT,
							_keyinfostmt);
						}

					  }
					_keyinfostmt = IntPtr.Zero;
				    }
				  // unlink this ODBC statement
				  IfxTrace.FncData (1155, 60);
				  if (_pStmtListLink != IntPtr.Zero)
				    {
					fwdPtr = Marshal.ReadIntPtr (_pStmtListLink, 0);
					bwdPtr = Marshal.ReadIntPtr (_pStmtListLink, 8);
					if (fwdPtr != IntPtr.Zero)
					  {
					      Marshal.WriteIntPtr (fwdPtr, 8,
								   bwdPtr);
					  }
					if (bwdPtr != IntPtr.Zero)
					  {
					      Marshal.WriteIntPtr (bwdPtr, 0,
								   fwdPtr);
					  }
				    }
				  if (_pKeyInfoStmtListLink != IntPtr.Zero)
				    {
					fwdPtr = Marshal.ReadIntPtr (_pKeyInfoStmtListLink, 0);
					bwdPtr = Marshal.ReadIntPtr (_pKeyInfoStmtListLink, 8);
					if (fwdPtr != IntPtr.Zero)
					  {
					      Marshal.WriteIntPtr (fwdPtr, 8, bwdPtr);
					  }
					if (bwdPtr != IntPtr.Zero)
					  {
					      Marshal.WriteIntPtr (bwdPtr, 0, fwdPtr);
					  }
				    }
				  // relinquish busylock, because done altering interlocked list
				  Marshal.WriteIntPtr (m_pListLock, 8,
						       IntPtr.Zero);
				  fLocked = false;
				  // free the unused link

				  if (IntPtr.Zero != _pStmtListLink)
				    {
					if (IfxConnPool._hEnvMemPool != IntPtr.Zero)
					  {
					      if (bTracing)
						  DataToTrace |= 1;
					      try
						{
						    UnsafeNativeMethods.Ifx32.nmpFreeMem (_pStmtListLink);
						}
					      catch (Exception excep)
						{
						    e = excep;
						    s = "nmpFreeMem trapped freeing pStmtListLink in DismissStatement";
						    IfxConnPool.HandleUnknownErrors (s, e, true);
						}
					  }
					_pStmtListLink = IntPtr.Zero;
				    }

				  if (IntPtr.Zero != _pKeyInfoStmtListLink)
				    {
					if (IfxConnPool._hEnvMemPool !=
							  IntPtr.Zero)
					  {
					      if (bTracing)
						  DataToTrace |= 32;
					      try
						{
						    UnsafeNativeMethods.Ifx32.nmpFreeMem (_pKeyInfoStmtListLink);
						}
					      catch (Exception excep)
						{
						    e = excep;
						    s = "nmpFreeMem trapped freeing pKeyInfoStmtListLink in DismissStatement";
						    IfxConnPool.HandleUnknownErrors (s, e, true);
						}
					  }
					_pKeyInfoStmtListLink = IntPtr.Zero;
				    }

			      }

			} // try
		      finally
			{
			    IfxTrace.FncData (1155, 90);
			    if (fLocked)
			      {
				  // release busy lock

				  Marshal.WriteIntPtr (m_pListLock, 8, IntPtr.Zero);
			      }

			    // release threadlock on _dismissStmtLock
			    if (SafeNativeMethods.InterlockedDecrement (ADP.IntPtrOffset (m_pListLock, 0)) == 0)
			      {
				  // free memory for dismiss lock
				  if (IfxConnPool._hEnvMemPool != IntPtr.Zero)
				    {
					if (bTracing)
					    DataToTrace |= 512;
					try
					  {
					      UnsafeNativeMethods.Ifx32.nmpFreeMem (_pListLock);
					  }
					catch (Exception excep)
					  {
					      e = excep;
					      s = "nmpFreeMem trapped freeing pListLock in DismissStatement";
					      IfxConnPool.HandleUnknownErrors (s, e, true);
					  }
				    }
				  _pListLock = IntPtr.Zero;
			      }

			}

		  } // iff fallowable; this _stmtListLink has not already been freed
	    }//if not U2 server
          else
            {
                // Cleared first, so a close that fails (a server gone) is not tried again.
                nmpU2Class.UciStatementWrapper statement = _mUciStatementWrapper;
                _mUciStatementWrapper = null;
                if (null != statement)
                {
                    if(disposing)
                        statement.Close();
                    else
                        statement.Dispose();
                }
            } //if U2 server

	  if (bTracing)
	      IfxTrace.PDExit (446825603u,
	      		     0, (UInt64) (DataToTrace));
	  GC.KeepAlive (this);
      }
      //*******************************************************************
  }// CMDWrapper
} //namespace IBM.Data.Prireria
