using System;
using System.Runtime.InteropServices;

namespace Efi
{
public partial struct Utl
{
  /// <summary>
  ///   Delegate for predicate function used with scalars.
  /// </summary>
  /// <param name='s'>
  ///   Scalar value to test for meeting predicate or not.
  /// </param>
  [return:MarshalAs(UnmanagedType.U1)]
  public delegate bool predicate_scalar( Mcd.NumVal s );
  /// <summary>
  ///   Predicate to test whether a value is zero or more.
  /// </summary>
  [return:MarshalAs(UnmanagedType.U1)]
  public delegate bool predicate_nnreal( double v );
  /// <summary>
  /// Every predicate here marks its return with MarshalAs U1, so the result crosses interop as a
  /// single byte. Without it, the default bool marshalling is a four-byte Win32 BOOL, and the two
  /// sides would disagree on the size of the value.
  /// </summary>
  [return:MarshalAs(UnmanagedType.U1)]
  public delegate bool predicate_npreal( double v );
  /// <summary>
  ///   Predicate to test whether a value is greater than zero, but not 0.
  /// </summary>
  [return:MarshalAs(UnmanagedType.U1)]
  public delegate bool predicate_preal( double v );
  /// <summary>
  ///   Predicate used for integer valued scalars
  /// </summary>
  [return:MarshalAs(UnmanagedType.U1)]
  public delegate bool predicate_int( int v );
  /// <summary>
  ///   Predicate to test whether an integer valued scalar is zero or greater.
  /// </summary>
  [return:MarshalAs(UnmanagedType.U1)]
  public delegate bool predicate_nnint( uint v );
  /// <summary>
  /// Like the other integer predicates apart from predicate_int, this takes uint, so any value it
  /// receives is already zero or more. A negative int reaches it only through an explicit cast.
  /// </summary>
  [return:MarshalAs(UnmanagedType.U1)]
  public delegate bool predicate_npint( uint v );
  /// <summary>
  ///   Predicate to test whether an integer valued scalar is greater than zero, but not 0.
  /// </summary>
  [return:MarshalAs(UnmanagedType.U1)]
  public delegate bool predicate_pint( uint v );
  /// <summary>
  ///   Predicate to test whether an integer valued scalar is less than zero.
  /// </summary>
  [return:MarshalAs(UnmanagedType.U1)]
  public delegate bool predicate_nint( uint v );
  /// <summary>
  ///   Predicate for real-valued scalars
  /// </summary>
  [return:MarshalAs(UnmanagedType.U1)]
  public delegate bool predicate_real( double v );
  /// <summary>
  ///   Predicate to test whether a real valued scalar is positive or zero.
  /// </summary>
  [return:MarshalAs(UnmanagedType.U1)]
  public delegate bool predicate_nreal( double v );
  /// <summary>
  ///   Predicate for characters
  /// </summary>
  [return:MarshalAs(UnmanagedType.U1)]
  public delegate bool predicate_char( sbyte v );
  /// <summary>
  ///   Predicate for wide characters
  /// </summary>
  [return:MarshalAs(UnmanagedType.U1)]
  public delegate bool predicate_wchar( [MarshalAs(UnmanagedType.U2)] char v );
  /// <summary>
  ///   Predicate for strings
  /// </summary>
  [return:MarshalAs(UnmanagedType.U1)]
  public delegate bool predicate_string( string v );
  /// <summary>
  ///   Predicate for matrix values
  /// </summary>
  [return:MarshalAs(UnmanagedType.U1)]
  public delegate bool predicate_matrix( Mcd.MatVal v );
  /// <summary>
  ///   Predicate for simple matrix values (not matrix of strings or other EfiModel types)
  /// </summary>
  [return:MarshalAs(UnmanagedType.U1)]
  public delegate bool predicate_smatrix( Mcd.MatVal v );
  /// <summary>
  ///   Predicate for all real matrix
  /// </summary>
  [return:MarshalAs(UnmanagedType.U1)]
  public delegate bool predicate_rmatrix( Mcd.MatVal v );
  /// <summary>
  ///   Predicate for matrix with all integral values
  /// </summary>
  [return:MarshalAs(UnmanagedType.U1)]
  public delegate bool predicate_imatrix( Mcd.MatVal v );
  /// <summary>
  ///   Predicate for vector values
  /// </summary>
  [return:MarshalAs(UnmanagedType.U1)]
  public delegate bool predicate_vector( Mcd.MatVal v );
  /// <summary>
  ///   Predicate for simple vector values (not vector of strings or other EfiModel types)
  /// </summary>
  [return:MarshalAs(UnmanagedType.U1)]
  public delegate bool predicate_svector( Mcd.MatVal v );
  /// <summary>
  ///   Predicate for all real vector
  /// </summary>
  [return:MarshalAs(UnmanagedType.U1)]
  public delegate bool predicate_rvector( Mcd.MatVal v );
  /// <summary>
  ///   Predicate for vector with all integral values
  /// </summary>
  [return:MarshalAs(UnmanagedType.U1)]
  public delegate bool predicate_ivector( Mcd.MatVal v );
  /// <summary>
  /// The parameter also carries MarshalAs U1, so the bool argument is passed as one byte as well.
  /// This is the only delegate here whose argument is a bool, and changing either attribute changes
  /// the native signature the callback must match.
  /// </summary>
  [return:MarshalAs(UnmanagedType.U1)]
  public delegate bool predicate_bool( [MarshalAs(UnmanagedType.U1)] bool p );
}
}
