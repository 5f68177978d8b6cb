/*
 * Tests EfiMarshal.UnMarshal on raw native values, and the FIFO of pinned arrays. The tests that
 * pin restore last_handle at the end, so later tests start from the same mark.
 */
using Efi;
using Mcd;
using Xunit;

public class MarshalTests
{
  [Fact]
  public unsafe void UnMarshalReadsAScalar()
  {
    double* v = stackalloc double[] { 3, -4 };
    NumVal n = Assert.IsType<NumVal>( EfiMarshal.UnMarshal( v ) );
    Assert.Equal( 3, n.Data.rp );
    Assert.Equal( -4, n.Data.ip );
  }

  [Fact]
  public unsafe void UnMarshalReadsAMatrixWithAndWithoutImaginaryData()
  {
    int mark = Globals.last_handle;
    double[] re = { 1, 2, 3, 4, 5, 6 }, im = { 0, 1, 0, 1, 0, 1 };
    // The last two ints are the pinned addresses of re and im; Assert.Same shows UnMarshal hands
    // back those very arrays.
    int* v = stackalloc int[] { 2, 0x7FF40000, 0, 3, (int) Globals.pin( re ), (int) Globals.pin( im ) };
    MatVal m = Assert.IsType<MatVal>( EfiMarshal.UnMarshal( v ) );
    Assert.Same( re, m.Real );
    Assert.Same( im, m.Imag );
    Assert.Equal( 3, m.Cols );
    Assert.Equal( 2, m.Rows );
    // A zero imaginary address yields a matrix with a null Imag.
    v[5] = 0;
    Assert.Null( ((MatVal) EfiMarshal.UnMarshal( v )).Imag );
    PinnedArrayMemory.unref( mark );
    Globals.last_handle = mark;
  }

  [Fact]
  public unsafe void PinnedArraysGrowPastTheReserveAreFoundAndReleased()
  {
    int mark = Globals.last_handle;
    double[][] arrays = new double[20][];
    uint[] addrs = new uint[20];
    // Twenty pins go past the reserve of handles, so pin must grow the table and still find every
    // array by its address.
    for ( int i = 0; i < 20; ++i )
    {
      arrays[i] = new double[] { i };
      double* p = Globals.pin( arrays[i] );
      Assert.Equal( (double) i, *p );
      addrs[i] = (uint) p;
    }
    Assert.Equal( mark + 20, Globals.last_handle );
    for ( int i = 0; i < 20; ++i ) { Assert.Same( arrays[i], Globals.get_pinned( addrs[i], 1 ) ); }
    PinnedArrayMemory.unref( mark );
    Globals.last_handle = mark;
    Assert.Null( Globals.get_pinned( addrs[0], 1 ) );
    Assert.Null( PinnedArrayMemory.Handles[ mark + 1 ].m_handle.Target );
  }
}
