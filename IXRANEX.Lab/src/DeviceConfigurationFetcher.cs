using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IXRANEX.Progress;
using IXRANEX.Services.Instrument;

namespace IXRANEX.Lab
{
    public static class DeviceConfigurationFetcher
    {
        /// <summary>
        /// The returned device and configLoadedOK are decided only by the branch below that matches
        /// where the file exists. The result is null whenever no configuration could be loaded from
        /// disk.
        /// </summary>
        public static IFetchableDeviceConfiguration GetDeviceConfigurationFromDiskOrServer<T>(string deviceTitle, string instrumentSerialNumber, out bool configLoadedOK) where T : IFetchableDeviceConfiguration, new()
        {
            // having the Device creation done here is a hack since the device might not be a Privovio Lab device. We should get the device-creation done somewhere else when we support other devices.


            // ---------------------------------------------------------------------------------------Check if the Device configuration is on disk 
            FileInfo deviceConfigurationFileInfo;
            // A zero-length file on disk counts as absent, so the server copy gets downloaded over
            // it.
            var configFileExistOnDisk = CheckDeviceConfigurationOnDisk(deviceTitle, out deviceConfigurationFileInfo);

            // ---------------------------------------------------------------------------------------attempt to get Device configuration from server
            UpdateInitializationProgress("Get device configuration from instrument web server");

           
            DateTime? configFileLastRevDateTime = null;
            
            // Attempt to set services and instrument settings from local configuration if exists
            IFetchableDeviceConfiguration imageDevice = null;
            // Any local configuration is loaded first only to hand its web service settings to
            // VMLabObjectStorage before the server is queried below. The loaded object is then
            // dropped.
            if (configFileExistOnDisk)                                                  
            {
                imageDevice = LoadDeviceConfigurationFileFromDisk<T>(deviceTitle, out configLoadedOK);
                if (configLoadedOK)
                    if (imageDevice?.InstrumentWebServiceSettings != null)
                    {
                        // Store web instrument web service settings and webpage in global instrument settings
                        // Data within this setting will be used latter to allow us the users to define 
                        // global instrument web service and webpage for all recipes without the need
                        // to specify device specific url and webpage.
                        VMLabObjectStorage.Settings = imageDevice.InstrumentWebServiceSettings;
                        imageDevice = null;     
                    }
            }
            // The serial number must be set before the server calls that follow.
            VMLabObjectStorage.SerialNumber = instrumentSerialNumber;
            // The server file name is deviceTitle plus ".config", the same name DeviceConfigName
            // uses on disk.
            var fileInputStream = GetDeviceConfigFromServer(deviceTitle + ".config", out configFileLastRevDateTime);
            var configFileExistOnServer = (fileInputStream != null && fileInputStream.Length > 0);
            // Reset so that the early disk load above cannot leak into the result.
            imageDevice = null;
            configLoadedOK = false;

            // ------------------------------------------------------------------------------- configuration file is not on Disk or on Server -> Something has gone wrong. 
            if (!configFileExistOnDisk && !configFileExistOnServer)
            {
                configLoadedOK = false;
                UpdateInitializationProgress("No valid device configuration");
                return null;
            }
            else
            // ------------------------------------------------------------------------------- Configuration file exist on Server but not on Disk -> Download from Server and load from Disk.
            if (!configFileExistOnDisk & configFileExistOnServer) // store on disk and move on to load from local
            {
                UpdateInitializationProgress("Loading device configuration from instrument web server");
                bool saveOK = SaveDeviceConfigurationFileToDisk(deviceTitle, fileInputStream);
                if (saveOK) // could do some checks on Device data loaded from disk          
                    imageDevice = LoadDeviceConfigurationFileFromDisk<T>(deviceTitle, out configLoadedOK);
                UpdateInitializationProgress("Device configuration loaded from instrument web server");
            }
            else 
            // ------------------------------------------------------------------------------- Configuration file exist on Disk but not on Server -> Load from Disk and Upload to Server.
            if (configFileExistOnDisk && !configFileExistOnServer) // no config on server, upload local
            {
                UpdateInitializationProgress("Loading device configuration from disk");
                imageDevice = LoadDeviceConfigurationFileFromDisk<T>(deviceTitle, out configLoadedOK);
                UpdateInitializationProgress("Device configuration loaded from disk");

                UpdateInitializationProgress("Uploading device configuration from disk to the instrument web service.");
                // The local write time is sent with the upload and acts as the server revision
                // time.
                InstrumentWebServiceResult res = VMLabObjectStorage.StoreFile(deviceConfigurationFileInfo.FullName, deviceConfigurationFileInfo.LastWriteTimeUtc);
                if (res.Success)
                    UpdateInitializationProgress("Device configuration successfully uploaded from disk to the instrument web service.");
                else
                    UpdateInitializationProgress($"Device configuration failed to upload from disk to the instrument web service. Error is:\r\n\"{res.ErrorMessage}\"");
            }
            else 
            // ------------------------------------------------------------------------------- Configuration file exist on both Disk and Server -> Compare the two for validation.
            if (configFileExistOnDisk & configFileExistOnServer)
            {
                // ---------------------------------------------------------------------------------------Do string compares between server and local copy of file  
                var diskConfig = File.ReadAllText(deviceConfigurationFileInfo.FullName);		
			    // The server text is fetched again by file name for a string comparison. The
			    // stream from above is kept for a possible save.
			    var serverConfig = VMLabObjectStorage.GetFileAsString(deviceConfigurationFileInfo.Name);		
                // There is a configfile on the server
                if (serverConfig != null)
                {
                    var configsMatch = string.Equals(serverConfig, diskConfig); 

                    if (!configsMatch)
                    {
                        // A null server revision time makes this comparison false, so an unknown
                        // server date takes the local-is-modified path.
                        var serverConfigIsNewer = configFileLastRevDateTime > deviceConfigurationFileInfo.LastWriteTimeUtc;
                        if (serverConfigIsNewer)
                        {
                            DialogResult dr = MessageBox.Show(
                                "A new configuration file for your imaging device [" + instrumentSerialNumber + "] is available from web server.\n" +
                                "Do you wish to download and use the new configuration?",
                                "New device configuration available",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question);
                            if (dr == DialogResult.Yes)
                            {
                                // The backup name has second precision and the month is
                                // abbreviated using the current culture. File.Copy throws if a
                                // backup with the same name already exists.
                                var configName = DeviceConfigName(deviceTitle);
                                UpdateInitializationProgress("Backing up old device configuration: " + configName);
                                File.Copy(configName, configName + ".Backup_" + DateTime.Now.ToString("yyyy_MMM_dd_HHmmss"));
                                UpdateInitializationProgress("Loading device configuration from instrument web server");
                                bool saveOK = SaveDeviceConfigurationFileToDisk(deviceTitle, fileInputStream);
                                if(!saveOK)
                                {
                                    MessageBox.Show("Downloading of new device configuration file from web server failed.\nLoading device configuration file from disk instead.",
                                        "Downloading new configuration failed.",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Asterisk);
                                }
                            }
                            // This runs whether the user answered Yes or No. After a successful
                            // save it reads the downloaded file, otherwise the unchanged local
                            // one.
                            imageDevice = LoadDeviceConfigurationFileFromDisk<T>(deviceTitle, out configLoadedOK);
                            UpdateInitializationProgress("Device configuration loaded");
                        }
                        else
                        {
                            UpdateInitializationProgress("Loading device configuration from disk");
                            imageDevice = LoadDeviceConfigurationFileFromDisk<T>(deviceTitle, out configLoadedOK);
                            UpdateInitializationProgress("Device configuration loaded from disk");
                            // The local copy is loaded before asking, so declining the upload
                            // still yields a loaded device.
                            DialogResult dr = MessageBox.Show("The local configuration file for your imaging device [" + instrumentSerialNumber + "] has been modified.\n" +
                                "Press Yes to upload to the web server, or No to continue.",
                                "Local device configuration file modified",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question);
                            if (dr == DialogResult.Yes)
                            {
                                // upload configuration to web service
                                UpdateInitializationProgress("Uploading the modified device configuration from disk to the instrument web service.");
                                var res = VMLabObjectStorage.StoreFile(deviceConfigurationFileInfo.FullName, deviceConfigurationFileInfo.LastWriteTimeUtc);
                                if (res.Success)
                                    UpdateInitializationProgress("Device configuration successfully uploaded from disk to the instrument web service.");
                                else
                                    UpdateInitializationProgress($"Device configuration failed to upload from disk to the instrument web service. Error message is:\r\n\"{res.ErrorMessage}\"");
                            }
                        }
                    }
                    else // configs match -> load local config
                    {
                        UpdateInitializationProgress("Loading device configuration from disk");
                        imageDevice = LoadDeviceConfigurationFileFromDisk<T>(deviceTitle, out configLoadedOK);
                        UpdateInitializationProgress("Device configuration loaded from disk");
                    }
                }
                else
                { 
                   UpdateInitializationProgress($"failed to receive instrument config file from the instrument web service."); 
                   imageDevice = LoadDeviceConfigurationFileFromDisk<T>(deviceTitle, out configLoadedOK);
                }
            }
            else
                throw new NotSupportedException("Unsupported combination of configDiskFileValid and configServerFileValid.");

            // Store web instrument web service settings and webpage in global instrument settings
            // Data within this setting will be used latter to allow us the users to define 
            // global instrument web service and webpage for all recipes without the need
            // to specify device specific url and webpage.
            if (imageDevice?.InstrumentWebServiceSettings != null)
            {
                VMLabObjectStorage.Settings = imageDevice.InstrumentWebServiceSettings;
            }
            return imageDevice;
        }

        // Standard device configuration read and write.

        public static string DeviceFolder(string deviceTitle)
        {
            return Path.Combine(PrivovioLabFolders.ImagingDeviceFolder, deviceTitle);
        }

        public static string DeviceConfigName(string deviceTitle)
        {
            return Path.Combine(DeviceFolder(deviceTitle), deviceTitle + ".config");
        }

        /// <summary>
        /// deviceConfigurationFileInfo is non-null only when true is returned. A null title always
        /// gives false.
        /// </summary>
        public static bool CheckDeviceConfigurationOnDisk(string deviceTitle, out FileInfo deviceConfigurationFileInfo)
        {
            deviceConfigurationFileInfo = null;
            if (deviceTitle != null)
            {
                var fileInfo = new FileInfo(DeviceConfigName(deviceTitle));
                if (fileInfo.Exists && fileInfo.Length > 0)
                {
                    deviceConfigurationFileInfo = fileInfo;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Progress goes both to the console and to the shared progress display.
        /// </summary>
        private static void UpdateInitializationProgress(string msg)
        {
            Console.WriteLine(msg);
            IXRANEX.Progress.Progress.Update(msg, 1, 0);
       }

        /// <summary>
        /// configLoadedOK is set once the file exists and LoadFromFile returns, whatever it
        /// returns. The result is LoadFromFile's return value, not the new T itself.
        /// </summary>
        public static IFetchableDeviceConfiguration LoadDeviceConfigurationFileFromDisk<T>(string deviceTitle, out bool configLoadedOK) where T : IFetchableDeviceConfiguration, new()
        {
            if (deviceTitle != null)
            {
                if (File.Exists(DeviceConfigName(deviceTitle)))
                {
                    var device = new T();
                    var d = device.LoadFromFile(DeviceConfigName(deviceTitle));
                    configLoadedOK = true;
                    return d;
                }
            }
            configLoadedOK = false;
            return null;
        }
        /// <summary>
        /// The revision time is read before the content, so the two are separate server calls.
        /// </summary>
        private static MemoryStream GetDeviceConfigFromServer(string filename, out DateTime? lastRevDateTime)
        {
            if (string.IsNullOrEmpty(filename)) throw new ArgumentNullException(nameof(filename));

            lastRevDateTime = VMLabObjectStorage.GetFileLastRevisionDateTime(filename);

            var fileInputStream = VMLabObjectStorage.GetFileAsMemoryStream(filename);

            return fileInputStream;
        }

        /// <summary>
        /// Throws on an empty title or an empty stream. Otherwise returns true, and write errors
        /// surface as exceptions.
        /// </summary>
        public static bool SaveDeviceConfigurationFileToDisk(string deviceTitle, MemoryStream instrumentConfig)
        {
            if (string.IsNullOrEmpty(deviceTitle)) throw new ArgumentNullException(nameof(deviceTitle));                                        
            if (instrumentConfig == null ||  instrumentConfig.Length == 0) throw new ArgumentNullException(nameof(instrumentConfig));


            var dirPath = Path.Combine(PrivovioLabFolders.ImagingDeviceFolder, deviceTitle);
            // CreateDirectory does nothing if the folder already exists.
            Directory.CreateDirectory(dirPath);

            byte[] buffer = new byte[instrumentConfig.Length];
            // Rewind first, because the stream's position may not be at the start.
            instrumentConfig.Seek(0, SeekOrigin.Begin);
            instrumentConfig.Read(buffer, 0, buffer.Length);
            if (buffer != null) FileManager.GenerateFile(DeviceConfigName(deviceTitle), buffer);
            return true;
        }
    }
}
