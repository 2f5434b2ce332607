/*
 * Filter kinds; OpticalFilter.IsNoFilterType counts both None and NoFilter as no filter.
 */
namespace IXRANEX.Illumination
{
    public enum OpticalFilterType
    {
        None,
        NoFilter,
        BandPass,
        LowPass,
        HighPass
    }
}
