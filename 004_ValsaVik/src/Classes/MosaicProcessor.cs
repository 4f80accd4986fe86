using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using ValsaVik.Common.Logging;
using ValsaVik.SocialNetworking.Print;

namespace ValsaVik.Classes
{
    /// <summary>
    /// Builds a photo mosaic: the master image is cut into a grid of TotalWidth / CellWidth columns
    /// and TotalHeight / CellHeight rows, each new photo fills the next free cell, blended with its
    /// part of the master image, and every tile is printed on the mosaic printer unless printing
    /// is paused. Settings are kept in the registry and saved as soon as they change; once a tile
    /// is placed the grid settings are locked until Reset.
    /// </summary>
    public class MosaicProcessor
    {
        /// <summary>
        /// How strongly the master image shows through a photo tile.
        /// </summary>
        private const float MasterOpacity = 0.35f;

        /// <summary>
        /// Pixels per setting unit in the rendered tiles.
        /// </summary>
        private const int PixelsPerUnit = 10;

        private static MosaicProcessor instance;
        private readonly object syncRoot = new object();
        private readonly Dictionary<int, string> tiles = new Dictionary<int, string>();

        private MosaicProcessor()
        {
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static MosaicProcessor Instance
        {
            get
            {
                if (instance == null)
                    instance = new MosaicProcessor();

                return instance;
            }
        }

        public event EventHandler ResultUpdated;

        public static string TilesFolder => Path.Combine(@"c:\cyrivik social", "Mosaic");

        public bool Enabled
        {
            get { return RegistryHelper.GetFromRegistryBool("MosaicEnabled", false); }
            set { RegistryHelper.SaveToRegistry("MosaicEnabled", value); }
        }

        public int CellWidth
        {
            get { return RegistryHelper.GetFromRegistryInt("MosaicCellWidth", 4); }
            set { RegistryHelper.SaveToRegistry("MosaicCellWidth", value); }
        }

        public int CellHeight
        {
            get { return RegistryHelper.GetFromRegistryInt("MosaicCellHeight", 6); }
            set { RegistryHelper.SaveToRegistry("MosaicCellHeight", value); }
        }

        public int TotalWidth
        {
            get { return RegistryHelper.GetFromRegistryInt("MosaicTotalWidth", 40); }
            set { RegistryHelper.SaveToRegistry("MosaicTotalWidth", value); }
        }

        public int TotalHeight
        {
            get { return RegistryHelper.GetFromRegistryInt("MosaicTotalHeight", 60); }
            set { RegistryHelper.SaveToRegistry("MosaicTotalHeight", value); }
        }

        public bool MaintainAspectRatio
        {
            get { return RegistryHelper.GetFromRegistryBool("MosaicMaintainAspectRatio", true); }
            set { RegistryHelper.SaveToRegistry("MosaicMaintainAspectRatio", value); }
        }

        public string MasterImage
        {
            get { return RegistryHelper.GetFromRegistry("MosaicMasterImage", string.Empty); }
            set { RegistryHelper.SaveToRegistry("MosaicMasterImage", value); }
        }

        public bool PausePrint
        {
            get { return RegistryHelper.GetFromRegistryBool("MosaicPausePrint", false); }
            set { RegistryHelper.SaveToRegistry("MosaicPausePrint", value); }
        }

        public string Printer
        {
            get { return RegistryHelper.GetFromRegistry("MosaicPrinter", string.Empty); }
            set { RegistryHelper.SaveToRegistry("MosaicPrinter", value); }
        }

        public string PaperSize
        {
            get { return RegistryHelper.GetFromRegistry("MosaicPaperSize", string.Empty); }
            set { RegistryHelper.SaveToRegistry("MosaicPaperSize", value); }
        }

        /// <summary>
        /// True once a tile is placed: changing the grid then would misplace the tiles.
        /// </summary>
        public bool SettingsLocked
        {
            get { lock (syncRoot) return tiles.Count > 0; }
        }

        private int Columns => CellWidth > 0 ? TotalWidth / CellWidth : 0;

        private int Rows => CellHeight > 0 ? TotalHeight / CellHeight : 0;

        /// <summary>
        /// Places a photo in the next free cell, prints its tile and returns the cell index, or -1
        /// when the mosaic is off or full.
        /// </summary>
        public int AddImage(string path)
        {
            if (!Enabled) return -1;

            int cell;
            lock (syncRoot)
            {
                cell = Enumerable.Range(0, Rows * Columns).Where(c => !tiles.ContainsKey(c)).DefaultIfEmpty(-1).First();
                if (cell < 0) return -1;
                tiles[cell] = path;
            }

            PrintCell(cell);
            OnResultUpdated();
            return cell;
        }

        /// <summary>
        /// Prints the tile at row and column (counted from 1) again.
        /// </summary>
        public void PrintTile(int row, int column)
        {
            if (row < 1 || row > Rows || column < 1 || column > Columns)
                throw new ArgumentOutOfRangeException(nameof(row), "The tile is outside the mosaic.");
            PrintCell((row - 1) * Columns + column - 1, true);
        }

        /// <summary>
        /// Fills every free cell with its part of the master image alone, so the mosaic is
        /// complete.
        /// </summary>
        public void FinishNow()
        {
            List<int> free;
            lock (syncRoot)
            {
                free = Enumerable.Range(0, Rows * Columns).Where(c => !tiles.ContainsKey(c)).ToList();
                foreach (var cell in free)
                    tiles[cell] = null;
            }

            foreach (var cell in free)
                PrintCell(cell);
            OnResultUpdated();
        }

        /// <summary>
        /// Empties the mosaic and unlocks its settings.
        /// </summary>
        public void Reset()
        {
            lock (syncRoot)
                tiles.Clear();
            OnResultUpdated();
        }

        /// <summary>
        /// Saves the whole mosaic, at full tile size, as a JPEG.
        /// </summary>
        public void Render(string path)
        {
            using (var result = RenderMosaic(CellWidth * PixelsPerUnit, CellHeight * PixelsPerUnit))
                result.Save(path, ImageFormat.Jpeg);
        }

        /// <summary>
        /// A preview of the mosaic, at most 600 pixels wide; null while the grid is empty.
        /// </summary>
        public Bitmap GetResultImage()
        {
            if (Rows == 0 || Columns == 0) return null;
            int cellWidth = Math.Max(1, 600 / Columns);
            int cellHeight = Math.Max(1, cellWidth * CellHeight / CellWidth);
            return RenderMosaic(cellWidth, cellHeight);
        }

        private Bitmap RenderMosaic(int cellWidth, int cellHeight)
        {
            var result = new Bitmap(Columns * cellWidth, Rows * cellHeight);
            using (var graphics = Graphics.FromImage(result))
            {
                graphics.Clear(Color.White);
                List<int> cells;
                lock (syncRoot)
                    cells = tiles.Keys.ToList();
                foreach (var cell in cells)
                {
                    using (var tile = RenderTile(cell, cellWidth, cellHeight))
                        graphics.DrawImage(tile, (cell % Columns) * cellWidth, (cell / Columns) * cellHeight, cellWidth, cellHeight);
                }
            }
            return result;
        }

        /// <summary>
        /// The photo of a cell (cropped to the cell, or stretched when MaintainAspectRatio is off)
        /// with the cell's part of the master image laid over it.
        /// </summary>
        private Bitmap RenderTile(int cell, int width, int height)
        {
            string photo;
            lock (syncRoot)
                tiles.TryGetValue(cell, out photo);

            var tile = new Bitmap(width, height);
            using (var graphics = Graphics.FromImage(tile))
            {
                graphics.Clear(Color.White);
                if (!string.IsNullOrEmpty(photo) && File.Exists(photo))
                {
                    using (var image = Image.FromFile(photo))
                    {
                        var target = MaintainAspectRatio
                            ? PrintHelper.GetTarget(image.Size, new Rectangle(0, 0, width, height), PrintModes.Fill)
                            : new RectangleF(0, 0, width, height);
                        graphics.DrawImage(image, target);
                    }
                }

                if (!string.IsNullOrEmpty(MasterImage) && File.Exists(MasterImage))
                {
                    using (var master = Image.FromFile(MasterImage))
                    {
                        float partWidth = (float)master.Width / Columns;
                        float partHeight = (float)master.Height / Rows;
                        var source = new RectangleF((cell % Columns) * partWidth, (cell / Columns) * partHeight, partWidth, partHeight);
                        // A photo only shows the master image through it; an empty cell shows it whole.
                        var matrix = new ColorMatrix { Matrix33 = string.IsNullOrEmpty(photo) ? 1f : MasterOpacity };
                        using (var attributes = new ImageAttributes())
                        {
                            attributes.SetColorMatrix(matrix);
                            graphics.DrawImage(master, new Rectangle(0, 0, width, height), source.X, source.Y, source.Width, source.Height, GraphicsUnit.Pixel, attributes);
                        }
                    }
                }
            }
            return tile;
        }

        private void PrintCell(int cell, bool force = false)
        {
            if (PausePrint && !force) return;

            try
            {
                Directory.CreateDirectory(TilesFolder);
                string path = Path.Combine(TilesFolder, string.Format("Tile_{0}_{1}.jpg", cell / Columns + 1, cell % Columns + 1));
                using (var tile = RenderTile(cell, CellWidth * PixelsPerUnit, CellHeight * PixelsPerUnit))
                    tile.Save(path, ImageFormat.Jpeg);

                PrintHelper.PrintImage(new PrintJob
                {
                    Path = path,
                    Copies = 1,
                    Printer = new PrinterSettings { Printer = Printer, PaperSize = PaperSize, Mode = PrintModes.Fit, Enabled = true }
                });
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "MosaicProcessor: Printing tile {0} has failed", cell);
            }
        }

        private void OnResultUpdated()
        {
            ResultUpdated?.Invoke(this, EventArgs.Empty);
        }
    }
}
