// STAND-IN for the payroll's FoxPro automation server (ProgID PaySageConnect.sagepay), which
// can't be had; under Mono the plug-in creates this managed class in its place.
namespace PaySageConnect
{
    public class sagepay
    {
    }
}
