using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Threading;

namespace IBM.Data
{
  /// <summary>
  /// The system calls both providers make, in managed code: interlocked access to and zeroing of
  /// native memory, the thread id, and the named shared memory, events and security descriptors
  /// of the debugger support. Named shared memory lives in this process: a handle is a GCHandle of
  /// its mapping, and the memory is freed when the last handle and view are gone. A security
  /// descriptor is a self-relative binary block in unmanaged memory, freed with LocalFree. As the
  /// system calls do, a failure or an existing name is reported through the last error.
  /// </summary>
  internal static unsafe class SafeNativeMethods
  {
    internal const int ERROR_ALREADY_EXISTS = 183;
    private const int ERROR_FILE_NOT_FOUND = 2;
    private const int ERROR_INVALID_HANDLE = 6;

    internal enum PageProtection : uint
    {
      ReadWrite = 0x04
    }

    internal enum SE_OBJECT_TYPE
    {
      SE_KERNEL_OBJECT = 6
    }

    [Flags]
    internal enum SECURITY_INFORMATION : uint
    {
      ALL_SECURITY_INFORMATION_BUT_SACL = 0x7   // owner, group, DACL
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct SECURITY_ATTRIBUTES
    {
      internal uint nLength;
      internal IntPtr lpSecurityDescriptor;
      internal int bInheritHandle;
    }

    private sealed class Mapping
    {
      internal string Name;
      internal IntPtr Memory;
      internal int References;
      internal byte[] Descriptor;
    }

    private static readonly Dictionary<string, Mapping> s_mappings = new Dictionary<string, Mapping>();
    private static readonly Dictionary<IntPtr, Mapping> s_views = new Dictionary<IntPtr, Mapping>();
    private static readonly Dictionary<IntPtr, EventWaitHandle> s_events = new Dictionary<IntPtr, EventWaitHandle>();
    private static readonly MethodInfo s_setLastError =
      typeof(Marshal).GetMethod("SetLastWin32Error", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);

    private static void SetLastError(int error)
    {
      if (s_setLastError != null)
        s_setLastError.Invoke(null, new object[] { error });
    }

    // ---- memory and threads ----

    internal static IntPtr InterlockedCompareExchange(IntPtr destination, IntPtr exchange, IntPtr comparand)
    {
      return Interlocked.CompareExchange(ref *(IntPtr*)destination, exchange, comparand);
    }

    internal static int InterlockedIncrement(IntPtr addend)
    {
      return Interlocked.Increment(ref *(int*)addend);
    }

    internal static int InterlockedDecrement(IntPtr addend)
    {
      return Interlocked.Decrement(ref *(int*)addend);
    }

    internal static void ZeroMemory(IntPtr destination, int length)
    {
      byte* p = (byte*)destination;
      for (int i = 0; i < length; i++)
        p[i] = 0;
    }

    internal static void ZeroMemoryInvoker(IntPtr destination, int length)
    {
      ZeroMemory(destination, length);
    }

    internal static uint GetCurrentThreadId()
    {
      return (uint)AppDomain.GetCurrentThreadId();
    }

    // ---- security descriptors ----

    internal static bool ConvertStringSecurityDescriptorToSecurityDescriptor(string sddl, uint revision, out IntPtr descriptor, out ulong size)
    {
      descriptor = IntPtr.Zero;
      size = 0;
      byte[] binary;
      try
      {
        RawSecurityDescriptor sd = new RawSecurityDescriptor(sddl);
        binary = new byte[sd.BinaryLength];
        sd.GetBinaryForm(binary, 0);
      }
      catch (ArgumentException)
      {
        SetLastError(1336); // ERROR_INVALID_ACL
        return false;
      }
      descriptor = ToUnmanaged(binary);
      size = (ulong)binary.Length;
      return true;
    }

    internal static bool ConvertSecurityDescriptorToStringSecurityDescriptor(IntPtr descriptor, uint revision, SECURITY_INFORMATION information,
                                                                            out IntPtr text, out ulong length)
    {
      RawSecurityDescriptor sd = new RawSecurityDescriptor(FromUnmanaged(descriptor), 0);
      AccessControlSections sections = AccessControlSections.None;
      if ((information & (SECURITY_INFORMATION)1) != 0) sections |= AccessControlSections.Owner;
      if ((information & (SECURITY_INFORMATION)2) != 0) sections |= AccessControlSections.Group;
      if ((information & (SECURITY_INFORMATION)4) != 0) sections |= AccessControlSections.Access;
      string sddl = sd.GetSddlForm(sections);
      text = Marshal.StringToHGlobalAnsi(sddl);
      length = (ulong)sddl.Length;
      return true;
    }

    internal static IntPtr LocalFree(IntPtr memory)
    {
      Marshal.FreeHGlobal(memory);
      return IntPtr.Zero;
    }

    /// <summary>
    /// Copies the descriptor of a shared memory handle to a new block (sd, freed with LocalFree);
    /// owner, group and DACL point into it. Returns 0, or a system error code.
    /// </summary>
    internal static uint GetSecurityInfo(IntPtr handle, SE_OBJECT_TYPE objectType, SECURITY_INFORMATION information,
                                         out IntPtr owner, out IntPtr group, out IntPtr dacl, out IntPtr sacl, out IntPtr sd)
    {
      owner = group = dacl = sacl = sd = IntPtr.Zero;
      Mapping mapping = FromHandle(handle);
      if (mapping == null)
        return ERROR_INVALID_HANDLE;
      byte[] binary = mapping.Descriptor;
      if (binary == null)
      {
        RawSecurityDescriptor empty = new RawSecurityDescriptor(ControlFlags.SelfRelative, null, null, null, null);
        binary = new byte[empty.BinaryLength];
        empty.GetBinaryForm(binary, 0);
      }
      sd = ToUnmanaged(binary);
      owner = PartOf(sd, 4);
      group = PartOf(sd, 8);
      dacl = PartOf(sd, 16);
      return 0;
    }

    // ---- shared memory and events ----

    internal static IntPtr CreateFileMapping(IntPtr file, IntPtr attributes, PageProtection protection,
                                             uint maximumSizeHigh, uint maximumSizeLow, string name)
    {
      lock (s_mappings)
      {
        Mapping mapping;
        if (name != null && s_mappings.TryGetValue(name, out mapping))
        {
          SetLastError(ERROR_ALREADY_EXISTS);
        }
        else
        {
          long size = ((long)maximumSizeHigh << 32) | maximumSizeLow;
          mapping = new Mapping();
          mapping.Name = name;
          mapping.Memory = Marshal.AllocHGlobal(new IntPtr(size));
          ZeroMemory(mapping.Memory, (int)size);
          SECURITY_ATTRIBUTES* sa = (SECURITY_ATTRIBUTES*)attributes;
          if (sa != null && sa->lpSecurityDescriptor != IntPtr.Zero)
            mapping.Descriptor = FromUnmanaged(sa->lpSecurityDescriptor);
          if (name != null)
            s_mappings[name] = mapping;
          SetLastError(0);
        }
        mapping.References++;
        return GCHandle.ToIntPtr(GCHandle.Alloc(mapping));
      }
    }

    internal static IntPtr OpenFileMapping(uint desiredAccess, bool inheritHandle, string name)
    {
      lock (s_mappings)
      {
        Mapping mapping;
        if (name == null || !s_mappings.TryGetValue(name, out mapping))
        {
          SetLastError(ERROR_FILE_NOT_FOUND);
          return IntPtr.Zero;
        }
        mapping.References++;
        return GCHandle.ToIntPtr(GCHandle.Alloc(mapping));
      }
    }

    /// <summary>The view starts at the offset into the mapping's memory; the length is not checked.</summary>
    internal static IntPtr MapViewOfFile(IntPtr handle, uint desiredAccess, uint offsetHigh, uint offsetLow, uint numberOfBytes)
    {
      lock (s_mappings)
      {
        Mapping mapping = FromHandle(handle);
        if (mapping == null)
        {
          SetLastError(ERROR_INVALID_HANDLE);
          return IntPtr.Zero;
        }
        IntPtr view = new IntPtr(mapping.Memory.ToInt64() + (((long)offsetHigh << 32) | offsetLow));
        if (!s_views.ContainsKey(view))
        {
          s_views[view] = mapping;
          mapping.References++;
        }
        return view;
      }
    }

    internal static bool UnmapViewOfFile(IntPtr view)
    {
      lock (s_mappings)
      {
        Mapping mapping;
        if (!s_views.TryGetValue(view, out mapping))
          return false;
        s_views.Remove(view);
        Release(mapping);
        return true;
      }
    }

    /// <summary>Opens a named event of the system; IntPtr.Zero when it does not exist or cannot be opened.</summary>
    internal static IntPtr OpenEvent(uint desiredAccess, bool inheritHandle, string name)
    {
      EventWaitHandle handle;
      try
      {
        if (!EventWaitHandle.TryOpenExisting(name, (EventWaitHandleRights)desiredAccess, out handle))
        {
          SetLastError(ERROR_FILE_NOT_FOUND);
          return IntPtr.Zero;
        }
      }
      catch (Exception e) when (e is NotSupportedException || e is UnauthorizedAccessException || e is System.IO.IOException)
      {
        SetLastError(ERROR_FILE_NOT_FOUND);
        return IntPtr.Zero;
      }
      IntPtr h = handle.SafeWaitHandle.DangerousGetHandle();
      lock (s_events)
        s_events[h] = handle;
      return h;
    }

    internal static bool CloseHandle(IntPtr handle)
    {
      lock (s_events)
      {
        EventWaitHandle ewh;
        if (s_events.TryGetValue(handle, out ewh))
        {
          s_events.Remove(handle);
          ewh.Dispose();
          return true;
        }
      }
      lock (s_mappings)
      {
        Mapping mapping = FromHandle(handle);
        if (mapping == null)
        {
          SetLastError(ERROR_INVALID_HANDLE);
          return false;
        }
        GCHandle.FromIntPtr(handle).Free();
        Release(mapping);
        return true;
      }
    }

    // ---- helpers ----

    private static Mapping FromHandle(IntPtr handle)
    {
      if (handle == IntPtr.Zero || handle == new IntPtr(-1))
        return null;
      try
      {
        return GCHandle.FromIntPtr(handle).Target as Mapping;
      }
      catch (InvalidOperationException)
      {
        return null;
      }
    }

    private static void Release(Mapping mapping)
    {
      if (--mapping.References > 0)
        return;
      if (mapping.Name != null)
        s_mappings.Remove(mapping.Name);
      Marshal.FreeHGlobal(mapping.Memory);
      mapping.Memory = IntPtr.Zero;
    }

    private static IntPtr ToUnmanaged(byte[] binary)
    {
      IntPtr p = Marshal.AllocHGlobal(binary.Length);
      Marshal.Copy(binary, 0, p, binary.Length);
      return p;
    }

    // A pointer to the part whose offset the self-relative header holds at headerOffset, or zero.
    private static IntPtr PartOf(IntPtr sd, int headerOffset)
    {
      int offset = Marshal.ReadInt32(sd, headerOffset);
      return offset == 0 ? IntPtr.Zero : new IntPtr(sd.ToInt64() + offset);
    }

    /// <summary>
    /// Copies a self-relative descriptor: its length is the end of the last part the header
    /// points at (owner and group SIDs: 8 + 4 * sub-authorities; SACL and DACL: their ACL size).
    /// </summary>
    private static byte[] FromUnmanaged(IntPtr sd)
    {
      int length = 20;
      for (int headerOffset = 4; headerOffset <= 16; headerOffset += 4)
      {
        int offset = Marshal.ReadInt32(sd, headerOffset);
        if (offset == 0)
          continue;
        int partLength = (headerOffset <= 8)
          ? 8 + 4 * Marshal.ReadByte(sd, offset + 1)
          : (ushort)Marshal.ReadInt16(sd, offset + 2);
        length = Math.Max(length, offset + partLength);
      }
      byte[] binary = new byte[length];
      Marshal.Copy(sd, binary, 0, length);
      return binary;
    }
  }
}
