/*
 * Holds the lab application's settings and moves them to and from XML.
 * LoadOrCreateNewWithErrorBackup wraps Load and falls back to defaults for missing, empty or
 * unreadable files. Filename ties an instance to its file: Save() writes only when it is set, and
 * the finalizer calls Save() with a timestamped fallback. ImageViewPreferences repairs view
 * transform options that arrive without a Type by matching their titles against the built-in
 * transforms and then against plugins.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using IXRANEX.GUI;
using IXRANEX.Serialization;

namespace IXRANEX.Lab
{
    public class ImageViewPreferences
    {
        public ImageReloadOption ImageReloadOption { get; set; }

        /// <summary>
        /// Detects Windows 7 from the OS name PCInfoFetcher reports; when the fetcher throws its
        /// diagnostics exception, the error is logged and printed and the answer falls back to
        /// Environment.OSVersion being 6.1. Other exceptions are not caught.
        /// </summary>
        private static bool WeAreOnWin7()
        {
            IXRANEX.Diagnostics.PCInfoFetcher fetcher = new IXRANEX.Diagnostics.PCInfoFetcher();
            try
            {
                string osName = fetcher.GetOSName();
                if (osName.Contains("Windows 7"))
                    return true;
            } catch (IXRANEX.Diagnostics.VMDiagnosticsException e)
            {
                PrivovioLabLogHandler.LogExceptionToErrorLog(e);
                System.Console.WriteLine("Error: {0}", e.Message);
                if (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 1)
                    return true;
            }
            return false;
        }

        public static GUI.ViewTransformOption GetGrayscaleViewTransformOption()
        {
            return GUI.ViewTransformOption.From<Image.ViewTransforms.MonoBand.GrayScaleViewTransform>();
        }
        public static GUI.ViewTransformOption GetRGBViewTransformOption()
        {
            return GUI.ViewTransformOption.From<Image.ViewTransforms.MultiBand.RGBCommonScaleViewTransform>();
        }
        public static GUI.ViewTransformOption Get_sRGBViewTransformOption()
        {
            return GUI.ViewTransformOption.From<Image.ViewTransforms.MultiBand.SRGBViewTransform>();
        }

        /// <summary>
        /// Yields the grayscale, RGB common scale and sRGB options in that order, calling their
        /// getters anew on each enumeration.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<ViewTransformOption> DefaultOptions()
        {
            yield return GetGrayscaleViewTransformOption();
            yield return GetRGBViewTransformOption();
            yield return Get_sRGBViewTransformOption();
        }

        /// <summary>
        /// First built-in option whose Title equals the given title, or null when none does.
        /// </summary>
        private static ViewTransformOption GetDefaultViewTransformOptionFromName(string title)
        {
            return DefaultOptions().FirstOrDefault(v => v.Title == title);
        }

        /// <summary>
        /// Only an option without a Type is repaired, by its Title: built-in options are tried
        /// first, then plugins. Null input, or an option that already has a Type, returns null,
        /// which makes the setters keep the given value.
        /// </summary>
        private ViewTransformOption CheckViewTransform(ViewTransformOption oldViewTransform)
        {
            if (oldViewTransform != null && oldViewTransform.Type == null)
                return GetDefaultViewTransformOptionFromName(oldViewTransform.Title) ??
                       GetAnyViewtransformOptionFromName(oldViewTransform.Title);
            return null;
        }

        private static ViewTransformOption GetAnyViewtransformOptionFromName(string title)
        {
            // Asks PluginLoader for the types tied to ViewTransformAttribute and IViewTransform on
            // every call and wraps the first whose attribute Title matches.
            return ViewTransformOption.From(Plugins.PluginLoader.LoadPlugins(typeof(ViewTransformAttribute), typeof(Image.ViewTransforms.IViewTransform))
                .FirstOrDefault(t => ViewTransformAttribute.GetFromType(t).Title == title));
        }

        /// <summary>
        /// Defaults for a fresh instance: grayscale for byte and float images, RGB common scale for
        /// byte RGB images; the setters replace them when values are assigned.
        /// </summary>
        private ViewTransformOption defaultViewTransformByte = GetGrayscaleViewTransformOption();
        private ViewTransformOption defaultViewTransformFloat = GetGrayscaleViewTransformOption();
        private ViewTransformOption defaultViewTransformByteRGB = GetRGBViewTransformOption();

        public GUI.ViewTransformOption DefaultViewTransformByte
        {
            get => defaultViewTransformByte;
            set
            {
                // Example: a value whose Title matches the sRGB option but whose Type is null is
                // replaced by a fresh built-in sRGB option, while a value that has a Type is
                // stored as given.
                defaultViewTransformByte = CheckViewTransform(value);
                if (defaultViewTransformByte == null)
                    defaultViewTransformByte = value;
            }
        }
        public GUI.ViewTransformOption DefaultViewTransformFloat
        {
            get => defaultViewTransformFloat;
            set
            {
                defaultViewTransformFloat = CheckViewTransform(value);
                if (defaultViewTransformFloat == null)
                    defaultViewTransformFloat = value;
            }
        }
        public GUI.ViewTransformOption DefaultViewTransformByteRGB
        {
            get => defaultViewTransformByteRGB;
            set
            {
                defaultViewTransformByteRGB = CheckViewTransform(value);
                if (defaultViewTransformByteRGB == null)
                    defaultViewTransformByteRGB = value;
            }
        }

        public bool ShowCorrectedImagesAs_sRGB { get; set; } = true;
        /// <summary>
        /// Evaluated for each new instance, so every construction queries the OS; a value read from
        /// a settings file then overwrites it.
        /// </summary>
        public Boolean EnableWindows7LayerWorkaround { get; set; } = WeAreOnWin7();
        public bool MarkSaturatedPixelsInImages { get; set; } = true;
    }

    /// <summary>
    /// XmlSerializer writes and reads its public read/write properties; Filename is kept out of the
    /// file and is set by Load, Save(string) and LoadOrCreateNewWithErrorBackup.
    /// </summary>
    public class LabConfiguration
    {
        /// <summary>
        /// If the available diskspace on same disk as the setup file or session folder, then save is not allowed
        /// </summary>
        private const int _sessionDefaultMinimumFreeDiskSpaceInMegabytesForSavingImages = 1024;
        /// <summary>
        /// The three defaults are in megabytes, as their names state: 1024 for images, 100 for
        /// results and 10 for device configuration or setup; they only seed the public properties
        /// below, which a loaded file may change.
        /// </summary>
        private const int _sessionDefaultMinimumFreeDiskSpaceInMegabytesForSavingResults = 100;
        private const int _sessionDefaultMinimumFreeDiskSpaceInMegabytesForSavingDeviceConfigOrSetup = 10;

        [XmlIgnore]
        public string Filename { get; set; }

        public bool WarnAboutPowerPlan { get; set; } = true;
        public bool DebugMode { get; set; }

        /// <summary>
        /// Changes the order of saturation-unmasking in stages so Ref-2600 kalibration pictures are saturated
        /// </summary>
        public bool MaskOutSaturatedPixels { get; set; }

        // ImageView
        public ImageViewPreferences ImageView { get; set; } = new ImageViewPreferences();

        public bool AskUserWhenClosing { get; set; }
        public int SC_CheckConnectionTimeoutOverwrite { get; set; } = -1;
        public CommunicationToPrivovioServerOption CommunicationToPrivovioServerAcceptedByUser { get; set; }
        public string TimeOfTelemetryAccept { get; set; }
        public string VersionOfTelemetryAccept { get; set; }
        public string UserFolder { get; set; }
        public int SessionMinimumFreeDiskSpaceForSavingImages { get; set; } = _sessionDefaultMinimumFreeDiskSpaceInMegabytesForSavingImages;
        public int SessionMinimumFreeDiskSpaceForSavingResults { get; set; } = _sessionDefaultMinimumFreeDiskSpaceInMegabytesForSavingResults;
        public int MinimumFreeDiskSpaceForSavingDeviceConfigOrSetup { get; set; } = _sessionDefaultMinimumFreeDiskSpaceInMegabytesForSavingDeviceConfigOrSetup;

        // Determines if embedding resulting calibrated images in output primitives
        public bool EmbeddPrimitivesInImages { get; set; } = true;

        public bool StartWithConsoleOpen { get; set; }

        /// <summary>
        /// The finalizer saves the settings automatically. It does nothing while Filename is null
        /// or empty. If the save throws IOException or is denied, it writes a side copy named like
        /// "settings.xml.SaveIssue_2020_Mar_05_143000"; if that fails too, the settings are lost.
        /// </summary>
        ~LabConfiguration()
        {
            try
            {
                Save();
            } catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                try
                {
                    // Save(string) sets Filename only after writing succeeds, so Filename takes
                    // the side copy's name only if this fallback save works.
                    Save(Filename + ".SaveIssue_" + DateTime.Now.ToString("yyyy_MMM_dd_HHmmss"));
                } catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    // Nothing is left to try, and an exception here would end the process.
                }
            }
        }

        public string[] EnabledApplicationTools { get; set; }

        public static LabConfiguration LoadOrCreateNewWithErrorBackup(string labConfigurationFilename)
        {
            LabConfiguration labConfiguration = null;
            Boolean createNew = false;
            var labConfigurationFI = new FileInfo(labConfigurationFilename);
            // Outcomes: no file gives a new instance; a zero-length file, or any exception from
            // Load, gives a new instance after the file is copied aside; otherwise the loaded
            // instance is returned.
            if (labConfigurationFI.Exists)
            {
                if (labConfigurationFI.Length == 0)
                    createNew = true;
                else
                {
                    try
                    {
                        labConfiguration = Load(labConfigurationFilename);
                    } catch (Exception)
                    {
                        createNew = true;
                    }
                }
                // The bad file is copied, not moved, to the name plus ".Invalid_" and a
                // yyyy_MMM_dd_HHmmss timestamp; File.Copy does not overwrite, so an existing copy
                // with the same name throws out of this method.
                if (createNew)
                    System.IO.File.Copy(labConfigurationFilename,
                        labConfigurationFilename + ".Invalid_" + DateTime.Now.ToString("yyyy_MMM_dd_HHmmss"));
            }
            else
            {
                createNew = true;
            }
            if (createNew)
            {
                // The new instance keeps the original file name, so its next save overwrites the
                // invalid file whose copy was kept.
                labConfiguration = new LabConfiguration { Filename = labConfigurationFilename };
            }
            return labConfiguration;
        }

        public static LabConfiguration Load(string filename)
        {
            var xmlSerializer = new XmlSerializer(typeof(LabConfiguration));
            using (var fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                // DTD processing is prohibited and no resolver is set, so the reader fetches no
                // external resources; malformed XML throws to the caller.
                XmlReader reader = new XmlTextReader(fs) { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                var labConfiguration = xmlSerializer.Deserialize(reader) as LabConfiguration;
                // Filename is not part of the XML, so it is restored from the path that was read.
                if (labConfiguration != null) labConfiguration.Filename = filename;

                return labConfiguration;
            }
        }

        public void Save(string filename)
        {
            SettingsIO<LabConfiguration>.Save(this, filename);
            Filename = filename;
        }

        /// <summary>
        /// Not held by this object: both accessors go to the UsageManager singleton, so saving
        /// writes the shared instance and loading replaces it.
        /// </summary>
        public UsageManager RecentlyUsedManager
        {
            get { return UsageManager.GetInstance(); }
            set { UsageManager.SetInstance(value); }
        }

        public BlobtoolOSIntegrationMode BlobtoolOSIntegrationMode { get; set; }

        public void Save()
        {
            if (Filename != null && Filename.Length > 0)
            {
                Save(Filename);
            }
        }
    }
}
