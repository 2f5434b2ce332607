using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Privovio.Common;
using Privovio.Common.Models;
using IXRANEX.Diagnostics;
using IXRANEX.Serialization;
using IXRANEX.Services.Instrument;

namespace IXRANEX.Lab
{
    /// <summary>
    /// Delegates read/write operations to the <see cref="InstrumentObjectManager"/> held under a synchronised scope.
    /// </summary>
    public static class VMLabObjectStorage
    {
        /// <summary>
        /// The lock serialises only the three setters and the manager rebuild they trigger. Reads
        /// and the storage calls below are not locked.
        /// </summary>
        private static object _lock = new object();
        private static IInstrumentObjectManager _cloudObjectManager = null;
        private static InstrumentWebServiceSettings _settings = new InstrumentWebServiceSettings();
        private static string _sn = null;
        private static string _token = null;
        private static bool _connected = false;
        /// <summary>
        /// This is created once, when the class is first used. GetResource does not depend on the
        /// connection state.
        /// </summary>
        private static TextResourceService _textResourceService = TextResourceProvider.Get();

        /// <summary>
        /// Setting of the Instrument Web Service connection
        /// </summary>
        /// <returns><see cref="InstrumentWebServiceSettings"/> to be used</returns>
        public static InstrumentWebServiceSettings Settings
        {
            get { return _settings; }
            set
            {
                lock (_lock)
                {
                    _settings = value;
                    // Every setter re-evaluates the connection, so the three values can be set in
                    // any order. A manager is obtained only once all three are present.
                    UpdateCloudObjectManager();
                }
            }
        }

        /// <summary>
        /// Set the serial number that is used for the objectStorage service.
        /// </summary>
        /// <returns>Serial number of the connected instrument.</returns>
        public static string SerialNumber
        {
            get { return _sn; }
            set
            {
                lock (_lock)
                {
                    _sn = value;
                    UpdateCloudObjectManager();
                }
            }
        }

        /// <summary>
        /// Set the token for Instrument web service authentication.
        /// </summary>
        /// <returns>Authentication token for the Instrument Web Service.</returns>
        public static string Token
        {
            get { return _token; }
            set
            {
                lock (_lock)
                {
                    _token = value;
                    UpdateCloudObjectManager();
                }
            }
        }

        /// <summary>
        /// True if the connection parameters for the webservice are set and we've recieved an instance of one of the service implementations
        /// </summary>
        public static bool Connected
        {
            get
            {
                return _connected;
            }
        }

        /// <summary>
        /// Anytime any of the parametres for the service is set, update the service to use the new settings.
        /// </summary>
        private static void UpdateCloudObjectManager()
        {
            // All three values are required. If any is missing, the current manager and the
            // Connected flag are left as they are.
            if (!(string.IsNullOrEmpty(_token) || string.IsNullOrEmpty(_sn) || _settings == null))
            {
                // .Result blocks the calling thread, and it does so while the setter holds the
                // lock, until the service answers.
                var cloudObjectManager = InstrumentWebServiceManager.GetInstrumentObjectManager(_settings, _sn, _token).Result;

                // A null manager means the service gave no implementation for these settings, so
                // every later call reports NotConnected. The field keeps the last manager, so a
                // call that saw Connected before this never finds it null.
                if (cloudObjectManager != null)
                {
                    _cloudObjectManager = cloudObjectManager;
                    _connected = true;
                    return;
                }
                _connected = false;
            }
        }

        /// <summary>
        /// Return a standard <see cref="InstrumentWebServiceResult"/> with <c>Success = false</c> and error message text indicating we are not connected.
        /// </summary>
        /// <returns>Standard <see cref="InstrumentWebServiceResult"/> with <c>Success = false</c> and error message text indicating we are not connected.</returns>
        private static InstrumentWebServiceResult NotConnected() => new InstrumentWebServiceResult { Success = false, ErrorMessage = "VMLabObjectStorage is not correctly instantiated yet." };

        /// <summary>
        /// Store any data the webservice will take.
        /// </summary>
        /// <param name="contents">Data to store in objectStorage</param>
        /// <returns><see cref="InstrumentWebServiceResult"/> with result of the operation.</returns>
        public static InstrumentWebServiceResult StoreObject(string contents)
        {
            // All the wrappers follow the same pattern: check Connected, then block on the task's
            // Result.
            if (!Connected) return NotConnected();
            return _cloudObjectManager.StoreObject(contents).Result;
        }

        /// <summary>
        /// Deletes a file in objectStorage
        /// </summary>
        /// <param name="objId">The identifier of the object to delete.</param>
        /// <returns><see cref="InstrumentWebServiceResult"/> with result of the operation.</returns>
        public static InstrumentWebServiceResult DeleteObject(int objId)
        {
            if (!Connected) return NotConnected();
            return _cloudObjectManager.DeleteObject(objId).Result;
        }

        /// <summary>
        /// Get a file from storage and return as a MemoryStream ready to be read with a BinaryReader.
        /// </summary>
        /// <returns><see cref="MemoryStream"/> with file ready to be read with a binary reader.</returns>
        public static MemoryStream GetFileAsMemoryStream(string filename)
        {
            // When not connected, this returns null rather than a NotConnected result. Callers
            // must check for null.
            if (!Connected) return null;
            return _cloudObjectManager.GetFile(filename).Result.Stream;
        }

        /// <summary>
        /// Get a file revision from storage.
        /// </summary>
        /// <returns><see cref="InstrumentWebServiceResult"/></returns>
        public static InstrumentWebServiceResult GetFileResult(string _fileName, int revNumber)
        {
            // This also returns null when not connected, not a NotConnected result.
            if (!Connected) return null;
            return _cloudObjectManager.GetFile(_fileName, revNumber).Result;
        }

        /// <summary>
        /// Get a file from storage and return as a MemoryStream ready to be read with a BinaryReader.
        /// </summary>
        /// <returns><see cref="MemoryStream"/> with file ready to be read with a binary reader.</returns>
        public static MemoryStream GetFileAsMemoryStream(string filename, int revNumber)
        {
            if (!Connected) return null;
            return _cloudObjectManager.GetFile(filename, revNumber).Result.Stream;
        }

        /// <summary>
        /// Get a file in objectStorage as a string.
        /// </summary>
        /// <returns>String with file contents.</returns>
        public static string GetFileAsString(string SavedFileName)
        {
            var SavedStream = GetFileAsMemoryStream(SavedFileName);
            if (SavedStream != null)
            {
                // The whole stream is read from position 0, whatever position it was left at, and
                // decoded as UTF-8.
                var bytes = new byte[SavedStream.Length];
                SavedStream.Seek(0, SeekOrigin.Begin);
                SavedStream.Read(bytes, 0, bytes.Length);
                return Encoding.UTF8.GetString(bytes);
            }
            //File did not exist.
            return null;
        }

        /// <summary>
        /// Put a file in objectStorage.
        /// </summary>
        /// <param name="memoryStream">The memory stream</param>
        /// <param name="filename">File name to be given to the file in storage.</param>
        /// <returns><see cref="InstrumentWebServiceResult"/> with success and serialised Id for the object. Success false and error message if service not connected</returns>
        public static InstrumentWebServiceResult StoreMemoryStreamAsFile(MemoryStream memoryStream, string filename, DateTime? dt = null)
        {
            if (!Connected) return NotConnected();
            // A null dt is passed through unchanged to the service.
            Console.WriteLine("CreationDateUTC Sent to WebService is : {0}", dt);
            return _cloudObjectManager.StoreFile(memoryStream, filename, dt).Result;
        }

        /// <summary>
        /// Serialises an object and stores it in objectStorage as a file.
        /// </summary>
        /// <typeparam name="T">Type of the object to store to objectStorage.</typeparam>
        /// <param name="objectToStore">The object store.</param>
        /// <param name="filename">File name to be given to the file in storage.</param>
        /// <returns><see cref="InstrumentWebServiceResult"/> with success and serialised Id for the object. Success false and error message if service not connected</returns>
        public static InstrumentWebServiceResult StoreObjectAsFile<T>(T objectToStore, string filename, DateTime? dt = null)
        {
            if (!Connected) return NotConnected();
            // A null extraTypes means the serializer gets no extra types beyond T.
            return StoreObjectAsFile(objectToStore, null, filename, dt);
        }

        /// <summary>
        /// Serialises an object and stores it in objectStorage as a file.
        /// </summary>
        /// <typeparam name="T">Type of the object to store to objectStorage.</typeparam>
        /// <param name="objectToStore">The object store.</param>
        /// <param name="extraTypes">Extra CLR type needed when serialising the object.</param>
        /// <param name="filename">File name to be given to the file in storage.</param>
        /// <returns><see cref="InstrumentWebServiceResult"/> with success and serialised Id for the object. Success false and error message if service not connected</returns>
        public static InstrumentWebServiceResult StoreObjectAsFile<T>(T objectToStore, Type[] extraTypes, string filename, DateTime? dt = null)
        {
            if (!Connected) return NotConnected();
            using (var ms = new MemoryStream())
            using (var sw = new StreamWriter(ms))
            {
                // The serializer comes from a factory keyed on the type and the extra types, so
                // callers never construct one directly.
                XmlSerializer xs = VMXmlSerializerFactory.GetXmlSerializer(typeof(T), extraTypes);
                xs.Serialize(sw, objectToStore);
                return StoreMemoryStreamAsFile(ms, filename, dt);
            }
        }

        /// <summary>
        /// Store the contents of str in objectStorage as a file.
        /// </summary>
        /// <param name="str">The string with file contents.</param>
        /// <param name="filename">File name to be given to the file in storage.</param>
        /// <returns><see cref="InstrumentWebServiceResult"/> with success and serialised Id for the object. Success false and error message if service not connected</returns>
        public static InstrumentWebServiceResult StoreStringAsFile(string str, string filename, DateTime? dt = null)
        {
            // A null str throws from GetBytes. There is no Connected check here because
            // StoreMemoryStreamAsFile performs it.
            var ms = new MemoryStream(Encoding.UTF8.GetBytes(str));
            return StoreMemoryStreamAsFile(ms, filename, dt);
        }

        /// <summary>
        /// Store a file in objectStorage.
        /// </summary>
        /// <param name="filepath">Path to the file to store.</param>
        /// <returns><see cref="InstrumentWebServiceResult"/> with success and serialised Id for the object. Success false and error message if service not connected</returns>
        public static InstrumentWebServiceResult StoreFile(string filepath, DateTime? dt = null)
        {
            if (!Connected) return NotConnected();
            Console.WriteLine("CreationDateUTC Sent to WebService is : {0}", dt);
            return _cloudObjectManager.StoreFile(filepath, dt).Result;
        }


        /// <summary>
        /// Get the last revision <see cref="DateTime"/> of a file.
        /// </summary>
        /// <param name="filename">The filename of the file</param>
        /// <returns>Creation date of the last revision, or null if not connected or no history is available.</returns>
        public static DateTime? GetFileLastRevisionDateTime(string filename)
        {
            if (!Connected) return null;
            var getModel = _cloudObjectManager.GetFileLastRevisionDateTime(filename).Result;
            // This picks the newest revision by CreationDateUTC. If the history is null or empty,
            // the result is null.
            var lastRev = getModel.FileHistoryModel?.OrderByDescending(x => x.CreationDateUTC).FirstOrDefault();
            return lastRev?.CreationDateUTC;
        }

        /// <summary>
        /// Get the filehistory for a stored file on objectStorage.
        /// </summary>
        /// <param name="filename">The filename of the file</param>
        /// <returns><see cref="InstrumentWebServiceResult"/> with success and the history of the file. Success false and error message if service not connected</returns>
        public static InstrumentWebServiceResult GetFileHistory(string filename)
        {
            if (!Connected) return NotConnected();
            return _cloudObjectManager.GetFileHistory(filename).Result;
        }

        /// <summary>
        /// Get the global filelist from storage.
        /// </summary>
        /// <returns><see cref="InstrumentWebServiceResult"/> with success and a list of files in objectStorage. Success false and error message if service not connected</returns>
        public static InstrumentWebServiceResult GetFileList()
        {
            if (!Connected) return NotConnected();
            return _cloudObjectManager.GetFileList().Result;
        }

        /// <summary>
        /// Get a text resource from the db
        /// </summary>
        /// <param name="resName">name of text resource</param>
        /// <returns>The text of the resource.</returns>
        public static string GetResource(string resName)
        {
           // This works without a connection because it uses the text resource service, not the
           // object manager.
           return _textResourceService.GetResource(resName);
        }

        /// <summary>
        /// Get a list of all available objects from storage.
        /// </summary>
        /// <returns><see cref="InstrumentWebServiceResult"/> with success and a list of objects, with their IDs, in objectStorage. Success false and error message if service not connected</returns>
        public static InstrumentWebServiceResult GetObjectList()
        {
            if (!Connected) return NotConnected();
            return _cloudObjectManager.GetObjectList().Result;
        }

        /// <summary>
        /// Delete a file in objectStorage.
        /// NOTE: This deletes all versions of the file.
        /// </summary>
        /// <param name="filename">Filename of the file to delete</param>
        /// <returns><see cref="InstrumentWebServiceResult"/> with result of the operation.</returns>
        public static InstrumentWebServiceResult DeleteFile(string filename)
        {
            if (!Connected) return NotConnected();
            // Removes the file by name with all its versions, whereas DeleteObject removes a
            // single object by its id.
            return _cloudObjectManager.DeleteFile(filename).Result;
        }

        /// <summary>
        /// Update the version number and comment of a file in objectStorage.
        /// </summary>
        /// <param name="filename">Filename of the file</param>
        /// <param name="newVersion">New versionnumber of the file</param>
        /// <param name="newComment">New comment</param>
        /// <returns><see cref="InstrumentWebServiceResult"/> with result of the operation.</returns>
        public static InstrumentWebServiceResult UpdateFileVersion(string filename, int newVersion, string newComment)
        {
            if (!Connected) return NotConnected();
            // Only the version number and comment change. The file contents are not sent.
            return _cloudObjectManager.UpdateFileVersion(filename, newVersion, newComment).Result;
        }
    }

    /// <summary>
    /// Exceptions thrown from the VMLabObjectStorage
    /// </summary>
    public class VMLabObjectStorageException : Exception
    {
        /// <summary>
        /// </summary>
        public VMLabObjectStorageException()
        {
        }

        /// <summary>
        /// </summary>
        public VMLabObjectStorageException(string message)
          : base(message)
        {
        }

        /// <summary>
        /// </summary>
        public VMLabObjectStorageException(string message, Exception innerException)
          : base(message, innerException)
        {
        }

        /// <summary>
        /// </summary>
        protected VMLabObjectStorageException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
          : base(info, context)
        {
        }
    }
}
