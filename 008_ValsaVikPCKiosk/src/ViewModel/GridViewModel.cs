using System.Collections.Specialized;
using System.Linq;
using System.Windows.Controls;
using PictureAlbum.ViewModel;

namespace ValsaVik.PCKiosk.ViewModel
{
    /// <summary>
    /// The home screen shown as a grid of thumbnails (the -view grid option). The grid shows every
    /// picture at once, so it has no scrolling strip: every thumbnail is loaded when its picture
    /// arrives, at the size App sets for the thumbnail loader, and kept loaded.
    /// </summary>
    public class GridViewModel : HomeViewModel
    {
        private const int GridThumbnailSize = 300;
        private System.Timers.Timer keepLoadedTimer = null;

        /// <summary>
        /// Runs on the UI thread from GridView. The grid view has no player of its own, so the one
        /// HomeViewModel drives for videos is created here, where it must be.
        /// </summary>
        public new void Initialize()
        {
            if (MediaElement == null)
                MediaElement = new MediaElement { LoadedBehavior = MediaState.Manual, UnloadedBehavior = MediaState.Manual };

            base.Initialize();

            PictureStripHeight = GridThumbnailSize;
            Pictures.CollectionChanged += Pictures_CollectionChanged;
            foreach (var picture in Pictures)
                picture.LoadBitmap();

            // HomeViewModel releases thumbnails not viewed for 5 minutes; loading them again
            // marks them viewed, so the grid never shows a blank cell.
            if (keepLoadedTimer == null)
            {
                keepLoadedTimer = new System.Timers.Timer(60000);
                keepLoadedTimer.Elapsed += (s, e) => { foreach (var picture in Pictures.ToList()) picture.LoadBitmap(); };
                keepLoadedTimer.Start();
            }
        }

        private void Pictures_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
                foreach (PictureViewModel picture in e.NewItems)
                    picture.LoadBitmap();
        }

        protected override void InternalDispose(bool unmanagedOnly)
        {
            if (!unmanagedOnly && keepLoadedTimer != null)
            {
                keepLoadedTimer.Enabled = false;
                keepLoadedTimer.Dispose();
            }

            base.InternalDispose(unmanagedOnly);
        }
    }
}
