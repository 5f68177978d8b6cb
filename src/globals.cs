using System;

/// <summary>
/// Helpers for the argument checks of Efi.Utl and the FIFO of pinned arrays.
/// </summary>
public static class Globals
{
  /// <summary>
  /// Index of the last handle in use in the FIFO of pinned arrays, -1 while it is empty.
  /// </summary>
  public static int last_handle = -1;

  public static int _isnan( double x )
  {
    return double.IsNaN( x ) ? 1 : 0;
  }

  /// <summary>
  /// 0 when x is a whole number, nonzero otherwise.
  /// </summary>
  public static int not_whole( double x )
  {
    // NaN and infinities count as not whole: 2.0 gives 0; 2.5 and infinity give 1.
    return double.IsFinite( x ) && Math.Floor( x ) == x ? 0 : 1;
  }

  /// <summary>
  /// Stores the real part of v at ret when v is a real number.
  /// </summary>
  public static unsafe bool get_real( object v, double* ret )
  {
    if ( !Efi.Utl.is_real( v ) ) { return false; }
    *ret = ((Mcd.NumVal) v).Data.rp;
    return true;
  }

  /// <summary>
  /// Stores v at ret when it is a whole real number that fits an int.
  /// </summary>
  public static unsafe bool get_int( object v, int* ret )
  {
    if ( !Efi.Utl.is_int( v ) ) { return false; }
    double rp = ((Mcd.NumVal) v).Data.rp;
    // Checked before the cast because converting a double outside the int range gives no defined
    // value; 3e9 is rejected here.
    if ( rp < int.MinValue || rp > int.MaxValue ) { return false; }
    *ret = (int) rp;
    return true;
  }

  /// <summary>
  /// Stores the first character of v at ret, as a C char, when v is a non-empty string.
  /// </summary>
  public static unsafe bool get_char( object v, sbyte* ret )
  {
    // The sbyte cast keeps only the low 8 bits of the UTF-16 character.
    if ( !Efi.Utl.is_char( v ) ) { return false; }
    *ret = (sbyte) ((string) v)[0];
    return true;
  }

  /// <summary>
  /// Stores v at ret when it is a matrix with no references whose elements are all whole and real.
  /// </summary>
  public static bool get_imatrix( object v, ref Mcd.MatVal ret )
  {
    if ( !Efi.Utl.is_smatrix( v ) ) { return false; }
    Mcd.MatVal m = (Mcd.MatVal) v;
    for ( int i = 0; i < m.Real.Length; ++i )
    {
      // Imag is indexed alongside Real, so it is taken to have the same length.
      if ( not_whole( m.Real[i] ) != 0 || ( m.Imag != null && m.Imag[i] != 0d ) ) { return false; }
    }
    ret = m;
    return true;
  }

  /// <summary>
  /// The array of count doubles pinned under the opaque 32-bit address addr.
  /// </summary>
  public static unsafe double[] get_pinned( uint addr, uint count )
  {
    // The address is matched against the pins still in use; null comes back when none matches.
    return PinnedArrayMemory.lookup( (double*) (int) addr );
  }

  /// <summary>
  /// Pins a into the next handle of the FIFO and returns its pinned address.
  /// </summary>
  public static unsafe double* pin( double[] a )
  {
    int next = last_handle + 1;
    // The table grows when the next slot is past its end, keeping 8 spare handles beyond it.
    if ( next >= PinnedArrayMemory.Handles.Length ) { PinnedArrayMemory.alloc_handles( next ); }
    // Each handle was allocated as pinned, so setting Target pins a; its address is kept as a uint
    // for lookup to compare against.
    PinnedArrayMemory.Handles[ next ].m_handle.Target = a;
    double* p = (double*) PinnedArrayMemory.Handles[ next ].m_handle.AddrOfPinnedObject();
    PinnedArrayMemory.Handles[ next ].m_pinnedPtr = (uint) p;
    last_handle = next;
    return p;
  }
}
