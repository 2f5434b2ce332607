// Part of the stand-in for the instrument web service: the model of one file revision.
using System;

namespace Privovio.Common.Models
{
    /// <summary>
    /// One revision of a stored file.
    /// </summary>
    public class FileHistoryModel
    {
        public string FileName { get; set; }

        public int Revision { get; set; }

        public DateTime CreationDateUTC { get; set; }

        public int Version { get; set; }

        public string Comment { get; set; }
    }
}
