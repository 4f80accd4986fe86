using PictureAlbum.Model;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ValsaVik.Common.Imaging;
using ValsaVik.Common.MVVM;

namespace PictureAlbum.ViewModel
{
    /// <summary>
    /// One thumbnail of the picture strip. The thumbnail is decoded in the background through
    /// ThumbnailLoader, at its ThumbWidth and ThumbHeight, and can be released to save memory.
    /// </summary>
    public class PictureViewModel : ViewModelBase
    {
        private BitmapSource image = null;
        private bool isSelected = false;
        private bool marked = false;
        private Color selectedColor = Colors.White;
        private Visibility videoControlsVisibility = Visibility.Collapsed;

        public PictureViewModel(Picture data, int width, int height, int index)
        {
            Data = data;
            Width = width;
            Height = height;
            Index = index;
            LastViewed = DateTime.MinValue;
            SelectCommand = new Command(p => IsSelected = true);
        }

        /// <summary>
        /// Raised when the item becomes selected, not when it is deselected.
        /// </summary>
        public event EventHandler Selected;

        public Picture Data { get; private set; }

        /// <summary>
        /// Position in the strip when the item was created.
        /// </summary>
        public int Index { get; private set; }

        public int Width { get; private set; }

        public int Height { get; private set; }

        /// <summary>
        /// Null until LoadBitmap's background load has finished, and again after ClearImage.
        /// </summary>
        public BitmapSource Image
        {
            get { return image; }
            private set
            {
                image = value;
                OnPropertyChanged(nameof(Image));
            }
        }

        /// <summary>
        /// When LoadBitmap was last called, so unused thumbnails can be released.
        /// </summary>
        public DateTime LastViewed { get; private set; }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                bool select = value && !isSelected;
                isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
                if (select)
                    Selected?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Whether the picture has been picked for sharing.
        /// </summary>
        public bool Marked
        {
            get { return marked; }
            set
            {
                marked = value;
                OnPropertyChanged(nameof(Marked));
            }
        }

        /// <summary>
        /// Colour of the frame around the selected thumbnail.
        /// </summary>
        public Color SelectedColor
        {
            get { return selectedColor; }
            set
            {
                selectedColor = value;
                OnPropertyChanged(nameof(SelectedColor));
            }
        }

        public Visibility VideoControlsVisibility
        {
            get { return videoControlsVisibility; }
            set
            {
                videoControlsVisibility = value;
                OnPropertyChanged(nameof(VideoControlsVisibility));
            }
        }

        public Command SelectCommand { get; private set; }

        /// <summary>
        /// Sets the thumbnail size and drops the current thumbnail, so the next LoadBitmap decodes
        /// it again at the new size.
        /// </summary>
        public void UpdateSize(int width, int height)
        {
            Width = width;
            Height = height;
            OnPropertyChanged(nameof(Width));
            OnPropertyChanged(nameof(Height));
            ClearImage();
        }

        /// <summary>
        /// Marks the item as viewed now and, when no thumbnail is held, queues its load from
        /// Data.Path; the thumbnail arrives later on a worker thread.
        /// </summary>
        public void LoadBitmap()
        {
            LastViewed = DateTime.Now;
            if (Image == null)
                ThumbnailLoader.Load(Data.Path, bitmap => Image = bitmap);
        }

        public void ClearImage()
        {
            Image = null;
        }
    }
}
