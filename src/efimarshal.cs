namespace Efi
{
public struct EfiMarshal
{
  public unsafe static object UnMarshal( void* value )
  {
    // A value whose high word falls in the tagged NaN range describes a matrix;
    // anything else is a scalar given as a real and an imaginary double.
    byte* data = (byte*) value;
    // The mask ignores the two lowest tag bits and the sign bit, so high words from 0x7FF40000 to
    // 0x7FF7FFFF all mean a matrix.
    if ( ( *(int*)(data + 4) & 0x7FFC0000 ) != 0x7FF40000 )
    {
      return new Mcd.NumVal( *(double*) data, *(double*)(data + 8) );
    }
    else
    {
      int kind = *(int*)(data + 8);
      int cols = *(int*)(data + 12);
      int rows = *(int*) data;
      int count = rows * cols;
      double[] rdata = Globals.get_pinned( *(uint*)(data + 16), (uint) count );
      uint iaddr = *(uint*)(data + 20);
      double[] idata = iaddr != 0 ? Globals.get_pinned( iaddr, (uint) count ) : null;
      return new Mcd.MatVal( rdata, idata, kind, cols, rows );
    }
  }
}
}
