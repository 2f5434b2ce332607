/*
 * Main checks its argument and builds a form whose status strip listens to the static progress
 * event. All the work runs inside the form's Shown handler, on the UI thread. Closing the form
 * there makes Application.Run return, after which the listener is removed. Run fills a three-band
 * float image, renders each view transform to a PNG while reporting progress, saves the titles and
 * file names as a workbook, and then saves a configuration. Render chooses the bitmap call by
 * which interface the view implements.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IXRANEX.GUI;
using IXRANEX.Image;
using IXRANEX.Image.NaturalColorConversion;
using IXRANEX.Image.ViewTransforms;
using IXRANEX.Lab;
using IXRANEX.Progress;

namespace IXRANEX.Example
{
    /// <summary>
    /// Shows how a program joins the three libraries: it renders every view of a small image it
    /// makes, writes the views' titles to a workbook and saves a lab configuration, all into the
    /// folder given as its one argument, while a status strip shows the progress.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            // A wrong argument count returns 1 before any folder or form is made.
            if (args.Length != 1)
            {
                Console.WriteLine("Usage: Example.exe OUTDIR");
                return 1;
            }
            // CreateDirectory also returns a folder that already exists, so it is reused; FullName
            // gives the absolute path printed for each written file.
            var outDir = Directory.CreateDirectory(args[0]).FullName;
            // The first folder lookup sets up the lab's folders, the log folder among them.
            Console.WriteLine("Logs in " + PrivovioLabFolders.GetDefaultFolder(PrivovioLabFolders.FolderName.LOG_FOLDER));

            var form = new Form { Text = "IXRANEX example", ClientSize = new System.Drawing.Size(400, 60) };
            var strip = new ThreadedStatusStrip { ProgressDisplayMode = ProgressDisplayMode.Single };
            form.Controls.Add(strip);
            // The handler is kept in a variable so that the same delegate can be unsubscribed once
            // the form has closed.
            EventHandler<ProgressEventArgs> showProgress = strip.ProgressUpdate;
            Progress.Progress.ProgressUpdated += showProgress;
            // Shown fires once the form is displayed; the rendering then blocks this handler until
            // Run returns, and closing the form is what ends Application.Run.
            form.Shown += (sender, e) =>
            {
                strip.ProgressShow("Rendering views", "Example", false);
                Run(outDir);
                strip.ProgressClose();
                form.Close();
            };
            Application.Run(form);
            // A static event keeps its subscribers alive, so the strip's handler is removed once
            // the form is gone.
            Progress.Progress.ProgressUpdated -= showProgress;
            return 0;
        }

        private static void Run(string outDir)
        {
            // Three bands at 450, 550 and 650 nm: blue rises to the right, green downwards, red
            // towards the top left corner.
            const int width = 96, height = 64;
            var image = VMImage.CreateHeader(width, height, ImageDataFormat.Float1x32f, 3);
            image.AllocateImageData(true);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // Each band is scaled to 0..1: at x = 48 band 0 is 48 / 96 = 0.5; band 2 is 1
                    // at (0, 0) and 1 - 158 / 160 = 0.0125 at (95, 63).
                    image.SetPixel(x, y, 0, (float)x / width);
                    image.SetPixel(x, y, 1, (float)y / height);
                    image.SetPixel(x, y, 2, 1 - (float)(x + y) / (width + height));
                }
            }
            image.BandWavelengths[0] = 450;
            image.BandWavelengths[1] = 550;
            image.BandWavelengths[2] = 650;

            var views = ViewTransforms.GetViewTransforms(image);
            var titles = new DataTable("Views");
            titles.Columns.Add("Title", typeof(string));
            titles.Columns.Add("File", typeof(string));
            for (int i = 0; i < views.Count; i++)
            {
                var view = views[i];
                // Each update passes the number of views and the index of the one about to be
                // rendered; the configuration step later passes the count as both values.
                Progress.Progress.Update("Rendering " + view.Title, views.Count, i);
                using (var bitmap = Render(view, image))
                {
                    // Only the letters and digits of the title are kept, so "Gray (band 1)"
                    // becomes "Grayband1.png"; titles that differ only in other characters map to
                    // the same file name.
                    var file = Path.Combine(outDir, string.Concat(view.Title.Where(char.IsLetterOrDigit)) + ".png");
                    bitmap.Save(file, ImageFormat.Png);
                    titles.Rows.Add(view.Title, Path.GetFileName(file));
                    Console.WriteLine("Wrote " + file);
                }
            }

            var workbook = Path.Combine(outDir, "Views.xlsx");
            XLSX_Helper.SaveToXLSX(workbook, titles);
            Console.WriteLine("Wrote " + workbook);

            Progress.Progress.Update("Saving the lab configuration", views.Count, views.Count);
            var configuration = LabConfiguration.LoadOrCreateNewWithErrorBackup(Path.Combine(outDir, "Example.config"));
            configuration.Save();
            Console.WriteLine("Wrote " + configuration.Filename);
        }

        private static Bitmap Render(IViewTransform view, VMImage image)
        {
            // The interfaces are tried in order, so a view that implements both multi-band
            // interfaces gets the illumination call with sRGB. A view that is neither is cast to
            // the mono-band interface, and that cast throws InvalidCastException if the view is
            // not one either.
            if (view is IMultiBandWithIluminationViewTransform natural)
                return natural.GetBitmap(image, SpectraNames.sRGB);
            if (view is IMultiBandViewTransform multiBand)
                return multiBand.GetBitmap(image);
            // Mono-band views are rendered from band 0, scaled over its full dynamic range.
            var settings = new MonoBandViewTransformSettings { ScaleViewTransformMethod = ScaleViewTransformMethod.FullDynamicRange };
            return ((IMonoBandViewTransform)view).GetBitmap(image, 0, settings);
        }
    }
}
