using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Threading;
using ValsaVik.Common.Logging;
using ValsaVik.SocialNetworking.Print;

namespace ValsaVik.Classes
{
    /// <summary>
    /// Prints photos on the enabled printers of ConfigManager.printManager, one job at a time on a
    /// background thread. Jobs are spread over the enabled printers in turn.
    /// </summary>
    public static class PrintHelper
    {
        public delegate void PrintJobAddedHandler(PrintJob printJob);

        /// <summary>
        /// Raised for every job that enters the queue.
        /// </summary>
        public static event PrintJobAddedHandler PrintJobAdded;

        private static readonly object syncRoot = new object();
        private static BlockingCollection<PrintJob> queue;
        private static int nextPrinter;

        /// <summary>
        /// Prints one copy, as the photo sources do for every processed photo.
        /// </summary>
        public static void Print(string path)
        {
            IPadPrint(path, 1);
        }

        /// <summary>
        /// Prints count copies (at least one) of a photo a kiosk asked for. Nothing is queued when
        /// no printer is enabled.
        /// </summary>
        public static void IPadPrint(string path, short count)
        {
            var printers = ConfigManager.printManager.Printers.Where(p => p.Enabled).ToList();
            if (printers.Count == 0)
            {
                Logger.Info("PrintHelper: No printer is enabled, '{0}' is not printed", path);
                return;
            }

            PrintJob job;
            lock (syncRoot)
            {
                job = new PrintJob
                {
                    Path = path,
                    Copies = Math.Max((short)1, count),
                    Printer = printers[nextPrinter++ % printers.Count]
                };

                if (queue == null)
                {
                    queue = new BlockingCollection<PrintJob>();
                    var thread = new Thread(() => Run(queue));
                    thread.IsBackground = true;
                    thread.Name = "PrintHelper";
                    thread.Start();
                }
                queue.Add(job);
            }

            PrintJobAdded?.Invoke(job);
        }

        /// <summary>
        /// Drops the jobs not yet printed and ends the printing thread.
        /// </summary>
        public static void Stop()
        {
            lock (syncRoot)
            {
                if (queue != null)
                {
                    queue.CompleteAdding();
                    queue = null;
                }
            }
        }

        private static void Run(BlockingCollection<PrintJob> jobs)
        {
            foreach (var job in jobs.GetConsumingEnumerable())
            {
                // A stopped queue is not worked off.
                if (jobs.IsAddingCompleted)
                    break;

                try
                {
                    PrintImage(job);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "PrintHelper: Printing '{0}' on '{1}' has failed", job.Path, job.Printer.Printer);
                }
            }
        }

        internal static void PrintImage(PrintJob job)
        {
            using (var image = Image.FromFile(job.Path))
            using (var document = new PrintDocument())
            {
                document.PrinterSettings.PrinterName = job.Printer.Printer;
                document.PrinterSettings.Copies = job.Copies;
                if (!document.PrinterSettings.IsValid)
                    throw new InvalidOperationException("Printer '" + job.Printer.Printer + "' does not exist.");

                var paperSize = document.PrinterSettings.PaperSizes.Cast<PaperSize>().FirstOrDefault(p => p.PaperName == job.Printer.PaperSize);
                if (paperSize != null)
                    document.DefaultPageSettings.PaperSize = paperSize;
                // Landscape photos are printed on landscape pages.
                document.DefaultPageSettings.Landscape = image.Width > image.Height;

                document.PrintPage += (sender, e) =>
                {
                    // Mono leaves PageBounds portrait on a landscape page: the page's landscape size is used.
                    var page = e.PageBounds;
                    if (e.PageSettings.Landscape && page.Width < page.Height)
                        page = new Rectangle(page.X, page.Y, page.Height, page.Width);
                    e.Graphics.DrawImage(image, GetTarget(image.Size, page, job.Printer.Mode));
                    e.HasMorePages = false;
                };
                document.Print();
            }
        }

        /// <summary>
        /// Fill covers the whole page (cropping what overflows); Fit shows the whole photo.
        /// </summary>
        internal static RectangleF GetTarget(Size image, Rectangle page, PrintModes mode)
        {
            float scaleX = (float)page.Width / image.Width;
            float scaleY = (float)page.Height / image.Height;
            float scale = mode == PrintModes.Fill ? Math.Max(scaleX, scaleY) : Math.Min(scaleX, scaleY);
            float width = image.Width * scale;
            float height = image.Height * scale;
            return new RectangleF(page.Left + (page.Width - width) / 2, page.Top + (page.Height - height) / 2, width, height);
        }
    }
}
