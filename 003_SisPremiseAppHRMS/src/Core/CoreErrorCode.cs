/*
 * Negative error codes for failing to create or use a COM object.
 */
namespace SisPremiseAppHRMS.Core
{
    public enum CoreErrorCode
    {
        FailedCreateCOM = -1000,
        UninitializedCOM = -1001,
    }
}
