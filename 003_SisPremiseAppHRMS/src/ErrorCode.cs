/*
 * Application-level error code reported when no license is found.
 */
namespace SisPremiseAppHRMS
{
    public enum ErrorCode
    {
        NoLicenseFound = -1,
    }
}
