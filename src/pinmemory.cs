using System.Runtime.InteropServices;
/*  Managed arrays of double are "pinned" to an unchanging memory address so that
 *  it may be returned to EfiModel as a pointer to this memory.  The pinned address is
 *  an opaque value within legacy C, meaning that legacy C performs no arithmetic on
 *  the passed address nor attempts to interpret it (except compare it, etc.).
 *
 *  Arguments that expect an array of double to be returned to legacy C must have
 *  the pinned addresses lined up in FIFO order by the legacy function call prior to
 *  returning from the function call.  There is an ample number of double[]
 *  handles reserved to allow the creation of this FIFO list.
 */
internal partial class PinnedArrayMemory
{
  /// <summary>
  /// Both the number of handles reserved at start and the spare count added each time the table
  /// grows.
  /// </summary>
  private const int _InitialArraySize = 8;

  public static handle [] Handles;

/* This section is the implementation of a  FIFO pass back list of managed arrays of double
 * which are "pinned" down to an unchanging address to be passed off
 * to legacy externs implemented in C.
 */
  static PinnedArrayMemory()
  {
    // Reserve 8(+) handle objects in a FIFO memory list.
    Handles = new handle[ _InitialArraySize ];
    // Every handle is created pinned with no target, so pin only has to set Target.
    for ( int i=0; i < _InitialArraySize; ++i )
    {
      handle newHandle = new handle();
      newHandle.m_pinnedPtr = 0;
      newHandle.m_handle = GCHandle.Alloc(null, GCHandleType.Pinned);
      Handles[i] = newHandle;
    }
  }

/// <summary>
/// Grow the Handles array to min_handles plus the initial reserve, keeping the existing
/// handles and allocating new pinned handles for the added entries.
/// </summary>
  public static void alloc_handles( int min_handles )
  {
    // Example: min_handles 8 on a table of 8 gives 16 entries, of which 8 to 15 are new.
    int i, nextHandle = min_handles + _InitialArraySize;
    handle[] newHandles = new handle[ nextHandle ];
    int oldEndHandle = Handles.Length;
    for ( i=0; i < oldEndHandle; ++i )
    {
      // handle is a struct, so this copies it; the copy still names the same GCHandle.
      newHandles[i] = Handles[i];
    }
    Handles = newHandles;
    for ( i = oldEndHandle; i < nextHandle; ++i )
    {
      handle newHandle = new handle();
      newHandle.m_pinnedPtr = 0;
      newHandle.m_handle = GCHandle.Alloc(null, GCHandleType.Pinned);
      Handles[i] = newHandle;
    }
  }
/// <summary>
/// Nullify the handles referenced in the fifo list from the location specified.
/// </summary>
/// <param name="index">Index of handles to nullify.</param>
  public static void unref( int index )
  {
    int i, endHandle = Globals.last_handle;
    // Clears slots from last_handle down to index + 1; slot index keeps its target, and
    // last_handle is left for the caller to reset.
    for ( i = endHandle; i > index; --i )
    {
      Handles[ i ].m_handle.Target = null; // Release to GC
    }
  }

/// <summary>
/// Scan the pinned handles array to find the double array handle pinned at addr.
/// </summary>
/// <returns>The double[] corresponding to the addr, or null if not found.</returns>
/// <param name="addr">Pinned pointer value to search for.</param>
  public static unsafe double[] lookup( double * addr )
  {
    // Searched newest first, so if an address was pinned twice the latest array wins; slots above
    // last_handle are never looked at.
    for ( int i = Globals.last_handle; i >= 0; --i )
    {
      if ( (int) Handles[ i ].m_pinnedPtr == (long) addr )
      return (double[]) Handles[i].m_handle.Target;
    }
    return null;
  }
}

internal partial class PinnedArrayMemory
{
  public struct handle
  {
    public uint m_pinnedPtr;
    public GCHandle m_handle;
    public handle(GCHandle handle)
    {
      m_pinnedPtr = 0;
      m_handle = handle;
    }
  }
}
