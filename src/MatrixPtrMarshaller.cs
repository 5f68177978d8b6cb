namespace Efi
{
  /// <summary>
  /// Holds a native matrix pointer together with its allocator.
  /// </summary>
  internal class MatrixPtrMarshaller
  {
  public unsafe aMatrix *m_mat;
  public unsafe ImcAllocator *m_allocator;
    /// <summary>
    /// Stores both pointers as given; neither is copied or freed here.
    /// </summary>
    public unsafe MatrixPtrMarshaller(aMatrix *m, ImcAllocator *a)
    {
      m_mat = m;
      m_allocator = a;
    }
  }
}
