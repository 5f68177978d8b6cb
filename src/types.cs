namespace Efi.Managed
{
  /// <summary>
  /// The complex scalar exchanged with C.
  /// </summary>
  public struct mcComplex
  {
    /// <summary>
    /// real then imag, 16 bytes, the layout UnMarshal reads as a scalar.
    /// </summary>
    public double real;
    public double imag;
  }
}
namespace Efi
{
  /// <summary>
  /// The native complex array, indexed hReal[col][row]; a table is null when that part is all zero.
  /// </summary>
  public unsafe struct aMatrix
  {
    public uint rows;
    public uint cols;
    public double** hReal;
    public double** hImag;
  }

  /// <summary>
  /// The host's native allocator, used only through a pointer.
  /// </summary>
  public struct ImcAllocator
  {
  }
}
