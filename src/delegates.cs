/*
 * Declares delegate signatures for callbacks over doubles and complex values; several are unsafe
 * because they take or return raw pointers.
 */
namespace Efi
{
  public delegate double delegate_dbl_to_dbl( double x );

  public unsafe delegate sbyte * genfit_delegate( double x, double * a, double * y, double * dyda );

  public delegate object delegate_dbl_to_obj( double x );

  public unsafe delegate void delegate_dbl_to_cplx( Efi.Managed.mcComplex* result, double arg );

  public unsafe delegate void delegate_cplx_to_cplx( Efi.Managed.mcComplex* result, Efi.Managed.mcComplex* arg );
}
