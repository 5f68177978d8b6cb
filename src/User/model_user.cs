/*
 * Wraps a native function pointer as a callable runtime function whose arity matches its argument
 * type list. Thunk uses the length of the argument type array to pick one of ten fixed-arity
 * adapters. InOrOutArgs decides whether that adapter takes an extra leading parameter. When it
 * does, the Hidden variant stores that leading value in m_cwd and then forwards the remaining
 * arguments to the Invoke variant of the same count. Each Thunk call builds its own Function, so
 * m_cwd belongs to one wrapped function and keeps the last stored value.
 */
using System;
using System.Runtime.InteropServices;

namespace Efi.User
{
/// <summary>
/// Function.
/// </summary>
public partial class Function
{
  /// <summary>
  /// The m_fname.
  /// </summary>
  public String m_fname;
  /// <summary>
  /// The m_fptr.
  /// </summary>
  public IntPtr m_fptr;
  /// <summary>
  /// The m_ret.
  /// </summary>
  public int   m_ret;
  /// <summary>
  /// The m_args.
  /// </summary>
  public int[]   m_args;
  /// <summary>
  /// The m_errmsg.
  /// </summary>
  public string[] m_errmsg;
  /// <summary>
  /// The m_cwd.
  /// </summary>
  public object m_cwd; // Hold the argument, set by Hiddenx().

  /// <summary>
  /// Checks whether any argument type is an in or out argument.
  /// </summary>
  /// <returns><c>true</c>, if any argument is an in or out argument, <c>false</c> otherwise.</returns>
  /// <param name="argType">Argument type.</param>
  [return:MarshalAs(UnmanagedType.U1)]
  private static bool InOrOutArgs( int[] argType )
  {
    // Scans the entries in order; an empty array skips the loop and yields false, and a null array
    // throws at Length.
    int i, argCount = argType.Length;
    for ( i = 0; i < argCount; ++i )
    {
      // Only the two codes matched below count, and the first match returns at once without
      // looking at later entries.
      switch( argType[i] )
      {
        case 13:
        case 14: return true;
      }
    }
    return false;
  }

  /// <summary>
  /// Thunk the specified fname, fptr, retType, argType and errTbl.
  /// </summary>
  /// <param name="fname">F name.</param>
  /// <param name="fptr">F ptr.</param>
  /// <param name="retType">Ret type.</param>
  /// <param name="argType">Arg type.</param>
  /// <param name="errTbl">Err tbl.</param>
  public static Object Thunk(String fname, long fptr, int retType, int[] argType, string[] errTbl )
  {
    // One entry per argument, so the array length is the callable's arity; a null array throws
    // here before anything is built.
    int argCount = argType.Length;
    // Decided once for the whole list, so a single matching code anywhere selects the Hidden
    // adapter.
    bool IsInOrOut = InOrOutArgs( argType );
    // Cases are zero-based, so case k binds the adapter for k+1 arguments; for example a
    // three-entry array reaches case 2 and wraps Invoke3, or Hidden3 when IsInOrOut is set.
    switch( argCount - 1 )
    {
      case 0:
        Function f1 = new Function(fname, new IntPtr(fptr), retType, argType, errTbl);
        if ( IsInOrOut )
        {
          // The Hidden adapter has one more parameter than the argument list, the leading cwd
          // value, so the count passed alongside is the argument count plus one, here 2.
          return new Mpl.Run.StaticFunction( new Mpl.Run.F<object, object, object>( f1.Hidden1 ), 2 );
        }
        else
        {
          // The count passed with each delegate equals its number of parameters, here 1 for the
          // single argument.
          return new Mpl.Run.StaticFunction( new Mpl.Run.F<object, object>( f1.Invoke1 ), 1 );
        }
      case 1:
        Function f2 = new Function(fname, new IntPtr(fptr), retType, argType, errTbl);
        if ( IsInOrOut )
        {
          return new Mpl.Run.StaticFunction( new Mpl.Run.F<object, object, object, object>( f2.Hidden2 ), 3 );
        }
        else
        {
          return new Mpl.Run.StaticFunction( new Mpl.Run.F<object, object, object>( f2.Invoke2 ), 2 );
        }
      case 2:
        Function f3 = new Function(fname, new IntPtr(fptr), retType, argType, errTbl);
        if ( IsInOrOut )
        {
          // With three arguments, Hidden3 has four parameters, so the declared count is 4.
          return new Mpl.Run.StaticFunction( new Mpl.Run.F<object, object, object, object, object>( f3.Hidden3 ), 4 );
        }
        else
        {
          return new Mpl.Run.StaticFunction( new Mpl.Run.F<object, object, object, object>( f3.Invoke3 ), 3 );
        }
      case 3:
        Function f4 = new Function(fname, new IntPtr(fptr), retType, argType, errTbl);
        if ( IsInOrOut )
        {
          return new Mpl.Run.StaticFunction( new Mpl.Run.F<object, object, object, object, object, object>( f4.Hidden4 ), 5 );
        }
        else
        {
          return new Mpl.Run.StaticFunction( new Mpl.Run.F<object, object, object, object, object>( f4.Invoke4 ), 4 );
        }
      case 4:
        Function f5 = new Function(fname, new IntPtr(fptr), retType, argType, errTbl);
        if ( IsInOrOut )
        {
          return new Mpl.Run.StaticFunction( new Mpl.Run.F<object, object, object, object, object, object, object>( f5.Hidden5 ), 6 );
        }
        else
        {
          return new Mpl.Run.StaticFunction( new Mpl.Run.F<object, object, object, object, object, object>( f5.Invoke5 ), 5 );
        }
      case 5:
        Function f6 = new Function(fname, new IntPtr(fptr), retType, argType, errTbl);
        if ( IsInOrOut )
        {
          return new Mpl.Run.StaticFunction( new Mpl.Run.F<object, object, object, object, object, object, object, object>( f6.Hidden6 ), 7 );
        }
        else
        {
          return new Mpl.Run.StaticFunction( new Mpl.Run.F<object, object, object, object, object, object, object>( f6.Invoke6 ), 6 );
        }
      case 6:
        Function f7 = new Function(fname, new IntPtr(fptr), retType, argType, errTbl);
        if ( IsInOrOut )
        {
          return new Mpl.Run.StaticFunction( new Mpl.Run.F<object, object, object, object, object, object, object, object, object>( f7.Hidden7 ), 8 );
        }
        else
        {
          return new Mpl.Run.StaticFunction( new Mpl.Run.F<object, object, object, object, object, object, object, object>( f7.Invoke7 ), 7 );
        }
      case 7:
        Function f8 = new Function(fname, new IntPtr(fptr), retType, argType, errTbl);
        if ( IsInOrOut )
        {
          return new Mpl.Run.StaticFunction( new Mpl.Run.F<object, object, object, object, object, object, object, object, object, object>( f8.Hidden8 ), 9 );
        }
        else
        {
          return new Mpl.Run.StaticFunction( new Mpl.Run.F<object, object, object, object, object, object, object, object, object>( f8.Invoke8 ), 8 );
        }
      case 8:
        Function f9 = new Function(fname, new IntPtr(fptr), retType, argType, errTbl);
        if ( IsInOrOut )
        {
          return new Mpl.Run.StaticFunction( new Mpl.Run.F<object, object, object, object, object, object, object, object, object, object, object>( f9.Hidden9 ), 10 );
        }
        else
        {
          return new Mpl.Run.StaticFunction( new Mpl.Run.F<object, object, object, object, object, object, object, object, object, object>( f9.Invoke9 ), 9 );
        }
      case 9:
        Function f10 = new Function(fname, new IntPtr(fptr), retType, argType, errTbl);
        if ( IsInOrOut )
        {
          return new Mpl.Run.StaticFunction( new Mpl.Run.F<object, object, object, object, object, object, object, object, object, object, object, object>( f10.Hidden10 ), 11 );
        }
        else
        {
          return new Mpl.Run.StaticFunction( new Mpl.Run.F<object, object, object, object, object, object, object, object, object, object, object>( f10.Invoke10 ), 10 );
        }
      // Reached for an empty array, where argCount - 1 is -1, and for more than ten arguments.
      default:
        break;
    }
    // The fallback still stores the name, pointer, types and error table on a new instance, and
    // exposes TooManyArgs as a one-parameter function whatever the real argument count.
    Function unsupported = new Function(fname, new IntPtr(fptr), retType, argType, errTbl);
    return new Mpl.Run.StaticFunction( new Mpl.Run.F<object, object>( unsupported.TooManyArgs ), 1 );
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="Efi.User.Function"/> class.
  /// </summary>
  /// <param name="fname">Fname.</param>
  /// <param name="f">F.</param>
  /// <param name="retType">Ret type.</param>
  /// <param name="argType">Arg type.</param>
  /// <param name="errTbl">Err tbl.</param>
  public Function(String fname, IntPtr f, int retType, int[] argType, String[] errTbl)
  {
    // Array references are stored as given, so later changes the caller makes to argType or errTbl
    // are visible through m_args and m_errmsg.
    m_fname = fname;
    m_fptr = f;
    m_ret = retType;
    m_args = argType;
    m_errmsg = errTbl;
    // m_cwd stays null until a Hidden adapter runs, and callables built on the plain Invoke path
    // never set it.
    m_cwd = null;
  }
  /// <summary>
  /// Used only when the argument types include one of the in/out codes; the first parameter is kept
  /// on the instance rather than forwarded.
  /// </summary>
  public object Hidden1(object cwd, object arg1)
  {
    // Stored before the call so it is in place for the whole Invoke1 call; it is not cleared
    // afterward, so it remains until the next Hidden call replaces it.
    m_cwd = cwd; return Invoke1(arg1);
  }
  public object Hidden2(object cwd, object arg1, object arg2)
  {
    m_cwd = cwd; return Invoke2(arg1, arg2);
  }
  public object Hidden3(object cwd, object arg1, object arg2, object arg3)
  {
    m_cwd = cwd; return Invoke3(arg1, arg2, arg3);
  }
  public object Hidden4(object cwd, object arg1, object arg2, object arg3, object arg4)
  {
    m_cwd = cwd; return Invoke4(arg1, arg2, arg3, arg4);
  }
  public object Hidden5(object cwd, object arg1, object arg2, object arg3, object arg4, object arg5)
  {
    m_cwd = cwd; return Invoke5(arg1, arg2, arg3, arg4, arg5);
  }
  public object Hidden6(object cwd, object arg1, object arg2, object arg3, object arg4, object arg5, object arg6)
  {
    m_cwd = cwd; return Invoke6(arg1, arg2, arg3, arg4, arg5, arg6);
  }
  public object Hidden7(object cwd, object arg1, object arg2, object arg3, object arg4, object arg5, object arg6, object arg7)
  {
    m_cwd = cwd; return Invoke7(arg1, arg2, arg3, arg4, arg5, arg6, arg7);
  }
  public object Hidden8(object cwd, object arg1, object arg2, object arg3, object arg4, object arg5, object arg6, object arg7, object arg8)
  {
    m_cwd = cwd; return Invoke8(arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8);
  }
  public object Hidden9(object cwd, object arg1, object arg2, object arg3, object arg4, object arg5, object arg6, object arg7, object arg8, object arg9)
  {
    m_cwd = cwd; return Invoke9(arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);
  }
  public object Hidden10(object cwd, object arg1, object arg2, object arg3, object arg4, object arg5, object arg6, object arg7, object arg8, object arg9, object arg10)
  {
    // Every Hidden adapter follows this order: store cwd first, then pass the arguments unchanged
    // and in order to the Invoke of the same count.
    m_cwd = cwd; return Invoke10(arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10);
  }

}
}
