// Stand-in for the instrument web service client: the answer to a call.
using System.Collections.Generic;
using System.IO;
using Privovio.Common.Models;

namespace IXRANEX.Services.Instrument
{
    public class InstrumentWebServiceResult
    {
        public bool Success { get; set; }

        public string ErrorMessage { get; set; }

        /// <summary>
        /// The content of a file that was asked for.
        /// </summary>
        public MemoryStream Stream { get; set; }

        /// <summary>
        /// The revisions of a file, oldest first.
        /// </summary>
        public List<FileHistoryModel> FileHistoryModel { get; set; }

        /// <summary>
        /// The id of a stored object, or the revision of a stored file.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// The names of the stored files.
        /// </summary>
        public List<string> FileList { get; set; }

        /// <summary>
        /// The stored objects by id.
        /// </summary>
        public Dictionary<int, string> ObjectList { get; set; }
    }
}
