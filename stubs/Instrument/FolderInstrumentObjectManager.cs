// Stand-in for the instrument web service: one instrument's store kept in a local folder.
// Files are kept as files/<name>/<revision>.dat beside files/<name>/history.xml, objects as
// objects/<id>.txt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Privovio.Common.Models;

namespace IXRANEX.Services.Instrument
{
    internal class FolderInstrumentObjectManager : IInstrumentObjectManager
    {
        private static readonly object storeLock = new object();
        private static readonly XmlSerializer historySerializer = new XmlSerializer(typeof(List<FileHistoryModel>));
        private readonly string filesFolder;
        private readonly string objectsFolder;

        public FolderInstrumentObjectManager(string instrumentFolder)
        {
            filesFolder = Path.Combine(instrumentFolder, "files");
            objectsFolder = Path.Combine(instrumentFolder, "objects");
        }

        public Task<InstrumentWebServiceResult> StoreFile(string filepath, DateTime? creationDateUTC)
        {
            if (!File.Exists(filepath))
                return Failed("File not found: " + filepath);
            return StoreFile(new MemoryStream(File.ReadAllBytes(filepath)), Path.GetFileName(filepath), creationDateUTC);
        }

        /// <summary>
        /// Stores the whole stream as a new revision of the file.
        /// </summary>
        public Task<InstrumentWebServiceResult> StoreFile(MemoryStream stream, string filename, DateTime? creationDateUTC)
        {
            lock (storeLock)
            {
                var history = ReadHistory(filename) ?? new List<FileHistoryModel>();
                var revision = new FileHistoryModel
                {
                    FileName = filename,
                    Revision = history.Count + 1,
                    Version = history.Count + 1,
                    CreationDateUTC = creationDateUTC ?? DateTime.UtcNow
                };
                Directory.CreateDirectory(FileFolder(filename));
                File.WriteAllBytes(RevisionPath(filename, revision.Revision), stream.ToArray());
                history.Add(revision);
                WriteHistory(filename, history);
                return Succeeded(new InstrumentWebServiceResult { Id = revision.Revision });
            }
        }

        public Task<InstrumentWebServiceResult> GetFile(string filename)
        {
            lock (storeLock)
            {
                var history = ReadHistory(filename);
                if (history == null || history.Count == 0)
                    return Failed("File not found: " + filename);
                return GetFile(filename, history.Last().Revision);
            }
        }

        public Task<InstrumentWebServiceResult> GetFile(string filename, int revision)
        {
            lock (storeLock)
            {
                var path = RevisionPath(filename, revision);
                if (!File.Exists(path))
                    return Failed(string.Format("Revision {0} of {1} not found", revision, filename));
                return Succeeded(new InstrumentWebServiceResult { Id = revision, Stream = new MemoryStream(File.ReadAllBytes(path)) });
            }
        }

        public Task<InstrumentWebServiceResult> GetFileLastRevisionDateTime(string filename)
        {
            return GetFileHistory(filename);
        }

        public Task<InstrumentWebServiceResult> GetFileHistory(string filename)
        {
            lock (storeLock)
            {
                var history = ReadHistory(filename);
                if (history == null)
                    return Failed("File not found: " + filename);
                return Succeeded(new InstrumentWebServiceResult { FileHistoryModel = history });
            }
        }

        public Task<InstrumentWebServiceResult> GetFileList()
        {
            lock (storeLock)
            {
                var names = Directory.Exists(filesFolder)
                    ? Directory.GetDirectories(filesFolder).Select(Path.GetFileName).OrderBy(n => n).ToList()
                    : new List<string>();
                return Succeeded(new InstrumentWebServiceResult { FileList = names });
            }
        }

        /// <summary>
        /// Deletes every revision of the file.
        /// </summary>
        public Task<InstrumentWebServiceResult> DeleteFile(string filename)
        {
            lock (storeLock)
            {
                if (!Directory.Exists(FileFolder(filename)))
                    return Failed("File not found: " + filename);
                Directory.Delete(FileFolder(filename), true);
                return Succeeded(new InstrumentWebServiceResult());
            }
        }

        /// <summary>
        /// Sets the version and comment of the newest revision.
        /// </summary>
        public Task<InstrumentWebServiceResult> UpdateFileVersion(string filename, int version, string comment)
        {
            lock (storeLock)
            {
                var history = ReadHistory(filename);
                if (history == null || history.Count == 0)
                    return Failed("File not found: " + filename);
                history.Last().Version = version;
                history.Last().Comment = comment;
                WriteHistory(filename, history);
                return Succeeded(new InstrumentWebServiceResult { FileHistoryModel = history });
            }
        }

        public Task<InstrumentWebServiceResult> StoreObject(string contents)
        {
            lock (storeLock)
            {
                Directory.CreateDirectory(objectsFolder);
                int id = ReadObjects().Keys.DefaultIfEmpty(0).Max() + 1;
                File.WriteAllText(ObjectPath(id), contents);
                return Succeeded(new InstrumentWebServiceResult { Id = id });
            }
        }

        public Task<InstrumentWebServiceResult> DeleteObject(int id)
        {
            lock (storeLock)
            {
                if (!File.Exists(ObjectPath(id)))
                    return Failed("Object not found: " + id);
                File.Delete(ObjectPath(id));
                return Succeeded(new InstrumentWebServiceResult { Id = id });
            }
        }

        public Task<InstrumentWebServiceResult> GetObjectList()
        {
            lock (storeLock)
            {
                return Succeeded(new InstrumentWebServiceResult { ObjectList = ReadObjects() });
            }
        }

        private Dictionary<int, string> ReadObjects()
        {
            var objects = new Dictionary<int, string>();
            if (Directory.Exists(objectsFolder))
            {
                foreach (var path in Directory.GetFiles(objectsFolder, "*.txt"))
                {
                    int id;
                    if (int.TryParse(Path.GetFileNameWithoutExtension(path), out id))
                        objects[id] = File.ReadAllText(path);
                }
            }
            return objects;
        }

        private string FileFolder(string filename)
        {
            return Path.Combine(filesFolder, filename);
        }

        private string RevisionPath(string filename, int revision)
        {
            return Path.Combine(FileFolder(filename), revision + ".dat");
        }

        private string ObjectPath(int id)
        {
            return Path.Combine(objectsFolder, id + ".txt");
        }

        private List<FileHistoryModel> ReadHistory(string filename)
        {
            var path = Path.Combine(FileFolder(filename), "history.xml");
            if (!File.Exists(path))
                return null;
            using (var stream = File.OpenRead(path))
                return (List<FileHistoryModel>)historySerializer.Deserialize(stream);
        }

        private void WriteHistory(string filename, List<FileHistoryModel> history)
        {
            using (var stream = File.Create(Path.Combine(FileFolder(filename), "history.xml")))
                historySerializer.Serialize(stream, history);
        }

        private static Task<InstrumentWebServiceResult> Succeeded(InstrumentWebServiceResult result)
        {
            result.Success = true;
            return Task.FromResult(result);
        }

        private static Task<InstrumentWebServiceResult> Failed(string message)
        {
            return Task.FromResult(new InstrumentWebServiceResult { Success = false, ErrorMessage = message });
        }
    }
}
