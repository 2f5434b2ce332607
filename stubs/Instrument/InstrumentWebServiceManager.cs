// Stand-in for the instrument web service client: hands out managers over a local folder.
using System.IO;
using System.Threading.Tasks;

namespace IXRANEX.Services.Instrument
{
    public static class InstrumentWebServiceManager
    {
        /// <summary>
        /// The manager of one instrument's store; null where the settings name no existing
        /// folder. The token is not checked: there is no sign-in here.
        /// </summary>
        public static Task<IInstrumentObjectManager> GetInstrumentObjectManager(InstrumentWebServiceSettings settings, string serialNumber, string token)
        {
            IInstrumentObjectManager manager = null;
            if (settings != null && !string.IsNullOrEmpty(settings.StoreFolder) && Directory.Exists(settings.StoreFolder))
            {
                manager = new FolderInstrumentObjectManager(Path.Combine(settings.StoreFolder, serialNumber));
            }
            return Task.FromResult(manager);
        }
    }
}
