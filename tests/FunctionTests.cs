/*
 * Tests the Function bridge end to end against functions of the native library. Each test builds a
 * StaticFunction through Function.Thunk with a return code, argument codes and a one-entry error
 * table, then checks results, raised errors and the pin FIFO.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Efi.User;
using Mcd;
using Mpl.Run;
using Xunit;

public class FunctionTests
{
  static readonly IntPtr lib = NativeLibrary.Load( Path.Combine( AppContext.BaseDirectory, "libefiuser.so" ) );

  static StaticFunction Thunk( string name, int ret, params int[] args )
  {
    return (StaticFunction) Function.Thunk( name, (long) NativeLibrary.GetExport( lib, name ), ret, args, new[] { "division by zero" } );
  }

  [Fact]
  public void ScalarFunctionOfTwoArguments()
  {
    NumVal r = (NumVal) Thunk( "cdiv", 1, 1, 1 ).Call( new NumVal( 1, 2 ), new NumVal( 0, 1 ) );
    Assert.Equal( 2, r.Data.rp );
    Assert.Equal( -1, r.Data.ip );
  }

  [Fact]
  public void MatrixArgumentAndResult()
  {
    int mark = Globals.last_handle;
    MatVal m = new MatVal( new double[] { 1, 2, 3, 4, 5, 6 }, new double[] { 0, 0, 0, 0, 0, 7 }, 0, 3, 2 );
    MatVal t = (MatVal) Thunk( "transpose", 2, 2 ).Call( m );
    Assert.Equal( 3, t.Rows );
    Assert.Equal( 2, t.Cols );
    Assert.Equal( new double[] { 1, 3, 5, 2, 4, 6 }, t.Real );
    Assert.Equal( new double[] { 0, 0, 0, 0, 0, 7 }, t.Imag );
    Assert.Null( ((MatVal) Thunk( "transpose", 2, 2 ).Call( new MatVal( new double[] { 1 }, null, 0, 1, 1 ) )).Imag );
    // Both calls pinned arrays, and Call must have released them all, leaving last_handle as it
    // was before the test.
    Assert.Equal( mark, Globals.last_handle );
  }

  [Fact]
  public void StringArgumentAndResult()
  {
    Assert.Equal( "MATHCAD", Thunk( "upper", 8, 8 ).Call( "Mathcad" ) );
  }

  [Fact]
  public void FileNameGetsTheHiddenCurrentDirectory()
  {
    StaticFunction f = Thunk( "fullname", 8, 13 );
    // One declared file-name argument gives arity 2, so the caller supplies the directory as an
    // extra first argument.
    Assert.Equal( 2, f.Arity );
    Assert.Equal( Path.Combine( "/sheets", "data.txt" ), f.Call( "/sheets", "data.txt" ) );
    Assert.Equal( "/other/data.txt", f.Call( "/sheets", "/other/data.txt" ) );
  }

  [Fact]
  public void ErrorCodeRaisesTheTableMessageWithItsParameter()
  {
    AppException e = Assert.Throws<AppException>( () => Thunk( "cdiv", 1, 1, 1 ).Call( new NumVal( 1, 0 ), new NumVal( 0, 0 ) ) );
    Assert.Equal( "division by zero", e.Message );
    // The native return code supplies parameter 2 and selects the table's only message.
    Assert.Equal( 2u, e.Param );
  }

  [Fact]
  public void WrongArgumentKindRaisesWithItsParameter()
  {
    AppException e = Assert.Throws<AppException>( () => Thunk( "cdiv", 1, 1, 1 ).Call( new NumVal( 1, 0 ), "x" ) );
    Assert.Equal( 2u, e.Param );
  }

  [Fact]
  public void ElevenArgumentsAreTooMany()
  {
    // Eleven argument codes are beyond the limit, so the function gets arity 1 and raises on
    // parameter 0, the function itself.
    StaticFunction f = Thunk( "cdiv", 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 );
    Assert.Equal( 1, f.Arity );
    Assert.Equal( 0u, Assert.Throws<AppException>( () => f.Call( new NumVal( 1, 0 ) ) ).Param );
  }
}
