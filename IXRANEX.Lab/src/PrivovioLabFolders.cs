using System;
using System.Collections.Generic;
using System.IO;

namespace IXRANEX.Lab
{
    /// <summary>
    /// Folders used by the Lab program.
    /// Use always this class when saving or loading user files.
    /// </summary>
    public static class PrivovioLabFolders
    {
        /// <summary>
        /// The same file name is used for the old config location under DefaultUserFolder and for
        /// the new one under UserLocalFolder, so changing it breaks the migration.
        /// </summary>
        public static string LabConfigurationFileName => "PrivovioLab.config";

        /// <summary>Event raised when the base user folder is changed.</summary>
        public static event Action UserFolderChanged;

        /// <summary>
        /// Enum with different user folder names, when creating new folders, add a new folder at the end.
        /// </summary>
        public enum FolderName
        {
            /// <summary>
            /// Every member must also get an entry in the dictionary built in SetupFolders, because
            /// GetDefaultFolder looks names up only through that provider.
            /// </summary>
            APP_FOLDER,
            IMAGINGDEVICE_FOLDER,
            USER_FOLDER,
            EXCEPTION_FOLDER,
            BLOB_FOLDER,
            CLASSIFICATION_MODELS,
            CLASSIFICATION_RESULTS,
            CLASSIFIERS,
            FEATURE_SET_FOLDER,
            IMAGE_FOLDER,
            KERNELS,
            LOG_FOLDER,
            MSI_LIBRARY,
            ROI_SET_FOLDER,
            WORKSPACES_FOLDER,
            SESSION_RECIPES,
            SESSION_CONFIGURATIONS,
            SESSION_RESULTS,
            SESSION_MODELS,
            USER_LOCAL,
            VIDEO_FOLDER
        };

        /// <summary>Holds a dictionaly with default folders.</summary>
        private static FoldernameProvider<FolderName> _foldernameProvider;
        /// <summary>Method that makes sure folder structure is created.</summary>
        private static void EnsureFolderSetup()
        {
            // The folder setup runs lazily on the first lookup. After that it runs again only when
            // ChangeUserFolder rebuilds the provider.
            if(_foldernameProvider == null)
            {
                SetupFolders();
            }
        }

        /// <summary>
        /// A null argument means the default user folder. ChangeUserFolder passes only folders it
        /// has already checked exist.
        /// </summary>
        private static void SetupFolders(string userFolder = null)
        {
            // Only USER_FOLDER and the folders derived from it follow this path. App, UserLocal,
            // Workspaces, Logs and Exceptions always stay under the fixed default or app folders.
            var userFolderPath = userFolder ?? DefaultUserFolder;
            // Check if the UserLocal is already created.
            if (!Directory.Exists(UserLocalFolder))
            {
                // If first time lab has been opened, after it has been an update.
                // Create the folder and move files to the new location
                Directory.CreateDirectory(UserLocalFolder);
                // The existence of UserLocal marks the migration as done, so these moves run at
                // most once per user profile. If a move is interrupted, it is not retried.
                Directory.CreateDirectory(WorkspacesFolder);
                // The log folder has to exist before the moves below, because DirectoryMove writes
                // its failures to the error log inside this folder.
                Directory.CreateDirectory(LogFolder);

                // Move stuff from old Workspace folder to new one
                var sourceworkspacePath = Path.GetFullPath(Path.Combine(DefaultUserFolder, "Workspaces"));
                // This copies from the old Workspaces folder under DefaultUserFolder into
                // UserLocal\Workspaces. If the old folder is missing, DirectoryMove simply
                // returns.
                DirectoryMove(sourceworkspacePath, WorkspacesFolder, true);

                // Move stuff from old Log folder to new one
                var sourceLogPath = Path.GetFullPath(Path.Combine(DefaultUserFolder, "Logs"));
                DirectoryMove(sourceLogPath, LogFolder, true);

                // Move config file from old location to new location
                var sourceConfigPath = Path.Combine(DefaultUserFolder, LabConfigurationFileName);
                // UserLocal was just created above, so the destination is normally absent.
                // File.Move throws if a file already exists there.
                var destConfigPath = Path.Combine(UserLocalFolder, LabConfigurationFileName);
                // On a fresh install there is no old config file, so nothing is moved.
                if (File.Exists(sourceConfigPath))
                {
                    File.Move(sourceConfigPath, destConfigPath);
                }
            }

            // Each call replaces the whole provider, so a folder change takes effect for every
            // later GetDefaultFolder call.
            _foldernameProvider =
                new FoldernameProvider<FolderName>(
                    new Dictionary<FolderName, string>
                    {
                        { FolderName.APP_FOLDER, AppFolder },
                        { FolderName.IMAGINGDEVICE_FOLDER, Path.GetFullPath(Path.Combine(AppFolder, "ImagingDevices"))},
                        { FolderName.USER_FOLDER, userFolderPath },
                        { FolderName.EXCEPTION_FOLDER, ExceptionsFolder },
                        { FolderName.BLOB_FOLDER, Path.GetFullPath(Path.Combine(userFolderPath, "Blobs"))},
                        { FolderName.CLASSIFICATION_MODELS, Path.GetFullPath(Path.Combine(userFolderPath, "ClassificationModels"))},
                        { FolderName.CLASSIFICATION_RESULTS, Path.GetFullPath(Path.Combine(userFolderPath, "ClassificationResults"))},
                        { FolderName.CLASSIFIERS, Path.GetFullPath(Path.Combine(userFolderPath, "Classifiers"))},
                        { FolderName.FEATURE_SET_FOLDER, Path.GetFullPath(Path.Combine(userFolderPath, "FeatureSets")) },
                        { FolderName.IMAGE_FOLDER, Path.GetFullPath(Path.Combine(userFolderPath, "Images")) },
                        { FolderName.KERNELS, Path.GetFullPath(Path.Combine(userFolderPath, "Kernels")) },
                        { FolderName.LOG_FOLDER, LogFolder },
                        { FolderName.MSI_LIBRARY, Path.GetFullPath(Path.Combine(userFolderPath, "MSILibrary")) },
                        { FolderName.ROI_SET_FOLDER, Path.GetFullPath(Path.Combine(userFolderPath, "RoiSet"))},
                        { FolderName.WORKSPACES_FOLDER, WorkspacesFolder},
                        { FolderName.SESSION_RECIPES, Path.GetFullPath(Path.Combine(userFolderPath, @"Session\Recipes")) },
                        { FolderName.SESSION_CONFIGURATIONS, Path.GetFullPath(Path.Combine(userFolderPath, @"Session\Configurations")) },
                        { FolderName.SESSION_RESULTS, Path.GetFullPath(Path.Combine(userFolderPath, @"Session\Results")) },
                        { FolderName.SESSION_MODELS, Path.GetFullPath(Path.Combine(userFolderPath, @"Session\Models")) },
                        { FolderName.USER_LOCAL, UserLocalFolder },
                        { FolderName.VIDEO_FOLDER, Path.GetFullPath(Path.Combine(userFolderPath, "Video"))}, 
                    }, true);
        }
        
        /// <summary>
        /// Method that moves files and folders.
        /// </summary>
        /// <param name="sourceDirName">The path to the directory to copy from.</param>
        /// <param name="destDirName">The path to the directory to create.</param>
        /// <param name="copySubDirs">Set to <c>true</c> to copy the sub folders in source folder.</param>
        /// <remarks>
        /// Removes the files and folders if possible and prints an error to console if it could not be removed.
        /// </remarks>
        private static void DirectoryMove(string sourceDirName, string destDirName, bool copySubDirs)
        {
            // Moves by copying each file and then deleting it. A file whose copy fails stays at
            // the source and is never deleted.
            var dir = new DirectoryInfo(sourceDirName);

            // If the source directory does not exist, just return
            if (!dir.Exists)
            {
                // A missing source is the normal case on a fresh install, not an error.
                return;
            }

            // Get the subdirectories for the specified directory.
            var dirs = dir.GetDirectories();


            // If the destination directory doesn't exist, create it.       
            if (!Directory.Exists(destDirName))
            {
                // Needed for recursive calls, where the destination subfolder does not exist yet.
                Directory.CreateDirectory(destDirName);
            }

            // Get the files in the directory and copy them to the new location.
            var files = dir.GetFiles();
            foreach (var file in files)
            {

                var temppath = Path.Combine(destDirName, file.Name);
                try
                {
                    // Overwrite is false. If a file with the same name already exists at the
                    // destination, the copy throws and the source file is kept.
                    file.CopyTo(temppath, false);
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Could not copy file {file.FullName} and hence ignored.");
                    PrivovioLabLogHandler.LogExceptionToErrorLog(ex);
                    // Skips the delete so a file that could not be copied is not lost.
                    continue;
                }

                try
                {
                    file.Delete();
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Could not remove file {file.FullName}. Close PrivovioLab and remove it manually.");
                    PrivovioLabLogHandler.LogExceptionToErrorLog(ex);
                }
            }

            // If copying subdirectories, copy them and their contents to new location. 
            if (copySubDirs)
            {
                foreach (var subdir in dirs)
                {
                    var temppath = Path.Combine(destDirName, subdir.Name);
                    // Recursion moves the subfolder's contents and then removes the subfolder
                    // itself once it is empty.
                    DirectoryMove(subdir.FullName, temppath, copySubDirs);
                }
            }

            // Try removing the source directory
            try
            {
                // This also fails while any file or subfolder is still left. The error is logged
                // and the migration continues.
                dir.Delete();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Could not remove legacy directory {dir}. Close PrivovioLab and remove it manually.");
                PrivovioLabLogHandler.LogExceptionToErrorLog(ex);
            }
        }

        public static string VideoFolder => GetDefaultFolder(FolderName.VIDEO_FOLDER);

        /// <summary>Changes user folder</summary>
        /// <returns>True or False depending on if change was succesful or not.</returns>
        public static bool ChangeUserFolder(string directory)
        {
            // A null or missing folder leaves the current layout unchanged and raises no event.
            if (directory != null && Directory.Exists(directory))
            {
                // The provider is rebuilt before the event is raised, so handlers already see the
                // new paths.
                SetupFolders(directory);
                UserFolderChanged?.Invoke();
                return true;
            }

            return false;
        }

        public static string UserFolder => GetDefaultFolder(FolderName.USER_FOLDER);

        /// <summary>
        /// This is built from DefaultUserFolder, not from USER_FOLDER, so ChangeUserFolder never
        /// relocates UserLocal, Workspaces or Logs.
        /// </summary>
        public static string UserLocalFolder => Path.GetFullPath(Path.Combine(DefaultUserFolder, "UserLocal"));
        
        public static string WorkspacesFolder => Path.GetFullPath(Path.Combine(UserLocalFolder, "Workspaces"));
        
        /// <summary>
        /// This is computed directly and never goes through the provider. Logging from inside
        /// SetupFolders therefore cannot trigger EnsureFolderSetup again.
        /// </summary>
        public static string LogFolder => Path.GetFullPath(Path.Combine(UserLocalFolder, "Logs"));

        /// <summary>
        /// Exceptions sits inside the log folder. Nothing shown here creates it.
        /// </summary>
        public static string ExceptionsFolder => Path.GetFullPath(Path.Combine(LogFolder, "Exceptions"));
        
        public static string ROISetFolder => GetDefaultFolder(FolderName.ROI_SET_FOLDER);

        public static string MSILibrary => GetDefaultFolder(FolderName.MSI_LIBRARY);
        
        /// <summary>
        /// Gets the path of the default folder.
        /// </summary>
        /// <param name="foldername"></param>
        /// <returns>System.String.</returns>
        public static string GetDefaultFolder(FolderName foldername)
        {
            // The provider can be null before the first lookup, so it is built on demand here.
            EnsureFolderSetup();
            return _foldernameProvider.GetDefaultFolder(foldername);
        }
        
        #region Source Folders
        /// <summary>
        /// Gets the application executable folder.
        /// </summary>
        public static string AppFolder => Path.GetFullPath(Path.Combine(PrivovioCommonFolders.AppFolder, "PrivovioLab"));

        /// <summary>
        /// Gets the imaging device folder.
        /// </summary>
        public static string ImagingDeviceFolder => GetDefaultFolder(FolderName.IMAGINGDEVICE_FOLDER);

        /// <summary>
        /// Gets the default user folder.
        /// </summary>
        public static string DefaultUserFolder => Path.GetFullPath(Path.Combine(PrivovioCommonFolders.UserFolder, "PrivovioLab"));
        #endregion
    }
}
