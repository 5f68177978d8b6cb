/*
 * Tests the argument checks of Efi.Utl. Each is_ form answers true or false and may store the
 * value through a pointer or ref, and each as_ form returns the value or raises AppException with
 * the given message and parameter number. Test parallelism is off for the whole assembly, which
 * keeps tests that move the static Globals.last_handle from running together.
 */
using Efi;
using Mcd;
using Mpl.Run;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class UtlTests
{
  /// <summary>
  /// Rows come from the element count: Mat(new double[] {1, 2}, null, 0, 2) is one row by two
  /// columns, and cols = 1 by default gives a column vector.
  /// </summary>
  static MatVal Mat( double[] r, double[] i, int kind = 0, int cols = 1 )
  {
    return new MatVal( r, i, kind, cols, r.Length / cols );
  }

  [Fact]
  public void AsScalarReturnsTheValueOrRaisesWithMessageAndParameter()
  {
    NumVal n = new NumVal( 2, 0 );
    Assert.Same( n, Utl.as_scalar( n, 1, "scalar" ) );
    AppException e = Assert.Throws<AppException>( () => Utl.as_scalar( "x", 3, "must be a scalar" ) );
    Assert.Equal( "must be a scalar", e.Message );
    Assert.Equal( 3u, e.Param );
    // With a predicate the value must also satisfy it: 2 fails rp < 0, so as_scalar raises.
    Assert.Throws<AppException>( () => Utl.as_scalar( n, 1, "positive", s => s.Data.rp < 0 ) );
  }

  [Fact]
  public unsafe void RealTakesNoImaginaryPartAndNoNaN()
  {
    double d;
    Assert.True( Utl.is_real( new NumVal( 1.5, 0 ), &d ) );
    Assert.Equal( 1.5, d );
    Assert.False( Utl.is_real( new NumVal( 1.5, 1 ) ) );
    Assert.False( Utl.is_real( new NumVal( double.NaN, 0 ) ) );
    Assert.False( Utl.is_real( new NumVal( 2, 0 ), x => x < 0, &d ) );
  }

  [Fact]
  public unsafe void IntTakesWholeRealValuesThatFitAnInt()
  {
    int i;
    Assert.True( Utl.is_int( new NumVal( -7, 0 ), &i ) );
    Assert.Equal( -7, i );
    Assert.False( Utl.is_int( new NumVal( 2.5, 0 ), &i ) );
    // Even a tiny imaginary part such as 1e-300 rules out an integer.
    Assert.False( Utl.is_int( new NumVal( 2, 1e-300 ), &i ) );
    Assert.False( Utl.is_int( new NumVal( double.PositiveInfinity, 0 ) ) );
    // 3e10 is whole, so is_int alone accepts it, but it exceeds int.MaxValue, so storing it
    // through the pointer fails.
    Assert.True( Utl.is_int( new NumVal( 3e10, 0 ) ) );
    Assert.False( Utl.is_int( new NumVal( 3e10, 0 ), &i ) );
  }

  [Fact]
  public unsafe void CharactersComeFromNonEmptyStrings()
  {
    sbyte c;
    Assert.True( Utl.is_char( "abc", &c ) );
    Assert.Equal( (sbyte) 'a', c );
    Assert.False( Utl.is_char( "", &c ) );
    Assert.False( Utl.is_char( new NumVal( 1, 0 ), &c ) );
    // as_wchar returns the first character of a non-empty string and raises on an empty one.
    Assert.Equal( 'w', Utl.as_wchar( "wide", 1, "char" ) );
    Assert.Throws<AppException>( () => Utl.as_wchar( "", 1, "char" ) );
    Assert.Throws<AppException>( () => Utl.as_string( new NumVal( 1, 0 ), 1, "string" ) );
  }

  [Fact]
  public void MatrixFamiliesCheckColumnsReferencesAndImaginaryParts()
  {
    MatVal real = Mat( new double[] { 1, 2 }, null );
    MatVal complex = Mat( new double[] { 1, 2 }, new double[] { 0, 1 } );
    // kind 3 marks the elements as references, which the s-forms reject.
    MatVal refs = Mat( new double[] { 1, 2 }, null, 3 );
    MatVal wide = Mat( new double[] { 1, 2 }, null, 0, 2 );
    Assert.True( Utl.is_vector( real ) && Utl.is_svector( real ) && Utl.is_rvector( real ) );
    Assert.False( Utl.is_vector( wide ) || Utl.is_svector( wide ) || Utl.is_rvector( wide ) );
    Assert.False( Utl.is_smatrix( refs ) || Utl.is_svector( refs ) );
    Assert.False( Utl.is_rmatrix( complex ) );
    Assert.Throws<AppException>( () => Utl.as_smatrix( refs, 2, "smatrix" ) );
    Assert.Throws<AppException>( () => Utl.as_vector( wide, 2, "vector" ) );
    Assert.Throws<AppException>( () => Utl.as_rmatrix( complex, 2, "rmatrix" ) );
  }

  [Fact]
  public void IntegerMatricesHoldOnlyWholeRealElements()
  {
    MatVal m = null;
    // An all-zero imaginary array still passes, while a single nonzero imaginary element fails.
    Assert.True( Utl.is_imatrix( Mat( new double[] { 1, -2 }, new double[] { 0, 0 } ), ref m ) );
    Assert.True( Utl.is_ivector( m ) );
    Assert.False( Utl.is_imatrix( Mat( new double[] { 1, 2.5 }, null ), ref m ) );
    Assert.False( Utl.is_imatrix( Mat( new double[] { 1, 2 }, new double[] { 0, 1 } ), ref m ) );
    Assert.False( Utl.is_imatrix( Mat( new double[] { 1, 2 }, null, 3 ), ref m ) );
    Assert.False( Utl.is_ivector( Mat( new double[] { 1, 2 }, null, 0, 2 ) ) );
    Assert.Throws<AppException>( () => Utl.as_imatrix( Mat( new double[] { 0.5 }, null ), 1, "imatrix" ) );
  }
}
