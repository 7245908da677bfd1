using System;
using System.IO;

namespace IBM.Data.Prireria
{
/// <summary>
/// The values run from zero in the same order as SeekOrigin's Begin, Current and End.
/// </summary>
public enum IfxSmartLOBWhence {
Begin = 0,
Current = 1,
End = 2			/* SEEK_END, IDS 9.3 */
}

/// <summary>
/// These are single-bit values meant to be combined, although the enum carries no Flags attribute.
/// </summary>
public enum IfxSmartLOBOpenMode {
ReadOnly = 0x4,		/* read only */
DirtyRead = 0x10,      	/* dirty read */
WriteOnly = 0x2,		/* write only, implies append */	
Append  = 0x1,		/* Always writes to the end */
ReadWrite = 0x8,		/* read write */
Buffer = 0x200,		/* buffered I/O, IDS 9.3 */
Nobuffer = 0x400,		/* unbuffered I/O, IDS 9.3 */
LockAll = 0x1000,	/* lock the whole sbspace partition */
LockRange = 0x2000	/* lock only the opened ranges */
}

public enum IfxSmartLOBFileLocation {
Server = 0x1,		/* Server Side File */
Client = 0x2		/* Client Side File */
}

/// <summary>
/// These are single bits, so opposing pairs such as Log and NoLog can both be set; nothing here
/// rejects that.
/// </summary>
public enum IfxSmartLOBCreateTimeFlags {
Log = 0x1,             /* logging, SDS/HDR */
NoLog = 0x2,           /* No logging (default), faster */
KeepAccessTime = 0x8, /* Maintain the last access time, need additional locking to maintain 
the attribute atomically. Adds overhead. */
DontKeepAccessTime = 0x10  /* Don't maintain last access time of a smart LOB instance, faster. Default */
}
public enum IfxSmartLOBLockMode {
Shared = 0x1,	/* Shared state of lock */
Exclusive = 0x2	/* Exclusive state of lock */
}
}
