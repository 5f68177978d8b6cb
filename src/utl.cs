using System;
using System.Runtime.InteropServices;

namespace Efi
{
  public partial struct Utl {




#region as_scalar, is_scalar

    /// <summary>
    ///   Queries if v is a <see cref="Mcd.NumVal"/>.
    /// </summary>
    /// <returns>
    ///   <c>true</c>, if v is a <see cref="Mcd.NumVal"/>, <c>false</c> otherwise.
    /// </returns>
    /// <param name='v'>
    ///   Value to test whether it is a scalar.
    /// </param>
    [return:MarshalAs(UnmanagedType.U1)]
    public static bool is_scalar( object v )
    {
      // Any NumVal passes, complex ones included; null and other types fail.
      return v as Mcd.NumVal != null;
    }

    /// <summary>
    ///   Test v to see if it is a scalar containing  a value specified by p, and return the scalar, otherwise throw an exception with message msg.
    /// </summary>
    /// <returns>
    ///   The scalar <see cref="Mcd.NumVal"/> if v is a scalar and p returns <c>true</c>.
    /// </returns>
    /// <param name='v'>
    ///   The subject scalar to test.
    /// </param>
    /// <param name='param'>The parameter number this function's caller is being called with.</param>
    /// <param name='msg'>
    ///   Message to throw if v is a not scalar.
    /// </param>
    /// <param name='p'>
    ///   Delegate to test the scalar's value.
    /// </param>
    public static Mcd.NumVal as_scalar( object v, uint param, string msg, predicate_scalar p )
    {
      // p is called only for a NumVal, so it never sees null. Raise throws, so the null return is
      // never reached.
      Mcd.NumVal b = v as Mcd.NumVal;
      if ( b != null && p( b ) ) { return b; }
      Mpl.Run.AppException.Raise( msg, param );
      return null;
    }

    /// <summary>
    ///   Test v to see if it is a scalar and return it, otherwise throw an exception with message msg.
    /// </summary>
    /// <returns>
    ///   The scalar <see cref="Mcd.NumVal"/>.
    /// </returns>
    /// <param name='v'>
    ///   The subject scalar to test.
    /// </param>
    /// <param name='param'>The parameter number this function's caller is being called with.</param>
    /// <param name='msg'>
    ///   Message to throw if v is a not scalar.
    /// </param>
    public static Mcd.NumVal as_scalar( object v, uint param, string msg )
    {
      // Unlike is_real, this accepts complex values and a NaN real part.
      Mcd.NumVal b = v as Mcd.NumVal;
      if ( b == null ) { Mpl.Run.AppException.Raise( msg, param ); }
      return b;
    }

#endregion

#region as_real, is_real (real numbers)

    /// <summary>
    ///   Queries v to see if it is a real number and if so, it is passed to
    ///   the delegate p for determination of result.
    /// </summary>
    /// <returns>The test value <c>true</c>, if <see cref="Mcd.NumVal.IsReal"/> is true and the real value passes
    /// the test defined by p, <c>false</c> otherwise.</returns>
    /// <param name='v'>The value to query.</param>
    /// <param name='p'>The real number predicate to test v against.</param>
    [return:MarshalAs(UnmanagedType.U1)]
    public static unsafe bool is_real( object v, predicate_real p, double* ret )
    {
      // get_real writes ret before p runs, so ret holds the real part even when p rejects it.
      return Globals.get_real( v, ret ) && p( *ret ) ;
    }

    /// <summary>
    ///   Queries v to see if it is a real number.
    /// </summary>
    /// <returns>The test value <c>true</c>, if <see cref="Mcd.NumVal.IsReal"/> is true, <c>false</c> otherwise.</returns>
    /// <param name='v'>The value to query.</param>
    [return:MarshalAs(UnmanagedType.U1)]
    public static unsafe bool is_real( object v, double* ret )
    {
      // ret is left unwritten when v is not a real number.
      return Globals.get_real( v, ret );
    }

    /// <summary>
    ///   Queries v to see if it is a real number.
    /// </summary>
    /// <returns>The test value <c>true</c>, if <see cref="Mcd.NumVal.IsReal"/> is true, <c>false</c> otherwise.</returns>
    /// <param name='v'>The value to query.</param>
    [return:MarshalAs(UnmanagedType.U1)]
    public static bool is_real( object v )
    {
      // Requires IsReal to equal 1 and a real part that is not NaN; infinities pass.
      Mcd.NumVal m = v as Mcd.NumVal;
      return m != null && m.IsReal == 1 && Globals._isnan( m.Data.rp ) == 0 ;
    }


    /// <summary>
    ///   Queries v to see if it is an integer-valued real number and can be converted
    ///   to one. If it is integer valued, it is passed to
    ///   the delegate p for determination of result. If p is true, the integer value
    ///   is returned at ret.
    /// </summary>
    /// <returns>The test value <c>true</c>, if v is integer valued and the value passes
    /// the test defined by p, <c>false</c> otherwise.</returns>
    /// <param name='v'>The value to query.</param>
    /// <param name='p'>The integer predicate to test the value against.</param>
    [return:MarshalAs(UnmanagedType.U1)]
    public static unsafe bool is_int( object v, predicate_int p, int* ret )
    {
      // get_int has already ruled out whole values outside the int range, so p only sees values
      // that fit.
      return Globals.get_int( v, ret ) && p( *ret ) ;
    }

    /// <summary>
    ///   Queries v to see if it is an integer-valued real number and can be converted
    ///   to one, that is it is integer valued without fractional part, or is 
    /// represented as an imaginary number with exactly zero imaginary part.
    /// </summary>
    /// <returns>The test value <c>true</c> if it passes, <c>false</c> otherwise.</returns>
    /// <param name='v'>The value to query.</param>
    [return:MarshalAs(UnmanagedType.U1)]
    public static unsafe bool is_int( object v, int* ret )
    {
      // ret is written only when the test passes.
      return Globals.get_int( v, ret );
    }

    /// <summary>
    ///   Queries v to see if it is an integer-valued real number and can be converted
    ///   to one, that is it is integer valued without fractional part, or is 
    /// represented as an imaginary number with exactly zero imaginary part.
    /// </summary>
    /// <returns>The test value <c>true</c> if it passes, <c>false</c> otherwise.</returns>
    /// <param name='v'>The value to query.</param>
    [return:MarshalAs(UnmanagedType.U1)]
    public static bool is_int( object v )
    {
      // Only the imaginary part is tested for zero, not IsReal, and there is no int range check:
      // 3e9 passes here but fails get_int. 4.5 and NaN fail through not_whole.
      Mcd.NumVal m = v as Mcd.NumVal;
      return m != null && m.Data.ip == 0d && Globals.not_whole( m.Data.rp ) == 0 ;
    }

    /// <summary>
    ///   Queries v to see if it yields a character and if so, it is passed to
    ///   the delegate p for determination of result. The character is stored
    ///   at the location ret.
    /// </summary>
    /// <returns>The test value <c>true</c>, if v yields a character that passes
    /// the test defined by p, <c>false</c> otherwise.</returns>
    /// <param name='v'>The value to query.</param>
    /// <param name='p'>The character predicate to test v against.</param>
    [return:MarshalAs(UnmanagedType.U1)]
    public static unsafe bool is_char( object v, predicate_char p, sbyte* ret )
    {
      // p gets the first character already narrowed to 8 bits, not the UTF-16 one.
      return Globals.get_char( v, ret ) && p( *ret );
    }
    /// <summary>
    ///   Queries v to see if it yields a character, which is stored at the location ret.
    /// </summary>
    /// <returns>The test value <c>true</c>, if v yields a character, <c>false</c> otherwise.</returns>
    /// <param name='v'>The value to query.</param>
    [return:MarshalAs(UnmanagedType.U1)]
    public static unsafe bool is_char( object v, sbyte* ret )
    {
      // An empty string fails, as does any non-string.
      return Globals.get_char( v, ret );
    }


    /// <summary>
    ///   Queries v to see if it is a non-empty string.
    /// </summary>
    /// <returns>The test value <c>true</c>, if v is a non-empty string, <c>false</c> otherwise.</returns>
    /// <param name='v'>The value to query.</param>
    [return:MarshalAs(UnmanagedType.U1)]
    public static bool is_char( object v )
    {
      // The same test as is_wchar(v); both only look for a non-empty string.
      string s = v as string;
      return s != null && s.Length > 0;
    }

    /// <summary>
    ///   Queries v to see if it is a non-empty string and if so, its first character is passed to
    ///   the delegate p for determination of result. The character is stored at ret if ret is not null.
    /// </summary>
    /// <returns>The test value <c>true</c>, if v is a non-empty string whose first character passes
    /// the test defined by p, <c>false</c> otherwise.</returns>
    /// <param name='v'>The value to query.</param>
    /// <param name='p'>The character predicate to test v against.</param>
    [return:MarshalAs(UnmanagedType.U1)]
    public static unsafe bool is_wchar( object v, predicate_wchar p, char* ret)
    {
      // Unlike is_char, ret is written before p runs, so it holds the first character even when p
      // rejects it; a null ret skips the write.
      string s = v as string;
      if ( s != null && s.Length > 0 )
      {
	if ( ret != null ) { *ret = s[0]; }
	if ( p( s[0] ) )
	{return true;}
      }
      return false;
    }
    /// <summary>
    ///   Queries v to see if it is a non-empty string and if so, its first character
    ///   is stored at ret if ret is not null.
    /// </summary>
    /// <returns>The test value <c>true</c>, if v is a non-empty string, <c>false</c> otherwise.</returns>
    /// <param name='v'>The value to query.</param>
    [return:MarshalAs(UnmanagedType.U1)]
    public static unsafe bool is_wchar( object v, char* ret)
    {
      // The full UTF-16 character is stored, not narrowed.
      string s = v as string;
      if ( s == null || s.Length == 0) { return false; }
      if ( ret != null ) { *ret = s[0]; }
      return true;
    }


    /// <summary>
    ///   Queries v to see if it is a non-empty string.
    /// </summary>
    /// <returns>The test value <c>true</c>, if v is a non-empty string, <c>false</c> otherwise.</returns>
    /// <param name='v'>The value to query.</param>
    [return:MarshalAs(UnmanagedType.U1)]
    public static bool is_wchar( object v )
    {
      string s = v as string;
      return s != null && s.Length > 0;
    }

    /// <summary>
    ///   Test v to see if it is a non-empty string and return its first character, otherwise throw an exception
    ///   with message msg.  The character is passed to the delegate p.  If it fails the focal point of the
    ///   function fails and an exception is thrown.
    /// </summary>
    /// <returns>
    ///  The first character of the string.
    /// </returns>
    /// <param name='v'>
    ///   The subject value to test.
    /// </param>
    /// <param name='param'>The parameter number this function's caller is being called with.</param>
    /// <param name='msg'>
    ///   Message to throw if v is not a non-empty string.
    /// </param>
    /// <param name='p'>
    ///   Delegate to test.
    /// </param>
    [return:MarshalAs(UnmanagedType.U2)]
    public static char as_wchar( object v, uint param, string msg, predicate_wchar p )
    {
      // p only sees the first character; the rest of the string is not examined.
      string s = v as string;
      if ( s != null && s.Length > 0 )
      {
	char c = s[0];
	if ( p( c ) ) { return c; }
      }
      Mpl.Run.AppException.Raise( msg, param );
      return '\0';
    }

    /// <summary>
    ///   Test v to see if it is a non-empty string and return its first character, otherwise throw an exception
    ///   with message msg.
    /// </summary>
    /// <returns>
    ///  The first character of the string.
    /// </returns>
    /// <param name='v'>
    ///   The subject value to test.
    /// </param>
    /// <param name='param'>The parameter number this function's caller is being called with.</param>
    /// <param name='msg'>
    ///   Message to throw if v is not a non-empty string.
    /// </param>
    [return:MarshalAs(UnmanagedType.U2)]
    public static char as_wchar( object v, uint param, string msg )
    {
      // The character is returned as a UTF-16 code unit, marshalled as two bytes.
      string s = v as string;
      char r = '\0';
      if ( s != null && s.Length > 0 ) { r = s[0]; } else { Mpl.Run.AppException.Raise( msg, param ); }
      return r;
    }


#endregion

#region as_string, is_string (strings)
    /// <summary>
    ///   Tests if a value is a string.
    /// </summary>
    /// <returns>
    ///   <c>true</c>, if v is a string, <c>false</c> otherwise.
    /// </returns>
    /// <param name='v'>
    ///   The subject to test to see if it's a string.
    /// </param>
    [return:MarshalAs(UnmanagedType.U1)]
    public static bool is_string( object v )
    {
      // An empty string counts as a string here, unlike is_char and is_wchar.
      return v as string != null;
    }

    /// <summary>
    ///   Test a value that the focal point function expects to be a string
    ///   and return it if it is a string and the delegate p returns true when it
    ///   tests the string.  If it's not a string, or fails the test by p,  throw
    ///   an exception with the  message msg.
    /// </summary>
    /// <returns>
    ///   The <c>string</c>, if v is a string and passes the test by p, null otherwise.
    /// </returns>
    /// <param name='v'>
    ///   A string to be tested.
    /// </param>
    /// <param name='param'>The parameter number this function's caller is being called with.</param>
    /// <param name='msg'>
    ///   Message to throw if v is a not string.
    /// </param>
    /// <param name='p'>
    ///   Delegate to test.
    /// </param>
    public static string as_string( object v, uint param, string msg, predicate_string p )
    {
      // p is not called for non-strings, so it never sees null; the empty string does reach it.
      string s = v as string;
      if ( s != null && p( s )) { return s; }
      Mpl.Run.AppException.Raise( msg, param );
      return null;
    }
    /// <summary>
    ///   Test a value that the focal point function expects to be a string and return it if it is a string,
    ///   otherwise throw an exception with the message  msg.
    /// </summary>
    /// <returns>
    ///   The <c>string</c>, if v is a string, null otherwise.
    /// </returns>
    /// <param name='v'>
    ///   A string to be tested.
    /// </param>
    /// <param name='param'>The parameter number this function's caller is being called with.</param>
    /// <param name='msg'>
    ///   Message to throw if v is a not string.
    /// </param>
    public static string as_string( object v, uint param, string msg )
    {
      // The empty string is accepted; for a file-name argument Call then passes the working
      // directory itself.
      string s = v as string;
      if ( s == null ) { Mpl.Run.AppException.Raise( msg, param ); }
      return s;
    }

#endregion

#region as_vector, is_vector  (matrices with 1 column)
    /// <summary>
    ///   Query value v to see if it is a matrix with one column
    /// </summary>
    /// <returns>
    ///   <c>true</c>, if v is a matrix object with 1 column, <c>false</c> otherwise.
    /// </returns>
    /// <param name='v'>
    ///   The subject value to test.
    /// </param>
    [return:MarshalAs(UnmanagedType.U1)]
    public static bool is_vector( object v )
    {
      // Only Cols is tested: a 1x1 matrix passes, a 1xN row does not, and HasPtrs is not looked
      // at.
      Mcd.MatVal m = v as Mcd.MatVal;
      return m != null && m.Cols == 1 ;
    }

    /// <summary>
    ///   Test a value to see that it is a matrix object with exactly one column, and if so
    ///   it is passed to  the delegate p.  The delegate  p returns true if the matrix
    ///   is suitable, false otherwise.  If the matrix fails either test, an exception with
    ///   the specified message msg is thrown.
    /// </summary>
    /// <returns>
    ///   The matrix if and only if it is a matrix with one column and the delegate p
    ///   returns true, otherwise null if the value is not a matrix with exactly one column,
    ///   or p returns false.
    /// </returns>
    /// <param name='v'>
    ///   The subject value to test.
    /// </param>
    /// <param name='param'>The parameter number this function's caller is being called with.</param>
    /// <param name='msg'>
    ///   The message to indicate why the test fails, and is thrown as an exception if it 
    ///   fails the test by p.
    /// </param>
    /// <param name='p'>
    ///   Delegate to test.
    /// </param>
    public static Mcd.MatVal as_vector( object v, uint param, string msg, predicate_vector p )
    {
      // p is reached only for a one-column matrix.
      Mcd.MatVal m = v as Mcd.MatVal;
      if ( m != null && m.Cols == 1 && p( m )) { return m; }
      Mpl.Run.AppException.Raise( msg, param );
      return null;
    }

    /// <summary>
    ///   Test a value to see that it is a matrix object with exactly one column, and if so
    ///   it is returned.  If the matrix fails the test, an exception with the
    ///   specified message msg is thrown.
    /// </summary>
    /// <returns>
    ///   The value as a matrix; it is only a valid vector if it is a matrix with one column.
    /// </returns>
    /// <param name='v'>
    ///   The subject value to test.
    /// </param>
    /// <param name='param'>The parameter number this function's caller is being called with.</param>
    /// <param name='msg'>
    ///   The message to indicate why the test fails, and is thrown as an exception if it 
    ///   fails the test.
    /// </param>
    public static Mcd.MatVal as_vector( object v, uint param, string msg )
    {
      Mcd.MatVal m = v as Mcd.MatVal;
      if ( m == null || m.Cols != 1 ) { Mpl.Run.AppException.Raise( msg, param ); }
      return m;
    }

    /// <summary>
    ///   Query value v to see if it is a matrix with one column, that is also a scalar vector
    ///   (it has no references to any other object within its structure.).
    /// </summary>
    /// <returns>
    ///   <c>true</c>, if v is a matrix object with 1 column and no references to other objects, 
    ///   <c>false</c> otherwise.
    /// </returns>
    /// <param name='v'>
    ///   The subject value to test.
    /// </param>
    [return:MarshalAs(UnmanagedType.U1)]
    public static bool is_svector( object v )
    {
      // Both conditions must hold; a one-column matrix with HasPtrs set fails.
      Mcd.MatVal m = v as Mcd.MatVal;
      return m != null && !m.HasPtrs && m.Cols == 1 ;
    }

    /// <summary>
    ///   Query value v to see if it is an all-real matrix with one column.
    /// </summary>
    /// <returns>
    ///   <c>true</c>, if v is an all-real matrix with 1 column, <c>false</c> otherwise.
    /// </returns>
    /// <param name='v'>
    ///   The subject value to test.
    /// </param>
    [return:MarshalAs(UnmanagedType.U1)]
    public static bool is_rvector( object v )
    {
      // HasPtrs is not tested here, unlike is_svector.
      Mcd.MatVal m = v as Mcd.MatVal;
      return m != null && m.IsRealMatrix && m.Cols == 1 ;
    }

    /// <summary>
    ///   Query value v to see if it is an all-scalar integer-valued vector.
    /// </summary>
    /// <returns>
    ///   <c>true</c>, if v is an integer-valued matrix with 1 column, <c>false</c> otherwise.
    /// </returns>
    /// <param name='v'>
    ///   The subject value to test.
    /// </param>
    [return:MarshalAs(UnmanagedType.U1)]
    public static bool is_ivector( object v )
    {
      // Goes through get_imatrix, so the vector must also be free of references and every element
      // whole with zero imaginary part: [1; 2.5] fails.
      Mcd.MatVal m = null;
      return Globals.get_imatrix( v, ref m ) && m.Cols == 1;
    }

    /// <summary>
    ///   Test a value to see that it is an all-scalar integer-valued vector, and if it is, it is passed to  the
    ///   delegate p.  The delegate  p returns true if the  vector is suitable, false otherwise.  If the
    ///   vector fails the test in any case, an exception with the specified message msg is thrown.
    /// </summary>
    /// <returns>
    ///   The matrix if and only if it is an integer-only vector and the delegate p returns true,
    ///   otherwise null if the value is not an integer-only vector, or p returns false.
    /// </returns>
    /// <param name='v'>
    ///   The subject value to test.
    /// </param>
    /// <param name='param'>The parameter number this function's caller is being called with.</param>
    /// <param name='msg'>
    ///   The message to indicate why the test fails, and is thrown as an exception if it 
    ///   fails the test by p or is not an all real integer-only vector.
    /// </param>
    /// <param name='p'>
    ///   Delegate to test.
    /// </param>
    public static Mcd.MatVal as_ivector( object v, uint param, string msg, predicate_ivector p )
    {
      // p runs only after both the integer test and the one-column test pass.
      Mcd.MatVal m = null;
      if ( Globals.get_imatrix( v, ref m ) && m.Cols == 1 && p( m ) ) { return m; }
      Mpl.Run.AppException.Raise( msg, param );
      return null;
    }

    /// <summary>
    ///   Test a value that the focal point function expects to be an all-scalar integer-valued vector, and
    ///   return it if it is an all-scalar integer-valued vector, otherwise throw an exception
    ///   with the message  msg.
    /// </summary>
    /// <returns>
    ///   The matrix found for the value; it is only a valid result if the value is an
    ///   integer-only vector.
    /// </returns>
    /// <param name='v'>
    ///   The subject value to test.
    /// </param>
    /// <param name='param'>The parameter number this function's caller is being called with.</param>
    /// <param name='msg'>
    ///   The message to indicate why the test fails, and is thrown as an exception if it 
    ///   fails the test.
    /// </param>
    public static Mcd.MatVal as_ivector( object v, uint param, string msg )
    {
      // m stays null when get_imatrix fails, but Raise throws before it would be returned.
      Mcd.MatVal m = null;
      if ( !Globals.get_imatrix( v, ref m ) || m.Cols != 1 ) { Mpl.Run.AppException.Raise( msg, param ); }
      return m;
    }
#endregion

#region  as_matrix, is_matrix (matrices)

    /// <summary>
    ///   Query value v to see if it is a matrix
    /// </summary>
    /// <returns>
    ///   <c>true</c>, if v is a matrix object <c>false</c> otherwise.
    /// </returns>
    /// <param name='v'>
    ///   The subject value to test.
    /// </param>
    [return:MarshalAs(UnmanagedType.U1)]
    public static bool is_matrix( object v )
    {
      // Every MatVal passes whatever its contents; null fails.
      return v as Mcd.MatVal != null ;
    }

    /// <summary>
    ///   Test a value to see that it is a matrix object, and if it is, it is passed to  the
    ///   delegate p.  The delegate  p returns true if the  matrix is suitable, false otherwise.  If the
    ///   matrix fails either test, an exception with the specified message msg is thrown.
    /// </summary>
    /// <returns>
    ///   The matrix if and only if it is a matrix and the delegate p returns true,
    ///   otherwise null if the value is not a matrix, or p returns false.
    /// </returns>
    /// <param name='v'>
    ///   The subject value to test.
    /// </param>
    /// <param name='param'>The parameter number this function's caller is being called with.</param>
    /// <param name='msg'>
    ///   The message to indicate why the test fails, and is thrown as an exception if it 
    ///   fails the test by p.
    /// </param>
    /// <param name='p'>
    ///   Delegate to test.
    /// </param>
    public static Mcd.MatVal as_matrix( object v, uint param, string msg, predicate_matrix p )
    {
      Mcd.MatVal m = v as Mcd.MatVal;
      if ( m != null && p( m )) { return m; }
      Mpl.Run.AppException.Raise( msg, param );
      return null;
    }

    /// <summary>
    ///   Test a value to see that it is a matrix object, and if it is, it is returned.  If
    ///   it is not a matrix, an exception with the specified message msg is thrown.
    /// </summary>
    /// <returns>
    ///   The matrix if and only if it is a matrix , otherwise null if the value is not a matrix.
    /// </returns>
    /// <param name='v'>
    ///   The subject value to test.
    /// </param>
    /// <param name='param'>The parameter number this function's caller is being called with.</param>
    /// <param name='msg'>
    ///   The message to indicate why the test fails, and is thrown as an exception if it 
    ///   fails the test.
    /// </param>
    public static Mcd.MatVal as_matrix( object v, uint param, string msg )
    {
      // The same object is returned, not a copy.
      Mcd.MatVal m = v as Mcd.MatVal;
      if ( m == null ) { Mpl.Run.AppException.Raise( msg, param ); }
      return m;
    }

    /// <summary>
    ///   Query value v to see if it is a matrix, that is also a scalar matrix
    ///   (it has no references to any other object within its structure.).
    /// </summary>
    /// <returns>
    ///   <c>true</c>, if v is a matrix object with no references to other objects, 
    ///   <c>false</c> otherwise.
    /// </returns>
    /// <param name='v'>
    ///   The subject value to test.
    /// </param>
    [return:MarshalAs(UnmanagedType.U1)]
    public static bool is_smatrix( object v )
    {
      // This is the test Call applies to matrix arguments, through as_smatrix.
      Mcd.MatVal m = v as Mcd.MatVal;
      return m != null && !m.HasPtrs ;
    }

    /// <summary>
    ///   Test a value to see that it is a matrix object with no references to other
    ///   objects within its structure and if it is, it is passed to  the
    ///   delegate p.  The delegate p returns true if the  matrix is suitable, false otherwise.  If the
    ///   matrix fails either test, an exception with the specified message msg is thrown.
    /// </summary>
    /// <returns>
    ///   The matrix if and only if it is a matrix and the delegate p returns true,
    ///   otherwise null if the value is not a matrix, or p returns false.
    /// </returns>
    /// <param name='v'>
    ///   The subject value to test.
    /// </param>
    /// <param name='param'>The parameter number this function's caller is being called with.</param>
    /// <param name='msg'>
    ///   The message to indicate why the test fails, and is thrown as an exception if it 
    ///   fails the test by p.
    /// </param>
    /// <param name='p'>
    ///   Delegate to test.
    /// </param>
    public static Mcd.MatVal as_smatrix( object v, uint param, string msg, predicate_smatrix p )
    {
      Mcd.MatVal m = v as Mcd.MatVal;
      if ( m != null && !m.HasPtrs && p( m ) )
      { return m; }
      Mpl.Run.AppException.Raise( msg, param );
      return null;
    }

    /// <summary>
    ///   Test a value to see that it is a matrix object with no references to other
    ///   objects within its structure, and if it is, it is returned. Otherwise  an exception with the specified
    ///   message msg is thrown.
    /// </summary>
    /// <returns>
    ///   The value as a matrix; it is only a valid result if it is a matrix without
    ///   references to other objects.
    /// </returns>
    /// <param name='v'>
    ///   The subject value to test.
    /// </param>
    /// <param name='param'>The parameter number this function's caller is being called with.</param>
    /// <param name='msg'>
    ///   The message to indicate why the test fails, and is thrown as an exception if it 
    ///   fails the test.
    /// </param>
    public static Mcd.MatVal as_smatrix( object v, uint param, string msg)
    {
      // Call relies on this before building C column tables from Real and Imag; a scalar such as 4
      // fails.
      Mcd.MatVal m = v as Mcd.MatVal;
      if ( m == null || m.HasPtrs ) { Mpl.Run.AppException.Raise( msg, param ); }
      return m;
    }

    /// <summary>
    ///   Query value v to see if it is an real-valued matrix (all real)
    /// </summary>
    /// <returns>
    ///   <c>true</c>, if v is an all-real matrix object <c>false</c> otherwise.
    /// </returns>
    /// <param name='v'>
    ///   The subject value to test.
    /// </param>
    [return:MarshalAs(UnmanagedType.U1)]
    public static bool is_rmatrix( object v )
    {
      // HasPtrs is not tested here, unlike is_smatrix.
      Mcd.MatVal m = v as Mcd.MatVal;
      return m != null && m.IsRealMatrix ;
    }

    /// <summary>
    ///   Test a value to see that it is an all real matrix, and if it is, it is passed to  the
    ///   delegate p.  The delegate  p returns true if the  matrix is suitable, false otherwise.  If the
    ///   matrix fails either test, an exception with the specified message msg is thrown.
    /// </summary>
    /// <returns>
    ///   The matrix if and only if it is an all-real matrix and the delegate p returns true,
    ///   otherwise null if the value is not an all real matrix, or p returns false.
    /// </returns>
    /// <param name='v'>
    ///   The subject value to test.
    /// </param>
    /// <param name='param'>The parameter number this function's caller is being called with.</param>
    /// <param name='msg'>
    ///   The message to indicate why the test fails, and is thrown as an exception if it 
    ///   fails the test by p.
    /// </param>
    /// <param name='p'>
    ///   Delegate to test.
    /// </param>
    public static Mcd.MatVal as_rmatrix( object v, uint param, string msg, predicate_rmatrix p )
    {
      Mcd.MatVal m = v as Mcd.MatVal;
      if ( m != null && m.IsRealMatrix && p( m ) ) { return m; }
      Mpl.Run.AppException.Raise( msg, param );
      return null;
    }

    /// <summary>
    ///   Test a value to see that it is an all real matrix, and if it is, it is returned.
    ///   Otherwise  an exception with the specified message msg is thrown.
    /// </summary>
    /// <returns>
    ///   The value as a matrix; it is only a valid result if it is an all real matrix.
    /// </returns>
    /// <param name='v'>
    ///   The subject value to test.
    /// </param>
    /// <param name='param'>The parameter number this function's caller is being called with.</param>
    /// <param name='msg'>
    ///   The message to indicate why the test fails, and is thrown as an exception if it 
    ///   fails the test.
    /// </param>
    public static Mcd.MatVal as_rmatrix( object v, uint param, string msg)
    {
      Mcd.MatVal m = v as Mcd.MatVal;
      if ( m == null || !m.IsRealMatrix ) { Mpl.Run.AppException.Raise( msg, param ); }
      return m;
    }

    /// <summary>
    ///   Query value v to see if it is an all-scalar integer-valued matrix.
    /// </summary>
    /// <returns>
    ///   <c>true</c>, if v is an all-scalar, integer-only matrix object <c>false</c> otherwise.
    /// </returns>
    /// <param name='v'>
    ///   The subject value to test.
    /// </param>
    [return:MarshalAs(UnmanagedType.U1)]
    public static bool is_imatrix( object v, predicate_imatrix p, ref Mcd.MatVal ret )
    {
      // get_imatrix sets ret only on success, so a failing value leaves ret as it was and p is not
      // called.
      return Globals.get_imatrix( v, ref ret ) && p( ret );
    }

    /// <summary>
    ///   Query value v to see if it is an all-scalar integer-valued matrix.
    /// </summary>
    /// <returns>
    ///   <c>true</c>, if v is an all-scalar, integer-only matrix object <c>false</c> otherwise.
    /// </returns>
    /// <param name='v'>
    ///   The subject value to test.
    /// </param>
    [return:MarshalAs(UnmanagedType.U1)]
    public static bool is_imatrix( object v, ref Mcd.MatVal ret )
    {
      return Globals.get_imatrix( v, ref ret );
    }

    /// <summary>
    ///   Test a value to see that it is an integer matrix, and if it is, it is passed to
    ///   the delegate p.  The delegate  p returns true if the  matrix is suitable, false otherwise.  If the
    ///   matrix fails either test, an exception with the specified message msg is thrown.
    /// </summary>
    /// <returns>
    ///   The matrix if and only if it is an integer-only matrix and the delegate p returns true,
    ///   otherwise null if the value is not an integer-only matrix, or p returns false.
    /// </returns>
    /// <param name='v'>
    ///   The subject value to test.
    /// </param>
    /// <param name='param'>The parameter number this function's caller is being called with.</param>
    /// <param name='msg'>
    ///   The message to indicate why the test fails, and is thrown as an exception if it 
    ///   fails the test by p.
    /// </param>
    /// <param name='p'>
    ///   Delegate to test.
    /// </param>
    public static Mcd.MatVal as_imatrix( object v, uint param, string msg, predicate_imatrix p )
    {
      // An element of 2.0 passes; 2.5 or 3+1i makes the whole matrix fail.
      Mcd.MatVal m = null;
      if ( Globals.get_imatrix( v, ref m ) && p( m )) { return m; }
      Mpl.Run.AppException.Raise( msg, param );
      return null;
    }

    /// <summary>
    ///   Test a value to see that it is an all-scalar integer-valued matrix , and if it is, it
    ///   is returned.  Otherwise  an exception with the specified
    ///   message msg is thrown.
    /// </summary>
    /// <returns>
    ///   The matrix found for the value; it is only a valid result if the value is an
    ///   all-scalar integer-only matrix.
    /// </returns>
    /// <param name='v'>
    ///   The subject value to test.
    /// </param>
    /// <param name='param'>The parameter number this function's caller is being called with.</param>
    /// <param name='msg'>
    ///   The message to indicate why the test fails, and is thrown as an exception if it 
    ///   fails the test.
    /// </param>
    public static Mcd.MatVal as_imatrix( object v, uint param, string msg )
    {
      Mcd.MatVal m = null;
      if ( !Globals.get_imatrix( v, ref m ) ) { Mpl.Run.AppException.Raise( msg, param ); }
      return m;
    }
#endregion
  }
}
