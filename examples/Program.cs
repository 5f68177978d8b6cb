// Does the host's part: registers the user's C functions of efi_user.c with Function.Thunk,
// as Mathcad Prime does once the library has registered them, and calls them with worksheet values.
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Efi;
using Efi.User;
using Mcd;
using Mpl.Run;

// The library is looked up next to the program's own files, not on the library search path.
IntPtr lib = NativeLibrary.Load( Path.Combine( AppContext.BaseDirectory, "libefiuser.so" ) );
StaticFunction Register( string name, int ret, params int[] args )
{
  // The table holds one message, so a C return code whose low word is 1 raises "division by zero".
  return (StaticFunction) Function.Thunk( name, (long) NativeLibrary.GetExport( lib, name ), ret, args, new[] { "division by zero" } );
}
string Show( MatVal m )
{
  return "[" + string.Join( "; ", Enumerable.Range( 0, m.Rows ).Select( i => string.Join( " ", Enumerable.Range( 0, m.Cols ).Select( j => m.Real[ j * m.Rows + i ] ) ) ) ) + "]";
}

StaticFunction cdiv = Register( "cdiv", 1, 1, 1 );
StaticFunction transpose = Register( "transpose", 2, 2 );
// Code 13 is a file-name argument, so Thunk returns the form that takes the working directory
// first; the call below passes it before "data.txt".
StaticFunction fullname = Register( "fullname", 8, 13 );

NumVal q = (NumVal) cdiv.Call( new NumVal( 1, 2 ), new NumVal( 0, 1 ) );
Console.WriteLine( $"cdiv(1+2i, i) = {q.Data.rp}{q.Data.ip:+0.###;-0.###}i" );
// In the (…, cols, rows) order Call uses, this is 3 columns of 2 rows stored by column, shown as
// [1 3 5; 2 4 6].
MatVal m = new MatVal( new double[] { 1, 2, 3, 4, 5, 6 }, null, 0, 3, 2 );
Console.WriteLine( $"transpose({Show( m )}) = {Show( (MatVal) transpose.Call( m ) )}" );
Console.WriteLine( $"fullname(\"data.txt\") = {fullname.Call( Directory.GetCurrentDirectory(), "data.txt" )}" );
try
{
  cdiv.Call( new NumVal( 1, 0 ), new NumVal( 0, 0 ) );
}
catch ( AppException e )
{
  Console.WriteLine( $"cdiv(1, 0): error \"{e.Message}\" on parameter {e.Param}" );
}

// The library side: an argument check that passes and one that fails, and a matrix value read back.
Console.WriteLine( $"Utl.as_scalar(4) = {Utl.as_scalar( new NumVal( 4, 0 ), 1, "must be a scalar" ).Data.rp}" );
try
{
  Utl.as_smatrix( new NumVal( 4, 0 ), 1, "must be a matrix" );
}
catch ( AppException e )
{
  Console.WriteLine( $"Utl.as_smatrix(4): error \"{e.Message}\" on parameter {e.Param}" );
}
unsafe
{
  double[] re = { 1, 2, 3, 4 }, im = { 0, 0, 0, -1 };
  // The words follow UnMarshal's layout: rows 2, a tag word in the matrix range, kind 0, cols 2,
  // then the pinned real and imaginary addresses.
  int* v = stackalloc int[] { 2, 0x7FF40000, 0, 2, (int) Globals.pin( re ), (int) Globals.pin( im ) };
  MatVal u = (MatVal) EfiMarshal.UnMarshal( v );
  Console.WriteLine( $"UnMarshal: {u.Rows}x{u.Cols} real {Show( u )}, imaginary [{string.Join( " ", u.Imag )}] (column-major)" );
}
