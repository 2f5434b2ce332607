/*
 * Exercises the lab layer with xUnit: configuration loading and backup, view transform options,
 * folder migration, logging, device configuration sync through a folder-backed object store,
 * telemetry, spreadsheet export, runtime dependency checks, background jobs, service location,
 * version info and plugin discovery. xUnit builds a new instance per test, so each test gets its
 * own temporary folder from the field initializer, and Dispose deletes it. Tests that touch user
 * folders, logs or storage run inside a LabSandbox scope. Storage state is static, so ResetStorage
 * clears it by reflection and ConnectStorage then sets settings, serial number and token before
 * storage calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Serialization;
using CommonServiceLocator;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using IXRANEX.GUI;
using IXRANEX.Image;
using IXRANEX.Image.ViewTransforms;
using IXRANEX.Image.ViewTransforms.MonoBand;
using IXRANEX.Image.ViewTransforms.MultiBand;
using IXRANEX.Jobs;
using IXRANEX.Lab;
using IXRANEX.Plugins;
using IXRANEX.RuntimeChecks;
using IXRANEX.Services.Instrument;
using Microsoft.ApplicationInsights.DataContracts;
using Unity;
using Xunit;

namespace IXRANEX.Tests
{
    /// <summary>
    /// Carries the view transform attribute so that plugin discovery finds it and a saved option
    /// titled "Test view" can be turned back into this type; it accepts every image.
    /// </summary>
    [ViewTransform("Test view")]
    public class TestViewTransform : IViewTransform
    {
        public string Title { get { return "Test view"; } }
        public bool IsValidFor(VMImage image) { return true; }
    }

    /// <summary>
    /// Marker interface the plugin test searches for; only its implementers in this assembly are
    /// candidates.
    /// </summary>
    public interface ITestTool { }

    /// <summary>
    /// The one ITestTool carrying the plugin attribute, so it is the only tool the loader is
    /// expected to return; its category "Tools" is read back in the plugin test.
    /// </summary>
    [ApplicationPlugin("Counter", "Counts things", "Tools")]
    public class CounterTool : ITestTool { }

    /// <summary>
    /// Implements the interface without the attribute, to show that the interface alone does not
    /// make a class a plugin.
    /// </summary>
    public class UnmarkedTool : ITestTool { }

    public class LabTests : IDisposable
    {
        /// <summary>
        /// Created at construction under the system temp path with a fresh GUID, so parallel or
        /// repeated runs never share files.
        /// </summary>
        private readonly string temp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ixranex-lab-" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            // Recursive, because tests leave config files, backups, stores and spreadsheets inside
            // the folder.
            Directory.Delete(temp, true);
        }

        /// <summary>
        /// Stops a configuration's finalizer from saving it once the test's folder is gone.
        /// </summary>
        private static void Release(params LabConfiguration[] configurations)
        {
            foreach (var configuration in configurations)
                configuration.Filename = null;
        }

        /// <summary>
        /// The configuration must come back usable from every kind of file: missing, empty,
        /// malformed, valid and locked against writing.
        /// </summary>
        [Fact]
        public void LabConfigurationLoadsOrCreatesWithErrorBackup()
        {
            using (new LabSandbox())
            {
                var missing = Path.Combine(temp, "missing.config");
                // A missing file yields a new configuration bound to that path, and nothing is
                // written to disk yet.
                var created = LabConfiguration.LoadOrCreateNewWithErrorBackup(missing);
                Assert.Equal(missing, created.Filename);
                Assert.False(File.Exists(missing));

                var empty = Path.Combine(temp, "empty.config");
                File.WriteAllText(empty, "");
                var corrupt = Path.Combine(temp, "corrupt.config");
                // Malformed XML that breaks off inside an element, so deserialization fails
                // partway.
                File.WriteAllText(corrupt, "<LabConfiguration><DebugMode>maybe");
                var fromEmpty = LabConfiguration.LoadOrCreateNewWithErrorBackup(empty);
                var fromCorrupt = LabConfiguration.LoadOrCreateNewWithErrorBackup(corrupt);
                Assert.Equal(empty, fromEmpty.Filename);
                Assert.Equal(corrupt, fromCorrupt.Filename);
                // Each unreadable file is kept as a copy named after it plus ".Invalid_" and a
                // suffix, and a fresh configuration takes its path; the corrupt copy keeps its
                // exact original text.
                Assert.Single(Directory.GetFiles(temp, "empty.config.Invalid_*"));
                Assert.Equal("<LabConfiguration><DebugMode>maybe", File.ReadAllText(Directory.GetFiles(temp, "corrupt.config.Invalid_*").Single()));

                var valid = Path.Combine(temp, "valid.config");
                created.DebugMode = true;
                created.UserFolder = "/data/user";
                created.EnabledApplicationTools = new[] { "Counter" };
                // Byte images get the sRGB option from the preferences helper, and float images
                // get the plugin transform defined above, so both the built-in and the plugin
                // lookups are exercised on reload.
                created.ImageView.DefaultViewTransformByte = ImageViewPreferences.Get_sRGBViewTransformOption();
                created.ImageView.DefaultViewTransformFloat = ViewTransformOption.From<TestViewTransform>();
                // Saving to a new path also rebinds Filename to it, which the next assertion
                // checks.
                created.Save(valid);
                Assert.Equal(valid, created.Filename);

                var loaded = LabConfiguration.LoadOrCreateNewWithErrorBackup(valid);
                Assert.True(loaded.DebugMode);
                Assert.Equal("/data/user", loaded.UserFolder);
                Assert.Equal(new[] { "Counter" }, loaded.EnabledApplicationTools);
                Assert.Equal(typeof(SRGBViewTransform), loaded.ImageView.DefaultViewTransformByte.Type);
                Assert.Equal(typeof(TestViewTransform), loaded.ImageView.DefaultViewTransformFloat.Type);
                // The byte RGB default was never set, so this checks that reload fills in the RGB
                // common-scale default.
                Assert.Equal(typeof(RGBCommonScaleViewTransform), loaded.ImageView.DefaultViewTransformByteRGB.Type);
                // A file that loads cleanly produces no backup.
                Assert.Empty(Directory.GetFiles(temp, "valid.config.Invalid_*"));
                // A file that can't be opened for writing (here another reader shares only reading) loads.
                LabConfiguration readOnly;
                // FileShare.Read lets the loader open the file for reading only; the open handle
                // lasts just for the load.
                using (File.Open(valid, FileMode.Open, FileAccess.Read, FileShare.Read))
                    readOnly = LabConfiguration.LoadOrCreateNewWithErrorBackup(valid);
                Assert.True(readOnly.DebugMode);
                // The finalizer saves; where neither save can be written it throws nothing, as an
                // exception on the finalizer thread ends the process.
                readOnly.Filename = Path.Combine(temp, "gone", "lab.config");
                // Invoked through reflection because a finalizer can't be called directly;
                // MethodInfo.Invoke wraps any exception it throws, which would fail the test.
                typeof(LabConfiguration).GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(readOnly, null);
                // Every configuration made above is released, including the ones from empty and
                // corrupt files, so none of them tries to save after the temp folder is deleted.
                Release(created, fromEmpty, fromCorrupt, loaded, readOnly);
            }
        }

        /// <summary>
        /// Options are matched by title, so a title alone is enough to find the transform type
        /// again after deserialization.
        /// </summary>
        [Fact]
        public void ViewTransformOptionsAreRebuiltFromTheirTitles()
        {
            var preferences = new ImageViewPreferences();
            Assert.Equal("Grayscale", preferences.DefaultViewTransformByte.Title);
            Assert.Equal(typeof(GrayScaleViewTransform), preferences.DefaultViewTransformByte.Type);
            // Only the title is given; the setter is expected to find the RGB common-scale type
            // for it.
            preferences.DefaultViewTransformByte = new ViewTransformOption { Title = "RGB (Common scaling)" };
            Assert.Equal(typeof(RGBCommonScaleViewTransform), preferences.DefaultViewTransformByte.Type);
            // A title that neither a default nor a plugin has stays as it was.
            var unknown = new ViewTransformOption { Title = "No such view" };
            preferences.DefaultViewTransformFloat = unknown;
            Assert.Same(unknown, preferences.DefaultViewTransformFloat);
            // From with null gives null rather than an option without a type.
            Assert.Null(ViewTransformOption.From(null));
        }

        /// <summary>
        /// Files laid out in the old user folder shape are planted first, then the first lookup of
        /// UserFolder is expected to move them.
        /// </summary>
        [Fact]
        public void LabFoldersMigrateOnFirstLookupAndFollowTheUserFolder()
        {
            using (new LabSandbox())
            {
                var old = PrivovioLabFolders.DefaultUserFolder;
                Directory.CreateDirectory(Path.Combine(old, "Workspaces", "ws1"));
                File.WriteAllText(Path.Combine(old, "Workspaces", "ws1", "w.txt"), "w");
                Directory.CreateDirectory(Path.Combine(old, "Logs"));
                File.WriteAllText(Path.Combine(old, "Logs", "old.log"), "l");
                // The configuration file sits at the top of the old folder; migration moves it
                // into UserLocalFolder.
                File.WriteAllText(Path.Combine(old, PrivovioLabFolders.LabConfigurationFileName), "c");

                Assert.Equal(old, PrivovioLabFolders.UserFolder);
                Assert.Equal("w", File.ReadAllText(Path.Combine(PrivovioLabFolders.WorkspacesFolder, "ws1", "w.txt")));
                Assert.Equal("l", File.ReadAllText(Path.Combine(PrivovioLabFolders.LogFolder, "old.log")));
                Assert.Equal("c", File.ReadAllText(Path.Combine(PrivovioLabFolders.UserLocalFolder, PrivovioLabFolders.LabConfigurationFileName)));
                Assert.False(Directory.Exists(Path.Combine(old, "Workspaces")));
                Assert.False(Directory.Exists(Path.Combine(old, "Logs")));
                Assert.False(File.Exists(Path.Combine(old, PrivovioLabFolders.LabConfigurationFileName)));
                // No ErrorLog_ file after migration means the move logged no error.
                Assert.Empty(Directory.GetFiles(PrivovioLabFolders.LogFolder, "ErrorLog_*"));

                // Every FolderName value must already have an existing default folder after the
                // lookup.
                foreach (PrivovioLabFolders.FolderName name in Enum.GetValues(typeof(PrivovioLabFolders.FolderName)))
                    Assert.True(Directory.Exists(PrivovioLabFolders.GetDefaultFolder(name)), name.ToString());
                Assert.Equal(Path.Combine(PrivovioLabFolders.AppFolder, "ImagingDevices"), PrivovioLabFolders.ImagingDeviceFolder);

                int changes = 0;
                // Counts raises of the static event so that the failing change can be shown to
                // raise nothing.
                Action changed = () => changes++;
                PrivovioLabFolders.UserFolderChanged += changed;
                try
                {
                    // A folder that does not exist is refused with false and no event.
                    Assert.False(PrivovioLabFolders.ChangeUserFolder(Path.Combine(temp, "missing")));
                    Assert.Equal(0, changes);
                    Assert.True(PrivovioLabFolders.ChangeUserFolder(temp));
                    Assert.Equal(1, changes);
                    Assert.Equal(temp, PrivovioLabFolders.UserFolder);
                    // Folders under the user folder follow it: after the change the ROI set folder
                    // is "RoiSet" under the new user folder.
                    Assert.Equal(Path.Combine(temp, "RoiSet"), PrivovioLabFolders.ROISetFolder);
                    // The log folder does not follow the user folder; it stays under the old
                    // default's UserLocal\Logs.
                    Assert.Equal(Path.Combine(old, "UserLocal", "Logs"), PrivovioLabFolders.LogFolder);
                }
                finally
                {
                    // The event is static, so the handler is removed even when an assertion fails;
                    // otherwise it would keep counting in later tests.
                    PrivovioLabFolders.UserFolderChanged -= changed;
                }
            }
        }

        [Fact]
        public void LogHandlerWritesMessagesAndExceptionsToTheirFiles()
        {
            using (new LabSandbox())
            {
                var logs = PrivovioLabFolders.GetDefaultFolder(PrivovioLabFolders.FolderName.LOG_FOLDER);
                // Taken before logging so that the expected file name can be built from the same
                // date.
                var now = DateTime.Now;
                PrivovioLabLogHandler.LogMessage("Test", "hello log");
                var message = Directory.GetFiles(logs, "Test_*.log").Single();
                // The message file name is the category, the date and a time whose hour, minute
                // and second each have one or two digits.
                Assert.Matches(@"Test_" + now.ToString("yyyyMMdd") + @"_\d{1,2}\.\d{1,2}\.\d{1,2}\.log$", message);
                Assert.Contains("hello log", File.ReadAllText(message));

                // An inner loader exception with one FileNotFoundException checks that nested
                // LoaderExceptions are written out, not just the outer message.
                var loader = new ReflectionTypeLoadException(new Type[0], new Exception[] { new FileNotFoundException("missing.dll") });
                var error = new InvalidOperationException("outer", loader);
                var day = now.ToString("yyyyMMdd");
                // Every public method whose name starts with LogExceptionTo is tested; the rest of
                // the name is the file prefix, so a new target of that form is covered with no
                // further change here.
                foreach (var method in typeof(PrivovioLabLogHandler).GetMethods().Where(m => m.Name.StartsWith("LogExceptionTo")))
                {
                    var prefix = method.Name.Substring("LogExceptionTo".Length);
                    Assert.True((bool)method.Invoke(null, new object[] { error }), method.Name);
                    // Logged twice: the file must then hold two entries, which shows that entries
                    // are appended to the day's file rather than overwriting it.
                    Assert.True((bool)method.Invoke(null, new object[] { error }), method.Name);
                    var text = File.ReadAllText(Path.Combine(logs, prefix + "_" + day + ".log"));
                    // Splitting on the entry header gives one more piece than there are headers,
                    // so two entries give 3 pieces and 3 - 1 = 2.
                    Assert.Equal(2, text.Split(new[] { "Error Date:" }, StringSplitOptions.None).Length - 1);
                    Assert.Contains("LoaderExceptions:" + Environment.NewLine + "missing.dll", text);
                }

                // A directory with exactly the log file's name makes the write impossible;
                // LogException is expected to return false, not throw.
                Directory.CreateDirectory(Path.Combine(logs, "Blocked_" + day + ".log"));
                Assert.False(PrivovioLabLogHandler.LogException("Blocked", error));
            }
        }

        /// <summary>
        /// Minimal fetchable device: a name plus the web service settings, stored as XML.
        /// </summary>
        public class TestDevice : IFetchableDeviceConfiguration
        {
            public string Name { get; set; }
            public InstrumentWebServiceSettings InstrumentWebServiceSettings { get; set; }
            public IFetchableDeviceConfiguration LoadFromFile(string filename)
            {
                using (var stream = File.OpenRead(filename))
                    return (TestDevice)new XmlSerializer(typeof(TestDevice)).Deserialize(stream);
            }
            public string ToXml()
            {
                var stream = new MemoryStream();
                // UTF-8 without a byte order mark, so the string has no leading BOM character and
                // compares equal to text read back from disk or from the store.
                using (var writer = System.Xml.XmlWriter.Create(stream, new System.Xml.XmlWriterSettings { Encoding = new System.Text.UTF8Encoding(false) }))
                    new XmlSerializer(typeof(TestDevice)).Serialize(writer, this);
                // The writer has been disposed, and so flushed, before the buffer is read; reading
                // inside the using could miss data.
                return System.Text.Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// Puts the storage's private static fields back to null and not connected, so each storage
        /// test starts from the same state whatever ran before it.
        /// </summary>
        private static void ResetStorage()
        {
            foreach (var name in new[] { "_cloudObjectManager", "_sn", "_token" })
                typeof(VMLabObjectStorage).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(VMLabObjectStorage).GetField("_connected", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        }

        /// <summary>
        /// The test storage uses the temp "store" folder; the serial number and token are set after
        /// the settings, and ObjectStorageJobs shows the store stays unconnected until the token is
        /// set.
        /// </summary>
        private string ConnectStorage(string serial)
        {
            ResetStorage();
            var store = Directory.CreateDirectory(Path.Combine(temp, "store")).FullName;
            VMLabObjectStorage.Settings = new InstrumentWebServiceSettings { StoreFolder = store };
            VMLabObjectStorage.SerialNumber = serial;
            VMLabObjectStorage.Token = "token";
            return store;
        }

        /// <summary>
        /// Walks the cases of the disk copy and the service copy: neither, one, both equal, both
        /// different with either newer, and a declined prompt.
        /// </summary>
        [Fact]
        public void DeviceConfigurationIsFetchedFromDiskOrService()
        {
            using (new LabSandbox())
            {
                var store = ConnectStorage("SN-1");
                var title = "Device";
                var configFile = DeviceConfigurationFetcher.DeviceConfigName(title);
                var settings = new InstrumentWebServiceSettings { StoreFolder = store };
                Func<string, string> xml = name => new TestDevice { Name = name, InstrumentWebServiceSettings = settings }.ToXml();
                Func<bool, TestDevice> fetch = expectLoaded =>
                {
                    bool ok;
                    // The flag says whether a configuration was loaded; fetch asserts it against
                    // the expected value on every call.
                    var device = (TestDevice)DeviceConfigurationFetcher.GetDeviceConfigurationFromDiskOrServer<TestDevice>(title, "SN-1", out ok);
                    Assert.Equal(expectLoaded, ok);
                    return device;
                };
                // Counts service revisions of the device file, with 0 when there is no history at
                // all.
                Func<int> revisions = () => VMLabObjectStorage.GetFileHistory(title + ".config").FileHistoryModel?.Count ?? 0;

                // Nowhere.
                Assert.Null(fetch(false));

                // Only on the service: downloaded and loaded.
                VMLabObjectStorage.StoreStringAsFile(xml("server"), title + ".config", DateTime.UtcNow);
                // A copy on the service alone is downloaded and written to the disk path byte for
                // byte.
                Assert.Equal("server", fetch(true).Name);
                Assert.Equal(xml("server"), File.ReadAllText(configFile));

                // The same on both: loaded from disk, nothing uploaded.
                Assert.Equal("server", fetch(true).Name);
                // Still one revision: equal copies must not cause an upload.
                Assert.Equal(1, revisions());

                // Only on disk: loaded and uploaded.
                VMLabObjectStorage.DeleteFile(title + ".config");
                File.WriteAllText(configFile, xml("disk"));
                Assert.Equal("disk", fetch(true).Name);
                // A copy on disk alone is uploaded, so the service now returns the disk text.
                Assert.Equal(xml("disk"), VMLabObjectStorage.GetFileAsString(title + ".config"));

                // Different, the service newer: on Yes the disk copy is backed up and replaced.
                VMLabObjectStorage.StoreStringAsFile(xml("newer"), title + ".config", DateTime.UtcNow.AddHours(1));
                // The answer to the confirmation box is arranged before the fetch that shows it.
                WinFormsHelper.Click("MessageBoxForm", "Yes");
                Assert.Equal("newer", fetch(true).Name);
                // Exactly one ".Backup_" file appears next to the configuration, holding the
                // replaced disk text.
                Assert.Equal(xml("disk"), File.ReadAllText(Directory.GetFiles(Path.GetDirectoryName(configFile), "*.Backup_*").Single()));

                // Different, the disk newer: on Yes the disk copy is uploaded.
                VMLabObjectStorage.DeleteFile(title + ".config");
                // The service copy is dated an hour back so that the disk copy written next is the
                // newer one.
                VMLabObjectStorage.StoreStringAsFile(xml("older"), title + ".config", DateTime.UtcNow.AddHours(-1));
                File.WriteAllText(configFile, xml("edited"));
                int before = revisions();
                WinFormsHelper.Click("MessageBoxForm", "Yes");
                Assert.Equal("edited", fetch(true).Name);
                // Accepting adds one revision, which now holds the edited text.
                Assert.Equal(before + 1, revisions());
                Assert.Equal(xml("edited"), VMLabObjectStorage.GetFileAsString(title + ".config"));

                // Declining keeps the disk copy loaded and the service as it was.
                File.WriteAllText(configFile, xml("edited again"));
                // The write time is moved two hours ahead so that the disk copy is newer than the
                // revision just uploaded, and the prompt appears again.
                File.SetLastWriteTimeUtc(configFile, DateTime.UtcNow.AddHours(2));
                WinFormsHelper.Click("MessageBoxForm", "No");
                Assert.Equal("edited again", fetch(true).Name);
                // Answering No keeps the disk text loaded and adds no revision.
                Assert.Equal(before + 1, revisions());
            }
        }

        [Fact]
        public void ObjectStorageWorksOnceConnected()
        {
            using (new LabSandbox())
                ObjectStorageJobs();
        }

        private void ObjectStorageJobs()
        {
            ResetStorage();
            Assert.False(VMLabObjectStorage.Connected);
            var store = Directory.CreateDirectory(Path.Combine(temp, "store")).FullName;
            VMLabObjectStorage.Settings = new InstrumentWebServiceSettings { StoreFolder = store };
            VMLabObjectStorage.SerialNumber = "SN-2";
            Assert.False(VMLabObjectStorage.Connected);
            // Without a token, calls fail softly: the store call returns an error message, the
            // list call fails, and reads return null.
            Assert.Contains("not correctly instantiated", VMLabObjectStorage.StoreObject("x").ErrorMessage);
            Assert.False(VMLabObjectStorage.GetFileList().Success);
            Assert.Null(VMLabObjectStorage.GetFileAsMemoryStream("a.txt"));
            Assert.Null(VMLabObjectStorage.GetFileLastRevisionDateTime("a.txt"));
            VMLabObjectStorage.Token = "token";
            // The token is the last piece; with it set the store reports itself connected.
            Assert.True(VMLabObjectStorage.Connected);

            var file = Path.Combine(temp, "a.txt");
            File.WriteAllText(file, "first");
            var first = new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            Assert.True(VMLabObjectStorage.StoreFile(file, first).Success);
            var second = first.AddDays(1);
            // Two revisions of a.txt, stored with the first time and then a day later, give a
            // history the later reads can index.
            Assert.True(VMLabObjectStorage.StoreStringAsFile("second", "a.txt", second).Success);
            Assert.True(VMLabObjectStorage.StoreObjectAsFile(new[] { 1, 2 }, "b.xml").Success);

            Assert.Equal("second", VMLabObjectStorage.GetFileAsString("a.txt"));
            // Revision 1 is the first stored content, while the plain read returns the newest.
            Assert.Equal("first", new StreamReader(VMLabObjectStorage.GetFileAsMemoryStream("a.txt", 1)).ReadToEnd());
            // A revision number beyond the two that exist gives a result with a null stream.
            Assert.Null(VMLabObjectStorage.GetFileResult("a.txt", 5).Stream);
            Assert.Equal(second, VMLabObjectStorage.GetFileLastRevisionDateTime("a.txt"));
            // History comes back oldest first, with the creation times given when storing.
            Assert.Equal(new[] { first, second }, VMLabObjectStorage.GetFileHistory("a.txt").FileHistoryModel.Select(h => h.CreationDateUTC));
            Assert.Contains("<int>2</int>", VMLabObjectStorage.GetFileAsString("b.xml"));
            // The list holds file names only, a.txt before b.xml.
            Assert.Equal(new[] { "a.txt", "b.xml" }, VMLabObjectStorage.GetFileList().FileList);

            // Sets version 7 and a comment on the newest revision, which the next lines read back.
            Assert.True(VMLabObjectStorage.UpdateFileVersion("a.txt", 7, "checked").Success);
            var newest = VMLabObjectStorage.GetFileHistory("a.txt").FileHistoryModel.Last();
            Assert.Equal(7, newest.Version);
            Assert.Equal("checked", newest.Comment);
            Assert.True(VMLabObjectStorage.DeleteFile("a.txt").Success);
            Assert.Equal(new[] { "b.xml" }, VMLabObjectStorage.GetFileList().FileList);
            // After deletion the file is gone from the list and reads as null.
            Assert.Null(VMLabObjectStorage.GetFileAsString("a.txt"));

            int id = VMLabObjectStorage.StoreObject("object one").Id;
            int id2 = VMLabObjectStorage.StoreObject("object two").Id;
            // Each stored object gets its own id, which is the key in the object list.
            Assert.NotEqual(id, id2);
            Assert.Equal("object two", VMLabObjectStorage.GetObjectList().ObjectList[id2]);
            Assert.True(VMLabObjectStorage.DeleteObject(id).Success);
            // Deleting the same id again fails, since the object is gone.
            Assert.False(VMLabObjectStorage.DeleteObject(id).Success);
            Assert.Equal(new[] { id2 }, VMLabObjectStorage.GetObjectList().ObjectList.Keys);

            var resources = Privovio.Common.TextResourceProvider.StoreFolder;
            // Remembered so that the finally block removes the resource folder only if this test
            // created it.
            bool created = !Directory.Exists(resources);
            var name = "test-" + Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(resources);
            try
            {
                File.WriteAllText(Path.Combine(resources, name + ".txt"), "resource text");
                // A resource is read from "<name>.txt" in the resource store; a name without a
                // file gives null.
                Assert.Equal("resource text", VMLabObjectStorage.GetResource(name));
                Assert.Null(VMLabObjectStorage.GetResource(name + "-missing"));
            }
            finally
            {
                File.Delete(Path.Combine(resources, name + ".txt"));
                if (created)
                    Directory.Delete(resources);
            }

            // Settings that name no store leave it unconnected.
            VMLabObjectStorage.Settings = new InstrumentWebServiceSettings { StoreFolder = Path.Combine(temp, "missing") };
            // Even with a token, settings whose store folder does not exist leave the store not
            // connected.
            Assert.False(VMLabObjectStorage.Connected);
        }

        [Fact]
        public void TelemetryReachesTheChannelWithTheSerialNumber()
        {
            // The test channel returns the list that every tracked item is added to.
            var items = Telemetry.InitializeTestDummy();
            Telemetry.SetDeviceId("SN-3");
            Telemetry.TrackEvent("Started", new Dictionary<string, string> { { "k", "v" } }, new Dictionary<string, double> { { "m", 1 } });
            Telemetry.TrackMetric("Speed", 2.5);
            Telemetry.TrackException(new InvalidOperationException("failed"));
            Telemetry.TrackTrace("trace");
            Telemetry.TrackPageView("Page", new Dictionary<string, string> { { "p", "q" } }, new Dictionary<string, double> { { "n", 3 } });
            // Operations are disposable; the two below are expected to arrive as dependency items,
            // Import first, each with its success flag.
            using (var operation = Telemetry.TrackOperation("Import"))
            {
                // From {4.0, 5.0} with prefix "Size" the helper makes "Size 0" = 4 and "Size 1" =
                // 5, which is why the check reads "Size 1" as 5.0.
                Telemetry.AddMetrics(operation, new[] { 4.0, 5.0 }.ToMetrics("Size"));
                Telemetry.AddProperties(operation, new[] { "x", "y" }.ToProperties("File"));
                Telemetry.Succeeded(operation);
            }
            using (var operation = Telemetry.TrackOperation("Export"))
                Telemetry.Failed(operation);

            // Seven items: event, metric, exception, trace, page view and two operations.
            Assert.Equal(7, items.Count);
            // The device id set before tracking is stamped as "SerialNumber" on every item.
            Assert.All(items, item => Assert.Equal("SN-3", ((ISupportProperties)item).Properties["SerialNumber"]));
            Assert.Equal("v", items.OfType<EventTelemetry>().Single().Properties["k"]);
            Assert.Equal(2.5, items.OfType<MetricTelemetry>().Single().Sum);
            Assert.Equal("failed", items.OfType<ExceptionTelemetry>().Single().Exception.Message);
            Assert.Equal("trace", items.OfType<TraceTelemetry>().Single().Message);
            Assert.Equal(3, items.OfType<PageViewTelemetry>().Single().Metrics["n"]);
            var operations = items.OfType<DependencyTelemetry>().ToList();
            // Succeeded and Failed set Success to true and false, in the order the operations
            // ended.
            Assert.Equal(new bool?[] { true, false }, operations.Select(o => o.Success));
            Assert.Equal(5.0, operations[0].Metrics["Size 1"]);
            Assert.Equal("y", operations[0].Properties["File 1"]);
        }

        [Fact]
        public void TelemetryHelpersBuildDictionaries()
        {
            // Keys are the prefix, a space and the zero-based index: {1, 2} with "n" gives "n 0" =
            // 1 and "n 1" = 2.
            Assert.Equal(new Dictionary<string, double> { { "n 0", 1 }, { "n 1", 2 } }, new[] { 1, 2 }.ToMetrics("n"));
            var merged = Telemetry.Merge<string, int>(new Dictionary<string, int> { { "a", 1 } }, new Dictionary<string, int> { { "b", 2 } });
            Assert.Equal(2, merged["b"]);
            // Merging a dictionary that repeats key "a" throws ArgumentException rather than
            // overwriting.
            Assert.Throws<ArgumentException>(() => MetricsExtensions.Merge<string, int>(merged, new Dictionary<string, int> { { "a", 3 } }));
        }

        /// <summary>
        /// The cells of the file's one sheet as (reference, kind, text), shared strings looked up.
        /// </summary>
        private static List<System.Tuple<string, CellValues?, string>> Cells(string file, out string sheetName)
        {
            // Opened read-only; the workbook must hold exactly one sheet and one worksheet part,
            // or Single throws.
            using (var document = SpreadsheetDocument.Open(file, false))
            {
                sheetName = document.WorkbookPart.Workbook.Descendants<Sheet>().Single().Name;
                // Null when the workbook has no shared string table, as in files with inline and
                // number cells only.
                var shared = document.WorkbookPart.SharedStringTablePart?.SharedStringTable.Elements<SharedStringItem>().Select(i => i.InnerText).ToList();
                // Each cell gives its reference, its data type and its text: shared strings by
                // index into the table, inline strings from their text element, and anything else
                // from the raw cell value.
                return document.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<Cell>().Select(c => System.Tuple.Create(
                    c.CellReference?.Value,
                    c.DataType?.Value,
                    c.DataType?.Value == CellValues.SharedString ? shared[int.Parse(c.CellValue.Text)]
                        : c.InlineString != null ? c.InlineString.Text.Text : c.CellValue.Text)).ToList();
            }
        }

        [Fact]
        public void XlsxHelperWritesTablesValuesAndArrays()
        {
            // Three typed columns, with a NaN and a DBNull in them, cover the string, number,
            // error and empty cases.
            var table = new DataTable();
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Count", typeof(int));
            table.Columns.Add("Mean", typeof(float));
            table.Rows.Add("a", 1, 1.5f);
            table.Rows.Add("b", 2, float.NaN);
            table.Rows.Add("c", DBNull.Value, 2f);
            // Brackets and a question mark in the file name test how the sheet name is formed from
            // it.
            var file = Path.Combine(temp, "res[1]?.xlsx");
            XLSX_Helper.SaveToXLSX(file, table);
            string sheet;
            var cells = Cells(file, out sheet);
            // Each of '[', ']' and '?' becomes an underscore: "res[1]?" gives "res_1__".
            Assert.Equal("res_1__", sheet);
            // The first three cells are the header row, so skipping them leaves the data cells
            // from A2 to C4 in row order.
            Assert.Equal(new[] { "A2", "B2", "C2", "A3", "B3", "C3", "A4", "B4", "C4" }, cells.Skip(3).Select(c => c.Item1));
            // Twelve texts: three headers, then the rows, where NaN is written as "#N/A" and
            // DBNull as empty text.
            Assert.Equal(new[] { "Name", "Count", "Mean", "a", "1", "1.5", "b", "2", "#N/A", "c", "", "2" }, cells.Select(c => c.Item3));
            // Headers are shared strings, string values inline strings, numbers numeric cells, and
            // the NaN cell an error cell.
            Assert.Equal(CellValues.SharedString, cells[0].Item2);
            Assert.Equal(CellValues.InlineString, cells[3].Item2);
            Assert.Equal(CellValues.Number, cells[4].Item2);
            Assert.Equal(CellValues.Error, cells[8].Item2);

            var single = Path.Combine(temp, "one.xlsx");
            XLSX_Helper.SaveToXLSX(single, 42);
            // A single value gives a one-cell sheet.
            Assert.Equal("42", Cells(single, out sheet).Single().Item3);

            var array = Path.Combine(temp, "array.xlsx");
            XLSX_Helper.SaveToXLSX(array, new[] { 3, 4, 5 });
            cells = Cells(array, out sheet);
            // An array is written down column A, one element per row.
            Assert.Equal(new[] { "A1", "A2", "A3" }, cells.Select(c => c.Item1));
            Assert.Equal(new[] { "3", "4", "5" }, cells.Select(c => c.Item3));

            // A path into directories that don't exist surfaces as InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => XLSX_Helper.SaveToXLSX(Path.Combine(temp, "no", "such", "dir.xlsx"), 1));
        }

        [Fact]
        public void RuntimeCheckerReportsReferencesThatCantLoad()
        {
            using (new LabSandbox())
            {
                var logs = PrivovioLabFolders.GetDefaultFolder(PrivovioLabFolders.FolderName.LOG_FOLDER);
                // The day's ErrorLog file is where the checker is expected to report.
                var log = Path.Combine(logs, "ErrorLog_" + DateTime.Now.ToString("yyyyMMdd") + ".log");
                new RuntimeChecker(typeof(RuntimeChecker).Assembly).PerformChecks();
                var end = DateTime.Now.AddSeconds(30);
                // Polls every 100 ms for up to 30 seconds, since the report may reach the log
                // after PerformChecks returns; the read after the loop fails the test if it never
                // appears.
                while (DateTime.Now < end && !(File.Exists(log) && File.ReadAllText(log).Contains("PresentationFramework")))
                    Thread.Sleep(100);
                var text = File.ReadAllText(log);
                Assert.Contains("PresentationFramework", text);
                // The report names PresentationFramework as not loading, and contains neither the
                // phrase "Runtime dependency check" nor System.Threading.Tasks.Extensions.
                Assert.DoesNotContain("Runtime dependency check", text);
                Assert.DoesNotContain("System.Threading.Tasks.Extensions", text);
            }
        }

        [Fact]
        public void RuntimeChecksNameWhatFailed()
        {
            // Must finish without throwing for the image assembly.
            ReferenceChecker.VerifyAllReferencesExistsAndLoadThem(typeof(VMImage).Assembly);
            RuntimeDependencyCheckerOnIppAndMKL.CheckIpp(() => { });
            // A DllNotFoundException from the probe is rethrown as InvalidOperationException with
            // the library name in its message.
            var failure = Assert.Throws<InvalidOperationException>(() => RuntimeDependencyCheckerOnIppAndMKL.CheckIpp(() => { throw new DllNotFoundException("libipp"); }));
            Assert.Contains("libipp", failure.Message);
            // Any other exception from the probe passes through with its own type.
            Assert.Throws<ArgumentException>(() => RuntimeDependencyCheckerOnIppAndMKL.CheckIpp(() => { throw new ArgumentException(); }));

            // Column-major 2x2: {2, 4, 1, 3} is rows (2 1) and (4 3). Pivoting swaps in row 2 (4 >
            // 2), giving L21 = 2/4 = 0.5 and U22 = 1 - 0.5*3 = -0.5; stored column by column this
            // is {4, 0.5, 3, -0.5}, with one-based pivots {2, 2}.
            double[] a = { 2, 4, 1, 3 };
            int[] ipiv = new int[2];
            Assert.Equal(0, IXRANEX.MKL.LAPACK.dgetrf(2, 2, a, ipiv));
            Assert.Equal(new[] { 2, 2 }, ipiv);
            Assert.Equal(new[] { 4, 0.5, 3, -0.5 }, a);
            // An all-ones matrix is singular: after elimination U(2,2) is exactly 0, so the return
            // value is 2, the one-based index of that zero pivot.
            Assert.Equal(2, IXRANEX.MKL.LAPACK.dgetrf(2, 2, new double[] { 1, 1, 1, 1 }, ipiv));
        }

        [Fact]
        public void JobsLogTheirExceptionsAndOthersRun()
        {
            using (new LabSandbox())
            {
                var logs = PrivovioLabFolders.GetDefaultFolder(PrivovioLabFolders.FolderName.LOG_FOLDER);
                bool ran = false;
                // The failing job must not stop the other job from running.
                var failing = Job.Run(() => { throw new InvalidOperationException("job failed"); });
                var other = Job.Run(() => ran = true);
                // Task.WaitAll throws if any task faulted, so true means Job.Run caught the
                // failure and both tasks finished within ten seconds.
                Assert.True(System.Threading.Tasks.Task.WaitAll(new[] { failing, other }, 10000));
                Assert.True(ran);
                // The caught exception's message is written to the day's ErrorLog.
                Assert.Contains("job failed", File.ReadAllText(Path.Combine(logs, "ErrorLog_" + DateTime.Now.ToString("yyyyMMdd") + ".log")));
            }
        }

        public interface IGreeter { string Greet(); }
        public class Hello : IGreeter { public string Greet() { return "hello"; } }
        public class Hi : IGreeter { public string Greet() { return "hi"; } }

        [Fact]
        public void ServiceLocatorResolvesThroughUnity()
        {
            // One unnamed registration and two named ones: the unnamed one is the default, and the
            // named ones are what GetAllInstances is expected to return.
            var container = new UnityContainer();
            container.RegisterType<IGreeter, Hello>();
            container.RegisterType<IGreeter, Hi>("hi");
            container.RegisterType<IGreeter, Hello>("hello");
            // The locator provider is global, so every later ServiceLocator call in the process
            // resolves through this container.
            ServiceLocator.SetLocatorProvider(() => new IXRANEX.Lab.ServiceLocatorProvider(container));
            Assert.Equal("hello", ServiceLocator.Current.GetInstance<IGreeter>().Greet());
            Assert.Equal("hi", ServiceLocator.Current.GetInstance<IGreeter>("hi").Greet());
            // Sorted before comparing, because the order of all-instance results is not part of
            // the check.
            Assert.Equal(new[] { "hello", "hi" }, ServiceLocator.Current.GetAllInstances<IGreeter>().Select(g => g.Greet()).OrderBy(s => s));
            // An interface with no registration gives the locator's ActivationException.
            Assert.Throws<ActivationException>(() => ServiceLocator.Current.GetInstance<IDisposable>());
        }

        /// <summary>
        /// Fixed revision data with both flags true, so the test can tell it apart from the
        /// defaults.
        /// </summary>
        private class TestRevision : IRevisionInfo
        {
            public string Revision { get { return "r42"; } }
            public string RevisionRange { get { return "r1:r42"; } }
            public string RevisionDate { get { return "2026-12-01"; } }
            public bool MixedRevisions { get { return true; } }
            public bool LocalModifications { get { return true; } }
            public string RepositoryURL { get { return "repo"; } }
        }

        [Fact]
        public void VersionInfoReadsTheRevisionInfo()
        {
            // Before any revision info is set, the properties return their own names and
            // MixedRevisions is false.
            Assert.Equal("Revision", VersionInfo.Revision);
            Assert.Equal("RepositoryURL", VersionInfo.RepositoryURL);
            Assert.False(VersionInfo.MixedRevisions);
            VersionInfo.SetRevisionInfo(new TestRevision());
            Assert.Equal("r42", VersionInfo.Revision);
            Assert.Equal("r1:r42", VersionInfo.RevisionRange);
            Assert.Equal("2026-12-01", VersionInfo.RevisionDate);
            Assert.True(VersionInfo.LocalModifications);
            // Once set, the version string ends with the revision in parentheses.
            Assert.EndsWith(" (r42)", VersionInfo.VersionString);
        }

        [Fact]
        public void ErrorHandlerAndAsyncExceptionReport()
        {
            // Argument-null and IPP exceptions count as critical, while an invalid-operation
            // exception does not.
            Assert.True(ErrorHandler.IsCriticalException(new ArgumentNullException("x")));
            Assert.True(ErrorHandler.IsCriticalException(new IXRANEX.IPP.IppException("size")));
            Assert.False(ErrorHandler.IsCriticalException(new InvalidOperationException()));
            var wrapped = new ProtectedFromASyncUnfoldException(new InvalidOperationException("inner text"));
            // The wrapped exception is not kept as InnerException; its text is appended after a
            // row of dashes in ToString instead.
            Assert.Null(wrapped.InnerException);
            Assert.Contains("---------------------System.InvalidOperationException: inner text", wrapped.ToString());
        }

        [Fact]
        public void PluginLoaderFindsMarkedClasses()
        {
            // Takes classes that carry the attribute and implement the interface, so the marked
            // tool is returned and the unmarked one is not.
            var tools = PluginLoader.LoadPlugins(typeof(ApplicationPluginAttribute), typeof(ITestTool)).ToList();
            Assert.Equal(new[] { typeof(CounterTool) }, tools);
            var attribute = (ApplicationPluginAttribute)Attribute.GetCustomAttribute(tools[0], typeof(ApplicationPluginAttribute));
            Assert.Equal("Tools", attribute.Category);
            // The same loader finds the test view transform through its own attribute and
            // interface.
            Assert.Contains(typeof(TestViewTransform), PluginLoader.LoadPlugins(typeof(ViewTransformAttribute), typeof(IViewTransform)));
        }
    }
}
