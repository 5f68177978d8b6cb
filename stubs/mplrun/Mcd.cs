// Stand-in for Mathcad Prime's runtime (mplrun): the Mcd values that the bridge reads, called members only.
namespace Mcd
{
  /// <summary>
  /// A complex scalar.
  /// </summary>
  public class NumVal
  {
    public struct Parts
    {
      public double rp;
      public double ip;
    }

    public Parts Data;

    public NumVal( double real, double imag )
    {
      Data.rp = real;
      Data.ip = imag;
    }

    /// <summary>
    /// 1 when the imaginary part is 0, else 0.
    /// </summary>
    public int IsReal
    {
      get { return Data.ip == 0d ? 1 : 0; }
    }
  }

  /// <summary>
  /// A matrix, its data column-major; Imag is null when it has no imaginary part.
  /// </summary>
  public class MatVal
  {
    public readonly double[] Real;
    public readonly double[] Imag;
    private readonly int kind;
    public readonly int Cols;
    public readonly int Rows;

    public MatVal( double[] rdata, double[] idata, int kind, int cols, int rows )
    {
      Real = rdata;
      Imag = idata;
      this.kind = kind;
      Cols = cols;
      Rows = rows;
    }

    /// <summary>
    /// True when the elements are references to other objects (any kind but 0).
    /// </summary>
    public bool HasPtrs
    {
      get { return kind != 0; }
    }

    public bool IsRealMatrix
    {
      get { return Imag == null; }
    }
  }
}
