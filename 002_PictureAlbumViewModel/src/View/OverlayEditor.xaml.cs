using PictureAlbum.Model;
using PictureAlbum.ViewModel;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace PictureAlbum.View
{
    /// <summary>
    /// Lets the user place the picture and labels of a hashtag print, by dragging them on the
    /// preview or typing their values. The edits are made on a copy and copied into the loaded
    /// settings only on OK; Cancel leaves the settings as they were.
    /// </summary>
    public partial class OverlayEditor : Window
    {
        private LayoutSettings settings = null;
        private LayoutSettings edited = null;
        private ControlSettingsViewModel dragged = null;
        private Point dragStart;

        public OverlayEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the layout for editing through a TViewModel. The picture and profile picture
        /// streams are optional sample pictures for the placeholders.
        /// </summary>
        public void Load<TSettings, TViewModel>(TSettings settings, Stream image, Stream profileImage)
            where TSettings : LayoutSettings, new()
            where TViewModel : PrintViewModel, new()
        {
            this.settings = settings;
            edited = new TSettings();
            edited.CopyFrom(settings);
            var viewModel = new TViewModel();
            viewModel.Load(edited, image, profileImage);
            DataContext = viewModel;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            settings.CopyFrom(edited);
            DialogResult = true;
        }

        private void Preview_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var source = e.OriginalSource as FrameworkElement;
            dragged = source?.DataContext as ControlSettingsViewModel;
            if (dragged == null)
                return;
            placeholderList.SelectedItem = dragged;
            // Positions relative to the preview are layout pixels, as the Viewbox scales above it.
            dragStart = e.GetPosition(preview);
            preview.CaptureMouse();
        }

        private void Preview_MouseMove(object sender, MouseEventArgs e)
        {
            if (dragged == null)
                return;
            var position = e.GetPosition(preview);
            dragged.Left += position.X - dragStart.X;
            dragged.Top += position.Y - dragStart.Y;
            dragStart = position;
        }

        private void Preview_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dragged = null;
            preview.ReleaseMouseCapture();
        }
    }
}
