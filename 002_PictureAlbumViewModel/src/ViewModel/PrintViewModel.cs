using PictureAlbum.Model;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;

namespace PictureAlbum.ViewModel
{
    /// <summary>
    /// A layout with a view model for each of its placeholders; View/Dictionary1.xaml draws it,
    /// both in the overlay editor and when a print is rendered.
    /// </summary>
    public abstract class PrintViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public LayoutSettings Layout { get; private set; }

        public ObservableCollection<ControlSettingsViewModel> Placeholders { get; } = new ObservableCollection<ControlSettingsViewModel>();

        public int Width
        {
            get { return Layout.Width; }
            set
            {
                Layout.Width = value;
                OnPropertyChanged();
            }
        }

        public int Height
        {
            get { return Layout.Height; }
            set
            {
                Layout.Height = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Builds the placeholders of the layout; this base adds the picture, shown from image
        /// when it is not null. Layouts with more placeholders add theirs after it.
        /// </summary>
        protected internal virtual void Load(LayoutSettings layout, Stream image, Stream profileImage)
        {
            Layout = layout;
            Placeholders.Clear();
            Placeholders.Add(new ImagePlaceholderSettingsViewModel(layout.Image, image));
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
