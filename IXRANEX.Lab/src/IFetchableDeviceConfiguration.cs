/*
 * Describes a configuration that holds instrument web service settings and can be loaded from a
 * file.
 */
using IXRANEX.Services.Instrument;

namespace IXRANEX.Lab
{
    public interface IFetchableDeviceConfiguration
    {
        InstrumentWebServiceSettings InstrumentWebServiceSettings{get;set;}
        IFetchableDeviceConfiguration LoadFromFile(string filename);
    }
}
