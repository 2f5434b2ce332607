/*
 * Supplies the license user's name as a string.
 */
namespace IXRANEX.Lab
{
    public interface ILicenseInfoProvider
    {
        string GetLicenseUser();
    }
}
