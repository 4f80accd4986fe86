using PictureAlbum.Model;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PictureAlbum.ViewModel
{
    /// <summary>
    /// Property grid view model over the position of a placeholder; setters write straight into
    /// the model object.
    /// </summary>
    public class ControlSettingsViewModel : INotifyPropertyChanged
    {
        protected ControlSettings c = null;

        public ControlSettingsViewModel(ControlSettings settings)
        {
            c = settings;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [Category("Layout")]
        public double Left
        {
            get { return c.Left; }
            set
            {
                c.Left = value;
                OnPropertyChanged();
            }
        }

        [Category("Layout")]
        public double Top
        {
            get { return c.Top; }
            set
            {
                c.Top = value;
                OnPropertyChanged();
            }
        }

        [Category("Layout")]
        public double Width
        {
            get { return c.Width; }
            set
            {
                c.Width = value;
                OnPropertyChanged();
            }
        }

        [Category("Layout")]
        public double Height
        {
            get { return c.Height; }
            set
            {
                c.Height = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Degrees clockwise around the placeholder's centre.
        /// </summary>
        [Category("Layout")]
        public double Rotation
        {
            get { return c.Rotation; }
            set
            {
                c.Rotation = value;
                OnPropertyChanged();
            }
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
