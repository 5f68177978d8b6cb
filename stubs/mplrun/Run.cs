// Stand-in for Mathcad Prime's runtime (mplrun): the Mpl.Run types that the bridge uses, called members only.
using System;
using System.Reflection;

namespace Mpl.Run
{
  /// <summary>
  /// An error raised to the worksheet: a message and the number of the parameter at fault (0 for the function).
  /// </summary>
  public class AppException : Exception
  {
    public readonly uint Param;

    public AppException( string msg, uint param ) : base( msg )
    {
      Param = param;
    }

    public static void Raise( string msg, uint param )
    {
      throw new AppException( msg, param );
    }
  }

  public delegate R F<A1, R>( A1 a1 );
  public delegate R F<A1, A2, R>( A1 a1, A2 a2 );
  public delegate R F<A1, A2, A3, R>( A1 a1, A2 a2, A3 a3 );
  public delegate R F<A1, A2, A3, A4, R>( A1 a1, A2 a2, A3 a3, A4 a4 );
  public delegate R F<A1, A2, A3, A4, A5, R>( A1 a1, A2 a2, A3 a3, A4 a4, A5 a5 );
  public delegate R F<A1, A2, A3, A4, A5, A6, R>( A1 a1, A2 a2, A3 a3, A4 a4, A5 a5, A6 a6 );
  public delegate R F<A1, A2, A3, A4, A5, A6, A7, R>( A1 a1, A2 a2, A3 a3, A4 a4, A5 a5, A6 a6, A7 a7 );
  public delegate R F<A1, A2, A3, A4, A5, A6, A7, A8, R>( A1 a1, A2 a2, A3 a3, A4 a4, A5 a5, A6 a6, A7 a7, A8 a8 );
  public delegate R F<A1, A2, A3, A4, A5, A6, A7, A8, A9, R>( A1 a1, A2 a2, A3 a3, A4 a4, A5 a5, A6 a6, A7 a7, A8 a8, A9 a9 );
  public delegate R F<A1, A2, A3, A4, A5, A6, A7, A8, A9, A10, R>( A1 a1, A2 a2, A3 a3, A4 a4, A5 a5, A6 a6, A7 a7, A8 a8, A9 a9, A10 a10 );
  public delegate R F<A1, A2, A3, A4, A5, A6, A7, A8, A9, A10, A11, R>( A1 a1, A2 a2, A3 a3, A4 a4, A5 a5, A6 a6, A7 a7, A8 a8, A9 a9, A10 a10, A11 a11 );

  /// <summary>
  /// A function value of the worksheet, over a delegate taking arity arguments.
  /// </summary>
  public class StaticFunction
  {
    private readonly Delegate f;
    public readonly int Arity;

    public StaticFunction( Delegate f, int arity )
    {
      this.f = f;
      Arity = arity;
    }

    /// <summary>
    /// Calls the function as the host does; an exception it raises reaches the caller as itself.
    /// </summary>
    public object Call( params object[] args )
    {
      return f.Method.Invoke( f.Target, BindingFlags.DoNotWrapExceptions, null, args, null );
    }
  }
}
