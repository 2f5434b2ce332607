// Stand-in for the instrument web service client: the settings name a folder on this machine
// that holds the store, in place of the service's address.
namespace IXRANEX.Services.Instrument
{
    /// <summary>
    /// Where the instrument web service is, as a device configuration file holds it.
    /// </summary>
    public class InstrumentWebServiceSettings
    {
        /// <summary>
        /// The folder that holds the store.
        /// </summary>
        public string StoreFolder { get; set; }
    }
}
