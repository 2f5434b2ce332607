// Stand-in for the instrument web service client: the calls on one instrument's store.
using System;
using System.IO;
using System.Threading.Tasks;

namespace IXRANEX.Services.Instrument
{
    public interface IInstrumentObjectManager
    {
        Task<InstrumentWebServiceResult> StoreFile(string filepath, DateTime? creationDateUTC);

        Task<InstrumentWebServiceResult> StoreFile(MemoryStream stream, string filename, DateTime? creationDateUTC);

        Task<InstrumentWebServiceResult> GetFile(string filename);

        Task<InstrumentWebServiceResult> GetFile(string filename, int revision);

        Task<InstrumentWebServiceResult> GetFileLastRevisionDateTime(string filename);

        Task<InstrumentWebServiceResult> GetFileHistory(string filename);

        Task<InstrumentWebServiceResult> GetFileList();

        Task<InstrumentWebServiceResult> DeleteFile(string filename);

        Task<InstrumentWebServiceResult> UpdateFileVersion(string filename, int version, string comment);

        Task<InstrumentWebServiceResult> StoreObject(string contents);

        Task<InstrumentWebServiceResult> DeleteObject(int id);

        Task<InstrumentWebServiceResult> GetObjectList();
    }
}
