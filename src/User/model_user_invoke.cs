/*
 * Lets a worksheet call a native cdecl function. Each InvokeN hands its arguments to Call, which
 * converts every argument to unmanaged memory by its code in m_args, passes the result buffer and
 * the argument addresses to Native, and turns the native result back into a worksheet value by
 * m_ret. Unmanaged blocks are collected in one list, and arrays are pinned above a mark, so a
 * finally block can free and release both on error too. A nonzero native return code becomes an
 * AppException built from m_errmsg.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Efi.User
{
public partial class Function
{
  /// <summary>
  /// Each InvokeN forwards its N arguments, so N becomes args.Length and picks the native signature
  /// in Native.
  /// </summary>
  public object Invoke1(object arg1)
  {
    return Call(arg1);
  }
  public object Invoke2(object arg1, object arg2)
  {
    return Call(arg1, arg2);
  }
  public object Invoke3(object arg1, object arg2, object arg3)
  {
    return Call(arg1, arg2, arg3);
  }
  public object Invoke4(object arg1, object arg2, object arg3, object arg4)
  {
    return Call(arg1, arg2, arg3, arg4);
  }
  public object Invoke5(object arg1, object arg2, object arg3, object arg4, object arg5)
  {
    return Call(arg1, arg2, arg3, arg4, arg5);
  }
  public object Invoke6(object arg1, object arg2, object arg3, object arg4, object arg5, object arg6)
  {
    return Call(arg1, arg2, arg3, arg4, arg5, arg6);
  }
  public object Invoke7(object arg1, object arg2, object arg3, object arg4, object arg5, object arg6, object arg7)
  {
    return Call(arg1, arg2, arg3, arg4, arg5, arg6, arg7);
  }
  public object Invoke8(object arg1, object arg2, object arg3, object arg4, object arg5, object arg6, object arg7, object arg8)
  {
    return Call(arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8);
  }
  public object Invoke9(object arg1, object arg2, object arg3, object arg4, object arg5, object arg6, object arg7, object arg8, object arg9)
  {
    return Call(arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);
  }
  public object Invoke10(object arg1, object arg2, object arg3, object arg4, object arg5, object arg6, object arg7, object arg8, object arg9, object arg10)
  {
    return Call(arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10);
  }

  /// <summary>
  /// What Thunk gives for a function declared with no arguments or more than 10.
  /// </summary>
  public object TooManyArgs(object arg1)
  {
    Mpl.Run.AppException.Raise( m_fname + ": an EFI function takes 1 to 10 arguments", 0 );
    return null;
  }

  /// <summary>
  /// Converts the arguments to their native form by m_args, calls m_fptr and converts its result by m_ret.
  /// </summary>
  private unsafe object Call( params object[] args )
  {
    // Globals.pin puts this call's pins above mark; the finally block releases them and rewinds
    // last_handle, so each call leaves the FIFO where it found it.
    int mark = Globals.last_handle;
    List<IntPtr> allocated = new List<IntPtr>();
    void*[] a = new void*[ args.Length ];
    // The native function writes its result here; an aMatrix is at least 16 bytes, so its start
    // also holds the mcComplex of code 1 or the string pointer of code 8.
    aMatrix result = new aMatrix();
    try
    {
      for ( int i = 0; i < args.Length; ++i )
      {
        uint param = (uint) ( i + 1 );
        switch( m_args[i] )
        {
          case 1:
            Mcd.NumVal n = Utl.as_scalar( args[i], param, "must be a scalar" );
            Efi.Managed.mcComplex* c = (Efi.Managed.mcComplex*) Alloc( allocated, sizeof( Efi.Managed.mcComplex ) );
            c->real = n.Data.rp;
            c->imag = n.Data.ip;
            a[i] = c;
            break;
          case 2:
            Mcd.MatVal m = Utl.as_smatrix( args[i], param, "must be a matrix" );
            aMatrix* am = (aMatrix*) Alloc( allocated, sizeof( aMatrix ) );
            am->rows = (uint) m.Rows;
            am->cols = (uint) m.Cols;
            // hReal gets one pointer per column into the pinned column-major array, and a missing
            // imaginary part stays a null table.
            am->hReal = Columns( allocated, m.Real, m.Rows, m.Cols );
            am->hImag = m.Imag == null ? null : Columns( allocated, m.Imag, m.Rows, m.Cols );
            a[i] = am;
            break;
          case 8:
            // Code 8 passes a pointer to a char pointer, while codes 13 and 14 below pass the char
            // pointer itself.
            sbyte** s = (sbyte**) Alloc( allocated, sizeof( sbyte* ) );
            *s = CString( allocated, Utl.as_string( args[i], param, "must be a string" ) );
            a[i] = s;
            break;
          case 13:
          case 14:
            string name = Utl.as_string( args[i], param, "must be a file name" );
            // Only a bare name gets the directory: data.txt becomes m_cwd joined with data.txt,
            // while /other/data.txt has a directory part and passes unchanged.
            if ( Path.GetFileName( name ) == name ) { name = Path.Combine( (string) m_cwd, name ); }
            a[i] = CString( allocated, name );
            break;
        }
      }
      long rc = Native( &result, a );
      if ( rc != 0 )
      {
        // The low 16 bits of rc are a 1-based index into m_errmsg and the next 16 bits the
        // parameter number: rc = 0x20001 raises m_errmsg[0] on parameter 2.
        Mpl.Run.AppException.Raise( m_errmsg[ ( rc & 0xFFFF ) - 1 ], (uint) ( ( rc >> 16 ) & 0xFFFF ) );
      }
      switch( m_ret )
      {
        case 1:
          return EfiMarshal.UnMarshal( &result );
        case 2:
          int rows = (int) result.rows, cols = (int) result.cols;
          // The MatVal constructor takes cols before rows; a null imaginary table gives a real
          // matrix whose Imag is null.
          return new Mcd.MatVal( Copy( result.hReal, rows, cols ), result.hImag == null ? null : Copy( result.hImag, rows, cols ), 0, cols, rows );
        case 8:
          // The first pointer-sized field of result is read as the address of an ANSI string and
          // copied into a managed string.
          return Marshal.PtrToStringAnsi( *(IntPtr*) &result );
      }
      return null;
    }
    finally
    {
      // Runs on success and on exceptions alike, after any result has been copied out: pins above
      // mark are released, then every block from Alloc and CString is freed.
      PinnedArrayMemory.unref( mark );
      Globals.last_handle = mark;
      foreach ( IntPtr p in allocated ) { Marshal.FreeHGlobal( p ); }
    }
  }

  /// <summary>
  /// Records each block in allocated so the finally block of Call frees it.
  /// </summary>
  private static unsafe void* Alloc( List<IntPtr> allocated, int size )
  {
    IntPtr p = Marshal.AllocHGlobal( size );
    allocated.Add( p );
    return (void*) p;
  }

  private static unsafe sbyte* CString( List<IntPtr> allocated, string s )
  {
    IntPtr p = Marshal.StringToHGlobalAnsi( s );
    allocated.Add( p );
    return (sbyte*) p;
  }

  /// <summary>
  /// Pins data for the call and returns a table of pointers to its columns.
  /// </summary>
  private static unsafe double** Columns( List<IntPtr> allocated, double[] data, int rows, int cols )
  {
    // One pin covers the whole array, and column j starts rows elements further on: rows = 2, cols
    // = 3 gives p, p + 2, p + 4.
    double* p = Globals.pin( data );
    double** t = (double**) Alloc( allocated, cols * sizeof( double* ) );
    for ( int j = 0; j < cols; ++j ) { t[j] = p + j * rows; }
    return t;
  }

  private static unsafe double[] Copy( double** t, int rows, int cols )
  {
    double[] data = new double[ rows * cols ];
    // A null table gives all zeros; otherwise t[j][i] lands at j * rows + i, restoring
    // column-major order.
    for ( int j = 0; t != null && j < cols; ++j )
    {
      for ( int i = 0; i < rows; ++i ) { data[ j * rows + i ] = t[j][i]; }
    }
    return data;
  }

  /// <summary>
  /// Calls the cdecl function at m_fptr with the result's address and the arguments' addresses.
  /// </summary>
  private unsafe long Native( void* r, void*[] a )
  {
    // The result address goes first, then one address per argument; a.Length picks the signature,
    // and the default case serves ten arguments.
    void* f = (void*) m_fptr;
    switch( a.Length )
    {
      case 1: return ((delegate* unmanaged[Cdecl]<void*, void*, long>) f)( r, a[0] );
      case 2: return ((delegate* unmanaged[Cdecl]<void*, void*, void*, long>) f)( r, a[0], a[1] );
      case 3: return ((delegate* unmanaged[Cdecl]<void*, void*, void*, void*, long>) f)( r, a[0], a[1], a[2] );
      case 4: return ((delegate* unmanaged[Cdecl]<void*, void*, void*, void*, void*, long>) f)( r, a[0], a[1], a[2], a[3] );
      case 5: return ((delegate* unmanaged[Cdecl]<void*, void*, void*, void*, void*, void*, long>) f)( r, a[0], a[1], a[2], a[3], a[4] );
      case 6: return ((delegate* unmanaged[Cdecl]<void*, void*, void*, void*, void*, void*, void*, long>) f)( r, a[0], a[1], a[2], a[3], a[4], a[5] );
      case 7: return ((delegate* unmanaged[Cdecl]<void*, void*, void*, void*, void*, void*, void*, void*, long>) f)( r, a[0], a[1], a[2], a[3], a[4], a[5], a[6] );
      case 8: return ((delegate* unmanaged[Cdecl]<void*, void*, void*, void*, void*, void*, void*, void*, void*, long>) f)( r, a[0], a[1], a[2], a[3], a[4], a[5], a[6], a[7] );
      case 9: return ((delegate* unmanaged[Cdecl]<void*, void*, void*, void*, void*, void*, void*, void*, void*, void*, long>) f)( r, a[0], a[1], a[2], a[3], a[4], a[5], a[6], a[7], a[8] );
      default: return ((delegate* unmanaged[Cdecl]<void*, void*, void*, void*, void*, void*, void*, void*, void*, void*, void*, long>) f)( r, a[0], a[1], a[2], a[3], a[4], a[5], a[6], a[7], a[8], a[9] );
    }
  }
}
}
