/*
 * Drives the kiosk's home screen. It shows a horizontally scrolling strip of photo and video
 * thumbnails and a large view of the selected item that keeps the previously shown item for a
 * transition. It also keeps a stack of up to four chosen items, held in Picture1 to Picture4 and
 * mirrored in ServiceProvider.SelectedFiles. Initialize scans the device server's working
 * directory and then subscribes to NewImage, so scanned files and announced files both enter
 * Pictures through DeviceService_NewImage. Selecting a thumbnail runs pictureViewModel_Selected,
 * which scrolls the strip, loads the large image through LoadSelectedPicture and, for videos,
 * waits for the MediaElement to open. Two timers keep only thumbnails near the scroll offset
 * loaded and release stale images, and in kiosk mode a background loop stacks each new item and
 * opens the sharing screen once enough are chosen.
 */
using ValsaVik.Common.Imaging;
using ValsaVik.Common.MVVM;
using ValsaVik.PCKiosk.Model;
using PictureAlbum.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ValsaVik.Common.Logging;
using System.Windows.Controls;
using System.Windows.Threading;
using PictureAlbum.Model;
using ValsaVik.Client;

namespace ValsaVik.PCKiosk.ViewModel
{
	public class HomeViewModel : ViewModelBase
	{
		/// <summary>
		/// Horizontal scroll position of the strip in pixels. AnimateScrolling advances it directly
		/// on each tick, and UpdatePicturesInternal uses it to decide which thumbnails to load.
		/// </summary>
		private double offset = 0;
		private double pictureStripWidth = 10;
		private double pictureStripHeight = 10;
		/// <summary>
		/// Total width of the strip content. ScrollToLatestPicture subtracts the visible width from
		/// it to find the offset of the last item.
		/// </summary>
		private double pictureStripMaxWidth = 10;
		/// <summary>
		/// Resolution passed to RenderTargetBitmap when a frame is grabbed from the playing video.
		/// </summary>
		private const int DPI = 96;
		private System.Timers.Timer lastUpdateRequestTimer = null;
		/// <summary>
		/// Time of the latest UpdatePictures call. The 500 ms timer reloads thumbnails only once
		/// 100 ms have passed since this moment.
		/// </summary>
		private DateTime lastUpdateRequest = DateTime.MinValue;
		/// <summary>
		/// Set by a new UpdatePicturesInternal call so that a loading loop already holding
		/// updatePicturesLock stops early and hands over the lock.
		/// </summary>
		private bool breakUpdatePictures = false;
		private object updatePicturesLock = new object();
		private BitmapSource selectedPicture = null;
		/// <summary>
		/// The strip item currently shown large. Commands, the checkmark logic and the stack
		/// operations act on it, and it is null before the first selection and after ClearView.
		/// </summary>
		private PictureViewModel selectedPictureViewModel = null;
        /// <summary>
        /// The item that was selected before the current one. The SelectedPicture setter reads it
        /// to decide whether the old image may stay visible as the previous picture.
        /// </summary>
        private PictureViewModel previousPictureViewModel = null;
        private bool blurredContent = false;
        private BitmapSource previousPicture = null;
		private bool isMarked = false;
		private bool previousIsMarked = false;
		private Visibility checkmarkVisibility = Visibility.Collapsed;
		private Visibility previousCheckmarkVisibility = Visibility.Collapsed;
		private Visibility selectedPictureVisibility = Visibility.Collapsed;
		private Visibility previousPictureVisibility = Visibility.Collapsed;
		private Visibility loadingVisibility = Visibility.Collapsed;
		private Visibility videoVisibility = Visibility.Collapsed;
		private Visibility imageVisibility = Visibility.Collapsed;
		private Visibility borderVisibility = Visibility.Collapsed;
		private Visibility idleScreenVisibility = Visibility.Collapsed;
		private Visibility thankYouScreenVisibility = Visibility.Collapsed;
		private Visibility displayStackButtons = Visibility.Collapsed;
		private Visibility videoPlayVisibility = Visibility.Collapsed;
		private Visibility previousVideoPlayVisibility = Visibility.Collapsed;
        private System.Timers.Timer updateTimer = null;
        /// <summary>
        /// Raised by a new selection so that the wait loop of an earlier video load ends without
        /// waiting for its timeout.
        /// </summary>
        private bool stopVideoLoading = false;
		private DateTime lastActivity = DateTime.UtcNow;
        private DateTime thankYouScreenDisplayTime = DateTime.MinValue;
		/// <summary>
		/// UpdateLastActivity leaves lastActivity unchanged until this moment has passed.
		/// </summary>
		private DateTime ignoreLastActivityTill = DateTime.UtcNow;
		/// <summary>
		/// Becomes true once PlayVideoCommandAction starts playback. On the next selection change
		/// it tells pictureViewModel_Selected to capture the current video frame.
		/// </summary>
		private bool videoPlayStarted = false;
        /// <summary>
        /// Guards kioskModeQueue, which the device event handler fills and the kiosk background
        /// loop drains on another thread.
        /// </summary>
        private object kioskModeSync = new object();
        private Queue<PictureViewModel> kioskModeQueue = new Queue<PictureViewModel>();
        private bool initizlized = false;
		/// <summary>
		/// Set by the MediaOpened handler. The SelectedPicture setter uses it to hide the previous
		/// picture when that picture belonged to a video that never opened.
		/// </summary>
		private bool videoLoaded = false;
		/// <summary>
		/// Tick count of the most recent AnimateScrolling call. Each scroll timer carries its own
		/// start value in Tag and stops once a newer animation has replaced this value.
		/// </summary>
		private long animationStart = 0;


		/// <summary>
		/// Raised when the stack goes from empty to holding one item.
		/// </summary>
		public event EventHandler AddedToStack;
		/// <summary>
		/// Raised when the stack becomes empty after a removal or a clear.
		/// </summary>
		public event EventHandler StackCleared;

		public string EventName
		{
			get
			{
				return ServiceProvider.Settings.Customization.CustomAppTitle;
			}
		}

		/// <summary>
		/// Reports the highest filled slot out of MaxSelectionCount. This relies on slots being
		/// filled from Picture1 upward without gaps, which the add and remove code keeps. With
		/// Picture1 and Picture2 set and a maximum of 4, it reads "2 of 4".
		/// </summary>
		public string Counter
		{
			get
			{
				int count = 0;
				if (Picture4 != null)
					count = 4;
				else if (Picture3 != null)
					count = 3;
				else if (Picture2 != null)
					count = 2;
				else if (Picture1 != null)
					count = 1;
				return count + " of " + ServiceProvider.MaxSelectionCount;
			}
		}

        public ObservableCollection<PictureViewModel> Pictures { get; private set; }

        public PictureViewModel Picture1 { get; private set; }
        public PictureViewModel Picture2 { get; private set; }
        public PictureViewModel Picture3 { get; private set; }
        public PictureViewModel Picture4 { get; private set; }

		public Visibility VideoPlayVisibility
		{
			get
			{
				return videoPlayVisibility;
			}
			private set
			{
				videoPlayVisibility = value;
				OnPropertyChanged("VideoPlayVisibility");
			}
		}

        public Visibility PreviousVideoPlayVisibility
        {
            get
            {
                return previousVideoPlayVisibility;
            }
            private set
            {
                previousVideoPlayVisibility = value;
                OnPropertyChanged("PreviousVideoPlayVisibility");
            }
        }

		/// <summary>
		/// Compares against the stored Index, so it needs a selection to exist.
		/// </summary>
		public bool FirstPictureSelected
		{
			get
			{
				return selectedPictureViewModel.Index == 0;
			}
		}

		public bool LastPictureSelected
		{
			get
			{
				return selectedPictureViewModel.Index == Pictures.Count - 1;
			}
		}

        public double AreaHeight { get; set; } = 0d;

        public double AreaWidth { get; set; } = 0d;

		/// <summary>
		/// Set on each selection change to whether the newly chosen item has a lower Index than the
		/// one it replaces.
		/// </summary>
		public bool ForwardMove { get; private set; }

        public BitmapSource PreviousPicture
		{
			get
			{
				return previousPicture;
			}
			private set
			{
				previousPicture = value;
				OnPropertyChanged("PreviousPicture");
			}
		}

		public bool IsMarked
		{
			get
			{
				return isMarked;
			}

			private set
			{
				isMarked = value;
				OnPropertyChanged("IsMarked");
			}
		}

		public bool PreviousIsMarked
		{
			get
			{
				return previousIsMarked;
			}

			private set
			{
				previousIsMarked = value;
				OnPropertyChanged("PreviousIsMarked");
			}
		}

		public Visibility CheckmarkVisibility
		{
			get
			{
				return checkmarkVisibility;
			}

			set
			{
				checkmarkVisibility = value;
				OnPropertyChanged("CheckmarkVisibility");
			}
		}

		public Visibility PreviousCheckmarkVisibility
		{
			get
			{
				return previousCheckmarkVisibility;
			}

			set
			{
				previousCheckmarkVisibility = value;
				OnPropertyChanged("PreviousCheckmarkVisibility");
			}
		}

		public BitmapSource SelectedPicture
		{
			get
			{
				return selectedPicture;
			}
			set
			{
				// The previous slot is cleared when nothing was shown before, or when the previous
				// item was a video that never finished opening. Otherwise the current image, its
				// mark state and its checkmark move into the previous-picture properties. This has
				// to happen before selectedPicture is overwritten below.
				if ((!videoLoaded && previousPictureViewModel is VideoViewModel) || selectedPicture == null)
				{
                    PreviousPictureVisibility = Visibility.Collapsed;
                    PreviousPicture = null;
                    PreviousIsMarked = false;
                    PreviousCheckmarkVisibility = Visibility.Collapsed;
                }
				else
				{
                    PreviousPictureVisibility = Visibility.Visible;
                    PreviousPicture = selectedPicture;
                    PreviousIsMarked = IsMarked;
                    PreviousCheckmarkVisibility = CheckmarkVisibility;
                }
				// For a video, the play button state is carried into the previous view so the
				// outgoing frame looks the same during the transition.
				if (previousPictureViewModel is VideoViewModel)
                    PreviousVideoPlayVisibility = VideoPlayVisibility;
                else
                    PreviousVideoPlayVisibility = Visibility.Collapsed;
                selectedPicture = value;

                OnPropertyChanged("SelectedPicture");


				if (SelectedPicture != null)
					SelectedPictureVisibility = Visibility.Visible;
				else
					SelectedPictureVisibility = Visibility.Collapsed;

				// A new picture can change whether the checkmark is shown, so the checkmark state
				// is recomputed after every assignment.
				UpdateAddRemove();
			}
		}

		public string SelectedPictureUri { get; private set; }

		/// <summary>
		/// Derives IsMarked and CheckmarkVisibility for the selected item. An item already in one
		/// of the four slots, matched by path, always shows a ticked checkmark. An unmarked item
		/// shows an empty or ticked checkmark only while a slot is free, and shows none otherwise.
		/// </summary>
		private void UpdateAddRemove()
		{
			if (selectedPictureViewModel != null)
			{
				if ((Picture1 != null && Picture1.Data.Path == selectedPictureViewModel.Data.Path) ||
					(Picture2 != null && Picture2.Data.Path == selectedPictureViewModel.Data.Path) ||
					(Picture3 != null && Picture3.Data.Path == selectedPictureViewModel.Data.Path) ||
					(Picture4 != null && Picture4.Data.Path == selectedPictureViewModel.Data.Path))
				{
					IsMarked = true;
					CheckmarkVisibility = Visibility.Visible;
				}
				else
				{
					// A checkmark is offered for an unmarked item only while a slot within
					// MaxSelectionCount is still free.
					if ((Picture1 == null && ServiceProvider.MaxSelectionCount == 1) ||
						(Picture2 == null && ServiceProvider.MaxSelectionCount == 2) ||
						(Picture3 == null && ServiceProvider.MaxSelectionCount == 3) ||
						(Picture4 == null && ServiceProvider.MaxSelectionCount == 4))
					{
						if (selectedPictureViewModel.Marked)
						{
							IsMarked = true;
							CheckmarkVisibility = Visibility.Visible;
						}
						else
						{
							IsMarked = false;
							CheckmarkVisibility = Visibility.Visible;
						}
					}
					else
					{
						IsMarked = false;
						CheckmarkVisibility = Visibility.Collapsed;
					}
				}
			}
			else
			{
				IsMarked = false;
				CheckmarkVisibility = Visibility.Collapsed;
			}
		}

		public Visibility SelectedPictureVisibility
		{
			get
			{
				return selectedPictureVisibility;
			}
			set
			{
				selectedPictureVisibility = value;
				OnPropertyChanged("SelectedPictureVisibility");
			}
		}

		public Visibility PreviousPictureVisibility
		{
			get
			{
				return previousPictureVisibility;
			}
			set
			{
				previousPictureVisibility = value;
				OnPropertyChanged("PreviousPictureVisibility");
			}
		}

		public double PictureStripWidth
		{
			get
			{
				return pictureStripWidth;
			}
			set
			{
				pictureStripWidth = value;
			}
		}

		public double PictureStripHeight
		{
			get
			{
				return pictureStripHeight;
			}
			// Thumbnails are square, with a side equal to the strip height truncated to an
			// integer. Because this loops over Pictures, it must run after Initialize has created
			// the collection.
			set
			{
				pictureStripHeight = value;
				ThumbnailWidth = (int)pictureStripHeight;
				ThumbnailHeight = (int)pictureStripHeight;
				ThumbnailLoader.ThumbHeight = ThumbnailWidth;
				ThumbnailLoader.ThumbWidth = ThumbnailHeight;
				foreach (var item in Pictures)
					item.UpdateSize(ThumbnailWidth, ThumbnailHeight);
			}
		}

		public int ThumbnailWidth { get; private set; }

		public int ThumbnailHeight { get; private set; }

		public double PictureStripMaxWidth
		{
			get
			{
				return pictureStripMaxWidth;
			}
			// Setting the content width scrolls to the end, so a strip that grows as new pictures
			// arrive follows the newest item.
			set
			{
				pictureStripMaxWidth = value;

				ScrollToLatestPicture();
			}
		}

		public double Offset
		{
			get
			{
				return offset;
			}
			// Each assignment also reloads the thumbnails around the new position. The animation
			// ticks therefore write the field directly and only the final step goes through this
			// setter.
			set
			{
				offset = value;
				OnPropertyChanged("Offset");

				UpdatePicturesInternal();
			}
		}

		/// <summary>
		/// Returns a non-positive pixel offset that places the selected item about half a visible
		/// width from the start. With a 1000 px strip and 100 px thumbnails, 10 fit, so Index 3
		/// gives (3-5)*100 = -200, while Index 8 gives 300, which is clamped to 0.
		/// </summary>
		public int CurrentOffset
		{
			get
			{
				int val = 0;
				if (selectedPictureViewModel != null)
				{
					double divider = PictureStripWidth / ThumbnailWidth;
					val = (int)((selectedPictureViewModel.Index - divider / 2) * ThumbnailWidth);
					if (val > 0)
					{
						val = 0;
					}
				}
				return val;
			}
		}

		public bool FirstImage
		{
			get
			{
				return Pictures.Count == 1;
			}
		}

		/// <summary>
		/// Returns the stacked paths when the stack has items. For stacked videos this is the
		/// clone's thumbnail path, since clones carry only Data.Path. Otherwise it returns the
		/// single selected item, using the actual video file for a video.
		/// </summary>
		private string[] SelectedFiles
		{
			get
			{
				List<string> files = new List<string>();

				if (Picture1 != null)
				{
					files.Add(Picture1.Data.Path);
					if (Picture2 != null)
						files.Add(Picture2.Data.Path);
					if (Picture3 != null)
						files.Add(Picture3.Data.Path);
					if (Picture4 != null)
						files.Add(Picture4.Data.Path);
				}
				else if (selectedPictureViewModel != null)
				{
					if (selectedPictureViewModel is VideoViewModel)
						files.Add(((Video)selectedPictureViewModel.Data).VideoFile);
					else
						files.Add(selectedPictureViewModel.Data.Path);
				}

				return files.ToArray();
			}
		}

		private string[] SelectedFileNames
		{
			get
			{
				List<string> fileNames = new List<string>();

				string[] files = SelectedFiles;

				foreach (var file in files)
				{
					fileNames.Add(Path.GetFileName(file));
				}

				return fileNames.ToArray();
			}
		}

		public Visibility UploadVisibility
		{
			get
			{
				return Visibility.Collapsed;
			}
		}

		public double BlurBitmapEffectRadius
		{
			get
			{
				return BlurredContent ? 10 : 0;
			}
		}

		public bool BlurredContent
		{
			get
			{
				return blurredContent;
			}
			set
			{
				blurredContent = value;
				OnPropertyChanged("BlurredContent");
				OnPropertyChanged("BlurBitmapEffectRadius");
				
				// Pumps the dispatcher so the blur change is rendered before the caller carries on
				// with longer work.
				DoEvents();
			}
		}

		public MediaElement MediaElement
		{
			get; set;
		}

		public Visibility LoadingVisibility
		{
			get
			{
				return loadingVisibility;
			}
			set
			{
				loadingVisibility = value;
				OnPropertyChanged("LoadingVisibility");
			}
		}

		public Visibility VideoVisibility
		{
			get
			{
				return videoVisibility;
			}
			set
			{
				videoVisibility = value;
				OnPropertyChanged("VideoVisibility");
			}
		}

		public Visibility ImageVisibility
		{
			get
			{
				return imageVisibility;
			}
			set
			{
				imageVisibility = value;
				OnPropertyChanged("ImageVisibility");
			}
		}

		public Visibility BorderVisibility
		{
			get
			{
				return borderVisibility;
			}
			set
			{
				borderVisibility = value;
				OnPropertyChanged("BorderVisibility");
			}
		}

		public Visibility IdleScreenVisibility
		{
			get
			{
				return idleScreenVisibility;
			}
			set
			{
				idleScreenVisibility = value;
				OnPropertyChanged("IdleScreenVisibility");
			}
		}

        public Visibility ThankYouScreenVisibility
        {
            get
            {
                return thankYouScreenVisibility;
            }
            set
            {
                thankYouScreenVisibility = value;
                OnPropertyChanged("ThankYouScreenVisibility");
            }
        }

		

		/// <summary>
		/// In kiosk mode the queue-processing loop starts here, before Initialize. The loop itself
		/// waits for Application.Current and for the home screen.
		/// </summary>
		public HomeViewModel()
		{
			if (ServiceProvider.KioskMode)
			{
				CheckKioskQueue();
			}
		}

        public Brush CustomBackground
        {
            get
            {
                if (ServiceProvider.CustomBackground != null)
                    return ServiceProvider.CustomBackground;
                else
                    return ServiceProvider.CustomColorSecondary;
            }
        }

        /// <summary>
        /// With a single-item selection the stack panel is hidden and the image panel spans both
        /// grid columns, as shown by ImagePanelColumnSpan.
        /// </summary>
        public Visibility SelectedMediaVisibility
        {
            get
            {
                return ServiceProvider.MaxSelectionCount > 1 ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public int ImagePanelColumnSpan
        {
            get
            {
                return ServiceProvider.MaxSelectionCount > 1 ? 1 : 2;
            }
        }

		public ImageBrush IdleImage { get; private set; }

		public bool IdleImageSet { get; private set; }

		public ImageBrush ThankYouImage { get; private set; }

		public bool ThankYouImageSet { get; private set; }

		public void Initialize()
		{
            // In kiosk mode a second call is ignored. Otherwise each call rebuilds Pictures and
            // both timers and subscribes the event handlers again.
            if (ServiceProvider.KioskMode && initizlized)
                return;

			BorderVisibility = Visibility.Collapsed;
			ImageVisibility = Visibility.Collapsed;
			// Placeholder view size used by LoadSelectedPicture until the view assigns the real
			// area. With 1000 by 1000, a picture's shorter side is scaled to 1000.
			AreaHeight = 1000;
			AreaWidth = 1000;

			Pictures = new ObservableCollection<PictureViewModel>();

            // Created stopped. UpdatePictures starts it, and its handler restarts it after each
            // run.
            lastUpdateRequestTimer = new System.Timers.Timer(500);
			lastUpdateRequestTimer.Elapsed += lastUpdateRequestTimer_Elapsed;
			lastUpdateRequestTimer.Stop();

            // Every 5 seconds this requests a thumbnail refresh and releases images not viewed
            // recently.
            updateTimer = new System.Timers.Timer(5000);
            updateTimer.Elapsed += updateTimer_Elapsed;
            updateTimer.Start();

            MainWindowViewModel.Instance.IdleScreenHidden += Instance_IdleScreenHidden;

			ServiceProvider.DeviceServer.EnsureWorkingDirectoryExists();
			List<string> files = new List<string>(Directory.GetFiles(ServiceProvider.DeviceServer.WorkingDirectory));

            foreach (var file in files)
            {
                try
                {
                    if (ImagingTools.IsImage(file) || ImagingTools.IsGif(file))
                    {
                        DeviceService_NewImage(file, file, null);
                    }
                    else if (ImagingTools.IsVideo(file))
                    {
                        // Videos get a JPEG still in the video cache, named after the video, to
                        // serve as their thumbnail. An existing still is reused, so the extraction
                        // runs once per video.
                        if (!Directory.Exists(ServiceProvider.DeviceServer.VideoCache))
                            Directory.CreateDirectory(ServiceProvider.DeviceServer.VideoCache);
                        string jpgFile = Path.Combine(ServiceProvider.DeviceServer.VideoCache, Path.GetFileNameWithoutExtension(file) + ".jpg");
                        if (!File.Exists(jpgFile))
                            File.WriteAllBytes(jpgFile, FFMPEGHelper.GetVideoImage(file, null));
                       
                        DeviceService_NewImage(file, jpgFile, null);
                    }
                }
                catch { }
            }

			// Subscribed only after the scan, so files already on disk are added in directory
			// order before live arrivals.
			ServiceProvider.DeviceServer.NewImage += DeviceService_NewImage;
			ServiceProvider.DeviceServer.NewSettings += DeviceService_NewSettings;

            initizlized = true;
		}

        /// <summary>
        /// Lets queued dispatcher work at Background priority or higher run, such as rendering and
        /// media events, then pauses 100 ms. The video wait loop calls it repeatedly, so it polls
        /// roughly every 100 ms.
        /// </summary>
        protected void DoEvents()
        {
            System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
            Thread.Sleep(100);
        }

        /// <summary>
        /// Re-raises the title and background bindings and recolors every thumbnail's selection
        /// color from the new primary color string.
        /// </summary>
        private void DeviceService_NewSettings(object sender, EventArgs e)
        {
            OnPropertyChanged("EventName");
            OnPropertyChanged("CustomBackground");
            foreach (var picture in Pictures)
            {
                picture.SelectedColor = (Color)ColorConverter.ConvertFromString(ServiceProvider.DeviceServer.Settings.Customization.PrimaryColor);
            }
        }
		
		/// <summary>
		/// Here path is the media file and imagePath is what the thumbnail shows: the file itself
		/// for images and the cached JPEG still for videos. Index is the collection count at
		/// creation, so it equals the position the item is appended at.
		/// </summary>
		private void DeviceService_NewImage(string path, string imagePath, string micrositeUrl)
		{
            PictureViewModel pictureViewModel = null;
            if (ImagingTools.IsImage(path) || ImagingTools.IsGif(path))
            {
                pictureViewModel = new PictureViewModel(new Picture()
                {
                    Path = path
                }, ThumbnailWidth, ThumbnailHeight, Pictures.Count);
                pictureViewModel.Selected += pictureViewModel_Selected;
                pictureViewModel.SelectedColor = ServiceProvider.CustomColorPrimaryValue;
            }
            else if (ImagingTools.IsVideo(path))
            {
                pictureViewModel = new VideoViewModel(new Video()
                {
                    Path = imagePath,
                    VideoFile = path
                }, ThumbnailWidth, ThumbnailHeight, Pictures.Count);
                pictureViewModel.Selected += pictureViewModel_Selected;
                pictureViewModel.SelectedColor = ServiceProvider.CustomColorPrimaryValue;
            }
            if (pictureViewModel != null)
            {
                // The collection is bound to the UI, so it is changed on the dispatcher. The first
                // item to arrive is selected automatically.
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => {
                    Pictures.Add(pictureViewModel);
                    if (Pictures.Count == 1)
                    {
                        pictureViewModel.IsSelected = true;
                    }
                    
                }));
            }

            // A path that is neither image nor video leaves pictureViewModel null. It is still
            // queued, and the kiosk loop skips null entries when it dequeues them.
            if (ServiceProvider.KioskMode)
            {
                lock (kioskModeSync)
                {
                    kioskModeQueue.Enqueue(pictureViewModel);
                }
            }
			ScrollToLatestPicture();
		}

        internal bool IsQueueEmpty
        {
            get
            {
                lock (kioskModeSync)
                {
                    return kioskModeQueue.Count == 0;
                }
            }
        }

        internal void ClearQueue()
        {
            lock (kioskModeSync)
            {
                kioskModeQueue.Clear();
            }
        }

        /// <summary>
        /// Runs on a pool thread for the life of the process. On each pass it waits until the home
        /// screen is shown, takes at most one queued item, and handles it on the dispatcher.
        /// </summary>
        private void CheckKioskQueue()
        {
            ThreadPool.QueueUserWorkItem((p) => { 
                while (true)
                {
                    while (MainWindowViewModel.Instance.ScreenType != ScreenType.Home)
                        Thread.Sleep(1000);

                    PictureViewModel pictureViewModel = null;
                    {
                        if (Application.Current != null)
                            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => {
                                lock (kioskModeSync)
                                {
                                    if (kioskModeQueue.Count > 0)
                                        pictureViewModel = kioskModeQueue.Dequeue();
                                }
                                if (pictureViewModel != null)
                                {
                                    // AddToStackCommandAction acts on selectedPictureViewModel, so
                                    // the item is selected first to make it the target, then
                                    // deselected again.
                                    pictureViewModel.IsSelected = true;
                                    AddToStackCommandAction();
                                    pictureViewModel.IsSelected = false;
                                    // Once the number of chosen files reaches
                                    // KioskModeImagesCount, activity is refreshed and the sharing
                                    // screen opens with the window made visible.
                                    if (ServiceProvider.SelectedFiles.Count >= ServiceProvider.KioskModeImagesCount && CanExecuteSharingScreenCommand())
                                    {
                                        MainWindowViewModel.Instance.UpdateLastActivity();
                                        SharingScreenCommandAction();
                                        MainWindowViewModel.Instance.Visibility = Visibility.Visible;
                                    }
                                }
                            }));
                    }
                    Thread.Sleep(100);
                } });
        }

        /// <summary>
        /// Passes over Pictures, moving an item one place later whenever FilesSorter ranks it after
        /// its neighbour. It does this by removing it and reinserting it at the neighbour's old
        /// index. The strip order changes, but each item's Index value is left as it was.
        /// </summary>
        public void BubbleSort()
        {
            for (int j = Pictures.Count - 1; j >= 0; j--)
            {
                for (int i = 1; i <= j; i++)
                {
                    PictureViewModel fBmp = Pictures[i - 1];
                    PictureViewModel sBmp = Pictures[i];
                    FilesSorter sorter = new FilesSorter();
                    if (sorter.Compare(fBmp.Data.Path, sBmp.Data.Path) > 0)
                    {
                        Pictures.Remove(fBmp);
                        Pictures.Insert(i, fBmp);
                    }
                }
            }
        }

        /// <summary>
        /// Renders the MediaElement's current visual at its actual size. If the render fails, for
        /// example at a zero size, it returns null.
        /// </summary>
        private BitmapFrame GetImageFromVideo()
        {
            try
            {
                RenderTargetBitmap image = new RenderTargetBitmap((int)MediaElement.ActualWidth, (int)MediaElement.ActualHeight, DPI, DPI, PixelFormats.Default);
                image.Render(MediaElement);
                return BitmapFrame.Create(image);
            }
            catch
            {
                return null;
            }
        }

		private void pictureViewModel_Selected(object sender, EventArgs eventArgs)
		{
            // Each thumbnail is ThumbnailWidth wide, so Index times that width is its left edge,
            // and the scroll centres it.
            AnimateScrolling(((PictureViewModel)sender).Index * ThumbnailWidth, true);

            // If a video had been played, its current frame replaces the field directly, without
            // notification. The setter call inside LoadSelectedPicture then passes that frame on
            // as the previous picture.
            if (selectedPictureViewModel is VideoViewModel)
            {
                if (videoPlayStarted)
                    selectedPicture = GetImageFromVideo();
            }
            videoPlayStarted = false;
            // Recorded before LoadSelectedPicture runs, because the SelectedPicture setter reads
            // it.
            previousPictureViewModel = selectedPictureViewModel;

            if (selectedPictureViewModel != null && selectedPictureViewModel != sender)
            {
                if (selectedPictureViewModel != null)
                    ForwardMove = ((PictureViewModel)sender).Index < selectedPictureViewModel.Index;

                selectedPictureViewModel.IsSelected = false;
                selectedPictureViewModel = null;
            }

			RoutedEventHandler mediaEnded = (s, e) => {
                VideoPlayVisibility = Visibility.Visible;
			};

			MediaElement.MediaEnded -= mediaEnded;
			// Ends any earlier video wait loop, then gives it 100 ms to exit before the media is
			// closed.
			stopVideoLoading = true;
            Thread.Sleep(100);
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                MediaElement.Close();
            }));

			if (sender is VideoViewModel)
			{
				MediaElement.MediaEnded += mediaEnded;

				selectedPictureViewModel = (VideoViewModel)sender;
				// For a video, Data.Path is the cached still, which is shown while the video
				// itself opens.
				LoadSelectedPicture(selectedPictureViewModel.Data.Path);


                VideoPlayVisibility = Visibility.Collapsed;
                ImageVisibility = Visibility.Visible;
                LoadingVisibility = Visibility.Visible;
                VideoVisibility = Visibility.Collapsed;


				videoLoaded = false;
				bool opened = false;
                bool failed = false;

                RoutedEventHandler mediaOpened = (s, e) =>
				{
					opened = true;
					videoLoaded = true;
				};

                EventHandler<ExceptionRoutedEventArgs> mediaError = (s, e) =>
                {
                    failed = true;
                };

                try
                {
                    SelectedPictureVisibility = Visibility.Visible;
                    BorderVisibility = Visibility.Visible;

                    LoadingVisibility = Visibility.Collapsed;
                    VideoPlayVisibility = Visibility.Visible;

                    MediaElement.MediaOpened += mediaOpened;
                    MediaElement.MediaFailed += mediaError;

                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
					    // The source is assigned and stopped on the dispatcher, so the video opens
					    // without starting playback. Playback waits for PlayVideoCommand.
					    MediaElement.Source = new Uri(((Video)selectedPictureViewModel.Data).VideoFile);
					    MediaElement.Stop();
                    }));

                    DateTime t = DateTime.Now;

                    stopVideoLoading = false;
					// Blocks, pumping the dispatcher, until the media opens or fails, a newer
					// selection sets stopVideoLoading, or 10 seconds pass.
					while (!opened && !failed && !stopVideoLoading)
                    {
                        DoEvents();
						if (TimeoutReached(t))
						{
							break;
						}
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e, "Loading image '{0}' has failed.", selectedPictureViewModel.Data.Path);
                }
                finally
                {
                    // Both handlers are removed in every case, so an earlier selection's handlers
                    // cannot change opened or failed later.
                    MediaElement.MediaOpened -= mediaOpened;
                    MediaElement.MediaFailed -= mediaError;
                }
			}
			else if (sender is PictureViewModel)
			{
				selectedPictureViewModel = (PictureViewModel)sender;
				LoadSelectedPicture(selectedPictureViewModel.Data.Path);
				BorderVisibility = Visibility.Visible;

				VideoPlayVisibility = Visibility.Collapsed;
				LoadingVisibility = Visibility.Collapsed;
				VideoVisibility = Visibility.Collapsed;
				ImageVisibility = Visibility.Visible;
			}
		}

		/// <summary>
		/// Scrolls in 10 steps of 50 ms, about half a second in total. With toMiddle the item is
		/// centred. For example, with a 1000 px strip and 100 px thumbnails the bounds are 450, so
		/// an item at 300 gives target 0 and one at 1000 gives 550.
		/// </summary>
		private void AnimateScrolling(double newOffset, bool toMiddle)
		{
			animationStart = DateTime.Now.Ticks;
			double PictureBounds = (PictureStripWidth / 2) - (ThumbnailWidth / 2);
			double target = 0;
			if (toMiddle)
			{
				if (newOffset < PictureBounds)
					target = 0;
				else
					target = newOffset - PictureBounds;
			}
			else
			{
				target = newOffset;
			}
			
			double diff = target - offset;
			double step = diff / 10;

			DispatcherTimer scrollTimer = new DispatcherTimer();
			scrollTimer.Tag = animationStart;
			scrollTimer.Interval = TimeSpan.FromMilliseconds(50);
			scrollTimer.Start();
			int i = 0;
            scrollTimer.Tick += (s, e) =>
            {
                i++;
                offset += step;
                OnPropertyChanged("Offset");
                if (i > 9)
                {
                    Offset = target;
                    scrollTimer.Stop();
                }
                // A newer call has changed animationStart, so this older animation gives way to
                // it.
                if ((long)scrollTimer.Tag != animationStart)
                {
                    scrollTimer.Stop();
                }
            };
		}

        /// <summary>
        /// Measured in local wall-clock time from the moment the wait began.
        /// </summary>
        private static bool TimeoutReached(DateTime time)
        {
            return DateTime.Now - time > TimeSpan.FromSeconds(10);
        }

		private void LoadSelectedPicture(string file)
		{
			System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => {
                FileStream fs = null;
                try
                {
                    fs = new FileStream(file, FileMode.Open, FileAccess.Read);
                    BitmapDecoder bd = BitmapDecoder.Create(fs, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.None);
                    BitmapFrame frame = bd.Frames[0];
                    frame.Freeze();
                    // The scale factors reduce to minSize/maxSize on both axes, so the picture's
                    // shorter side fits the shorter side of the area. For example, 4000 by 3000 in
                    // a 1000 by 1000 area scales by 1/3 to about 1333 by 1000.
                    double minSize = AreaWidth < AreaHeight ? AreaWidth : AreaHeight;
                    double maxSize = frame.Width < frame.Height ? frame.Width : frame.Height;

                    TransformedBitmap tb = new TransformedBitmap(frame, new ScaleTransform(frame.Width / maxSize * minSize / frame.Width, frame.Height / maxSize * minSize / frame.Height));

                    BitmapFrame newFrame = BitmapFrame.Create(tb);
                    // The scaled frame is re-encoded as a top-quality JPEG in memory and reloaded
                    // as a frozen BitmapImage, which detaches it from the source file so the
                    // FileStream can be closed.
                    MemoryStream memStream = new MemoryStream();
                    JpegBitmapEncoder encoder = new JpegBitmapEncoder();
                    encoder.QualityLevel = 100;
    				encoder.Frames.Add(newFrame);
    				encoder.Save(memStream);
    				memStream.Seek(0, SeekOrigin.Begin);
                    BitmapImage b = new BitmapImage();
				    b.BeginInit();
				    b.CacheOption = BitmapCacheOption.None;
                    b.StreamSource = memStream;
				    b.EndInit();
				    b.Freeze();

				    // Assigning through the setter moves the old picture into the previous slot
				    // and refreshes the checkmark.
				    SelectedPicture = b;

                    try { fs.Close(); }
                    catch { }
                    fs = null;
                }
                catch (Exception e)
                {
				    Logger.Error(e, "Loading image '{0}' has failed.", file);
                    if (fs != null)
                    {
                        try { fs.Close(); }
                        catch { }
                    }
                }
    		}));
        }

        /// <summary>
        /// Releases the full bitmap of each item whose LastViewed is more than 5 minutes old.
        /// </summary>
        private void ClearUnused()
        {
            DateTime now = DateTime.Now - TimeSpan.FromMinutes(5);
            foreach (var p in Pictures)
            {
                if (p.LastViewed < now)
                {
                    p.ClearImage();
                }
            }
        }

        private void updateTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopped while working so that a slow pass cannot overlap the next tick. ClearUnused
            // runs on the dispatcher because it iterates the bound collection.
            updateTimer.Stop();

            UpdatePictures();
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(ClearUnused));

            updateTimer.Start();
        }

        /// <summary>
        /// Reloads only once requests have been quiet for more than 100 ms, then re-arms itself, so
        /// it keeps firing every 500 ms until disposed.
        /// </summary>
        private void lastUpdateRequestTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            lastUpdateRequestTimer.Stop();
            if (DateTime.Now > lastUpdateRequest + TimeSpan.FromMilliseconds(100))
            {
                UpdatePicturesInternal();
            }
            lastUpdateRequestTimer.Start();
        }

        private void UpdatePicturesInternal()
        {
            // Setting the flag before taking the lock makes a pass that is already running stop at
            // its next item. A new pass then starts from the latest offset.
            breakUpdatePictures = true;
            lock (updatePicturesLock)
            {
                breakUpdatePictures = false;
                ThumbnailLoader.ClearJobs(false);
                // Loads a window of thumbnails around the offset with a margin of 5 on each side.
                // With a 1000 px strip, 100 px thumbnails and offset 550, visiblePictures is 15
                // and start is -10, so indices 0 to 20 are loaded.
                int visiblePictures = (int)(PictureStripWidth / ThumbnailWidth) + 5;
                int start = (int)(offset / ThumbnailWidth) - visiblePictures;

                for (int i = start; i <= start + 2 * visiblePictures; i++)
                {
                    if (breakUpdatePictures)
                    {
                        break;
                    }
                    if (0 <= i && i < Pictures.Count)
                    {
                        Pictures[i].LoadBitmap();
                    }
                }
            }
        }

		public void DeselectPictures()
        {
			// Holds whether the first slot was filled before clearing. StackCleared is raised only
			// in that case.
			bool wasEmpty = Picture1 != null;

			foreach (var item in Pictures)
				item.Marked = false;

			ServiceProvider.SelectedFiles.Clear();

			Picture1 = null;
			Picture2 = null;
			Picture3 = null;
			Picture4 = null;

			OnPropertyChanged("Picture1");
			OnPropertyChanged("Picture2");
			OnPropertyChanged("Picture3");
			OnPropertyChanged("Picture4");

			OnPropertyChanged("Counter");

			UpdateAddRemove();

			if (wasEmpty && StackCleared != null)
				StackCleared(this, EventArgs.Empty);
		}

        private void DisplayThankYouScreen()
        {
            thankYouScreenDisplayTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Only a full dispose detaches events, stops both timers and clears the view, and it does
        /// so on the dispatcher because the view and MediaElement belong to it.
        /// </summary>
        protected override void InternalDispose(bool unmanagedOnly)
        {
			base.InternalDispose(unmanagedOnly);

            if (!unmanagedOnly)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => { 
                    MainWindowViewModel.Instance.IdleScreenHidden -= Instance_IdleScreenHidden;

                    lastUpdateRequestTimer.Enabled = false;
				    lastUpdateRequestTimer.Elapsed -= lastUpdateRequestTimer_Elapsed;

                    updateTimer.Enabled = false;
				    updateTimer.Elapsed -= updateTimer_Elapsed;

                    ClearView();

                    ServiceProvider.DeviceServer.NewImage -= DeviceService_NewImage;
					ServiceProvider.DeviceServer.NewSettings -= DeviceService_NewSettings;
                }));
            }
        }

		internal void ClearView()
		{
			DeselectPictures();
			ClearQueue();
			SelectedPicture = null;
			PreviousPicture = null;
			selectedPictureViewModel = null;
			previousPictureViewModel = null;

			// Stopping playback and emptying the bound collection have to run on the dispatcher.
			System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => { 
				MediaElement.Stop();
				Pictures.Clear();
			}));

			Picture1 = null;
			Picture2 = null;
			Picture3 = null;
			Picture4 = null;

			ServiceProvider.SelectedFiles.Clear();
		}

		/// <summary>
		/// Outside kiosk mode, returning from the idle screen drops the previous guest's stack and
		/// shows the newest picture.
		/// </summary>
		private void Instance_IdleScreenHidden(object sender, EventArgs e)
		{
            if (!ServiceProvider.KioskMode)
            {
                DeselectPictures();
			    SelectLatestPicture();
            }
		}

		public void SelectLatestPicture()
		{
            var p = Pictures.LastOrDefault();
            // The select command is run only when the newest item is not already selected, so its
            // image is not reloaded needlessly.
            if (p != null && !p.IsSelected)
			    p.SelectCommand.Execute(null);
			ScrollToLatestPicture();
		}

		public void ScrollToLatestPicture()
		{
			// Scrolls so the end of the content lines up with the right edge of the strip. A 3000
			// px strip in a 1000 px view gives an offset of 2000.
			double diff = pictureStripMaxWidth - pictureStripWidth;

            AnimateScrolling(diff, false);
		}

		public void GoToNextPicture()
		{
			if (selectedPictureViewModel != null)
			{
				// Neighbours are found by their stored Index, not by their position in the
				// collection. Nothing happens at either end of the strip.
				PictureViewModel next = Pictures.FirstOrDefault(p => p.Index == selectedPictureViewModel.Index + 1);
				if (next != null)
					next.SelectCommand.Execute(null);
			}
		}

		public void GoToPreviousPicture()
		{
			if (selectedPictureViewModel != null)
			{
				PictureViewModel next = Pictures.FirstOrDefault(p => p.Index == selectedPictureViewModel.Index - 1);
				if (next != null)
					next.SelectCommand.Execute(null);
			}
		}

        /// <summary>
        /// Only records the request and arms the timer. The reload itself happens in
        /// lastUpdateRequestTimer_Elapsed.
        /// </summary>
        public void UpdatePictures()
		{
            lastUpdateRequest = DateTime.Now;
			lastUpdateRequestTimer.Start();
		}

		public void UpdateLastActivity()
		{
			if (ignoreLastActivityTill < DateTime.UtcNow)
			{
				lastActivity = DateTime.UtcNow;
			}
		}

		#region Commands
		private Command buttonLeftCommand = null;
		private Command buttonRightCommand = null;
		private Command addToStackCommand = null;
		private Command removeFromStackCommand = null;
		private Command clearStackCommand = null;
		private Command playVideoCommand = null;
		private Command stopVideoCommand = null;
		private Command nextPictureCommand = null;
		private Command previousPictureCommand = null;
		private Command sharingScreenCommand = null;

		public Command ButtonLeftCommand
		{
			get
			{
				if (buttonLeftCommand == null)
				{
					buttonLeftCommand = new Command((p) => ButtonLeftCommandAction(), (p) => CanExecuteButtonLeftCommand());
				}
				return buttonLeftCommand;
			}
		}

		private void ButtonLeftCommandAction()
		{
			// Nudges the strip 10 pixels. The Offset setter already reloads the visible
			// thumbnails.
			Offset -= 10;
			UpdatePicturesInternal();
		}

		private bool CanExecuteButtonLeftCommand()
		{
			return true;
		}

		public Command ButtonRightCommand
		{
			get
			{
				if (buttonRightCommand == null)
				{
					buttonRightCommand = new Command((p) => ButtonRightCommandAction(), (p) => CanExecuteButtonRightCommand());
				}
				return buttonRightCommand;
			}
		}

		private void ButtonRightCommandAction()
		{
			Offset += 10;
			UpdatePicturesInternal();
		}

		private bool CanExecuteButtonRightCommand()
		{
			return true;
		}

		public Command AddToStackCommand
		{
			get
			{
				if (addToStackCommand == null)
				{
					addToStackCommand = new Command((p) => AddToStackCommandAction(), (p) => CanExecuteAddToStackCommand());
				}
				return addToStackCommand;
			}
		}

        /// <summary>
        /// Toggles the selected item in or out of the stack. Marking adds a SelectedFile, holding
        /// the video file or the image as DataPath and the shown image as ImagePath, plus a 200 px
        /// clone placed in the first empty slot. Unmarking removes them and closes the gap.
        /// </summary>
        private void AddToStackCommandAction()
		{
			selectedPictureViewModel.Marked = !selectedPictureViewModel.Marked;

			if (selectedPictureViewModel.Marked)
			{
				if (selectedPictureViewModel is VideoViewModel)
					ServiceProvider.SelectedFiles.Add(new SelectedFile { DataPath = ((Video)selectedPictureViewModel.Data).VideoFile, ImagePath = selectedPictureViewModel.Data.Path });
				else
					ServiceProvider.SelectedFiles.Add(new SelectedFile { DataPath = selectedPictureViewModel.Data.Path, ImagePath = selectedPictureViewModel.Data.Path });
                // The clone is always a plain PictureViewModel built from the shown image path.
                // For a video this is the cached still, and the video controls setting is copied
                // over.
                var clone = new PictureViewModel(new Picture() {Path = selectedPictureViewModel.Data.Path }, 200, 200, 0);
				clone.VideoControlsVisibility = selectedPictureViewModel.VideoControlsVisibility;
				clone.LoadBitmap();

				bool first = Picture1 == null;

				if (Picture1 == null)
				{
					Picture1 = clone;
					OnPropertyChanged("Picture1");
				}
				else if (Picture2 == null)
				{
					Picture2 = clone;
					OnPropertyChanged("Picture2");
				}
				else if (Picture3 == null)
				{
					Picture3 = clone;
					OnPropertyChanged("Picture3");
				}
				else if (Picture4 == null)
				{
					Picture4 = clone;
					OnPropertyChanged("Picture4");
				}

				OnPropertyChanged("Counter");

				UpdateAddRemove();

				if (first)
				{
					if (AddedToStack != null)
					{
						AddedToStack(this, EventArgs.Empty);
					}
				}

                // With a single-item selection, choosing an item moves straight to sharing.
                if (ServiceProvider.MaxSelectionCount == 1)
                {
                    SharingScreenCommandAction();
                }
			}
			else
			{
				string path = selectedPictureViewModel.Data.Path;
				if (selectedPictureViewModel is VideoViewModel)
					path = ((Video)selectedPictureViewModel.Data).VideoFile;
				// The SelectedFile is matched by DataPath, which for a video is the video file,
				// the same value that was stored when it was added.
				ServiceProvider.SelectedFiles.Remove(ServiceProvider.SelectedFiles.Find(s => s.DataPath == path));

				foreach (var pic in Pictures)
				{
					if (pic.Data.Path == selectedPictureViewModel.Data.Path)
					{
						pic.Marked = false;
						break;
					}
				}

				// Later slots shift down to fill the gap. For example, with A, B and C stacked,
				// removing B leaves A, C and two empty slots.
				if (Picture1.Data.Path == selectedPictureViewModel.Data.Path)
				{
					Picture1 = Picture2;
					Picture2 = Picture3;
					Picture3 = Picture4;
					Picture4 = null;
				}
				else if (Picture2.Data.Path == selectedPictureViewModel.Data.Path)
				{
					Picture2 = Picture3;
					Picture3 = Picture4;
					Picture4 = null;
				}
				else if (Picture3.Data.Path == selectedPictureViewModel.Data.Path)
				{
					Picture3 = Picture4;
					Picture4 = null;
				}
				else if (Picture4.Data.Path == selectedPictureViewModel.Data.Path)
				{
					Picture4 = null;
				}

				OnPropertyChanged("Picture1");
				OnPropertyChanged("Picture2");
				OnPropertyChanged("Picture3");
				OnPropertyChanged("Picture4");

				OnPropertyChanged("Counter");

				UpdateAddRemove();

				if (Picture1 == null)
				{
					if (StackCleared != null)
						StackCleared(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// When nothing is selected, or the selected item is already marked, this allows the
		/// command so that unmarking works. Otherwise adding is allowed only if the item is not in
		/// the first three slots and the fourth slot is free.
		/// </summary>
		private bool CanExecuteAddToStackCommand()
		{
			if (selectedPictureViewModel != null && !selectedPictureViewModel.Marked)
				return (Picture1 == null || (Picture1 != null && Picture1.Data.Path != selectedPictureViewModel.Data.Path)) &&
					   (Picture2 == null || (Picture2 != null && Picture2.Data.Path != selectedPictureViewModel.Data.Path)) &&
					   (Picture3 == null || (Picture3 != null && Picture3.Data.Path != selectedPictureViewModel.Data.Path)) &&
					   Picture4 == null;
			else
				return true;
		}

		public Command RemoveFromStackCommand
		{
			get
			{
				if (removeFromStackCommand == null)
				{
					removeFromStackCommand = new Command((p) => RemoveFromStackCommandAction(p), (p) => CanExecuteRemoveFromStackCommand(p));
				}
				return removeFromStackCommand;
			}
		}

		/// <summary>
		/// The parameter is normally a stacked clone and falls back to the selected strip item when
		/// null.
		/// </summary>
		private void RemoveFromStackCommandAction(object parameter)
		{
			if (parameter == null)
				parameter = selectedPictureViewModel;

			string path = ((PictureViewModel)parameter).Data.Path;

			// Clones carry only the image path, so the SelectedFile is matched by ImagePath, which
			// is the still for a video.
			ServiceProvider.SelectedFiles.Remove(ServiceProvider.SelectedFiles.Find(s => s.ImagePath == path));

			foreach (var pic in Pictures)
			{
				if (pic.Data.Path == ((PictureViewModel)parameter).Data.Path)
				{
					pic.Marked = false;
					break;
				}
			}

			if (Picture1.Data.Path == ((PictureViewModel)parameter).Data.Path)
			{
				Picture1 = Picture2;
				Picture2 = Picture3;
				Picture3 = Picture4;
				Picture4 = null;
			}
			else if (Picture2.Data.Path == ((PictureViewModel)parameter).Data.Path)
			{
				Picture2 = Picture3;
				Picture3 = Picture4;
				Picture4 = null;
			}
			else if (Picture3.Data.Path == ((PictureViewModel)parameter).Data.Path)
			{
				Picture3 = Picture4;
				Picture4 = null;
			}
			else if (Picture4.Data.Path == ((PictureViewModel)parameter).Data.Path)
			{
				Picture4 = null;
			}

			OnPropertyChanged("Picture1");
			OnPropertyChanged("Picture2");
			OnPropertyChanged("Picture3");
			OnPropertyChanged("Picture4");

			OnPropertyChanged("Counter");

			UpdateAddRemove();

			if (Picture1 == null)
			{
				if (StackCleared != null)
					StackCleared(this, EventArgs.Empty);
			}
		}

		private bool CanExecuteRemoveFromStackCommand(object parameter)
		{
			return true;
		}

		public Command ClearStackCommand
		{
			get
			{
				if (clearStackCommand == null)
				{
					clearStackCommand = new Command((p) => ClearStackCommandAction(), (p) => CanExecuteClearStackCommand());
				}
				return clearStackCommand;
			}
		}

		/// <summary>
		/// Empties both the file list and all four slots, clears every mark, and always raises
		/// StackCleared.
		/// </summary>
		private void ClearStackCommandAction()
		{
			ServiceProvider.SelectedFiles.Clear();

			foreach (var pic in Pictures)
			{
				pic.Marked = false;
			}

			if (Picture1 != null)
			{
				Picture1.Marked = false;
				Picture1 = null;
			}

			if (Picture2 != null)
			{
				Picture2.Marked = false;
				Picture2 = null;
			}

			if (Picture3 != null)
			{
				Picture3.Marked = false;
				Picture3 = null;
			}

			if (Picture4 != null)
			{
				Picture4.Marked = false;
				Picture4 = null;
			}

			OnPropertyChanged("Picture1");
			OnPropertyChanged("Picture2");
			OnPropertyChanged("Picture3");
			OnPropertyChanged("Picture4");

			OnPropertyChanged("Counter");

			UpdateAddRemove();

			if (StackCleared != null)
				StackCleared(this, EventArgs.Empty);
		}

		private bool CanExecuteClearStackCommand()
		{
			return Picture1 != null;
		}

		public Command PlayVideoCommand
		{
			get
			{
				if (playVideoCommand == null)
				{
					playVideoCommand = new Command((p) => PlayVideoCommandAction(), (p) => CanExecutePlayVideoCommand());
				}
				return playVideoCommand;
			}
		}

		private void PlayVideoCommandAction()
		{
			try
			{
				// Stopping first makes each play request restart the video from the beginning.
				MediaElement.Stop();

				MediaElement.Play();
				VideoPlayVisibility = Visibility.Collapsed;
				ImageVisibility = Visibility.Collapsed;
				VideoVisibility = Visibility.Visible;

                // Tells the next selection change to capture the frame that is showing.
                videoPlayStarted = true;
			}
			catch (Exception e)
			{
				Logger.Error(e, "Starting video has failed");
			}
		}

		private bool CanExecutePlayVideoCommand()
		{
			return true;
		}

		public Command StopVideoCommand
		{
			get
			{
				if (stopVideoCommand == null)
				{
					stopVideoCommand = new Command((p) => StopVideoCommandAction(), (p) => CanExecuteStopVideoCommand());
				}
				return stopVideoCommand;
			}
		}

		private void StopVideoCommandAction()
		{
			try
			{
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => { 
				    MediaElement.Stop();
                }));
				
				// The video surface stays visible, with the play button shown over it.
				VideoPlayVisibility = Visibility.Visible;
				ImageVisibility = Visibility.Collapsed;
				VideoVisibility = Visibility.Visible;
			}
			catch (Exception e)
			{
				Logger.Error(e, "Stopping video has failed");
			}
		}

		private bool CanExecuteStopVideoCommand()
		{
			return true;
		}

		public Command NextPictureCommand
		{
			get
			{
				if (nextPictureCommand == null)
				{
					nextPictureCommand = new Command((p) => NextPictureCommandAction(), (p) => CanExecuteNextPictureCommand());
				}
				return nextPictureCommand;
			}
		}

		private void NextPictureCommandAction()
		{
			GoToNextPicture();
		}

		private bool CanExecuteNextPictureCommand()
		{
			return true;
		}

		public Command PreviousPictureCommand
		{
			get
			{
				if (previousPictureCommand == null)
				{
					previousPictureCommand = new Command((p) => PreviousPictureCommandAction(), (p) => CanExecutePreviousPictureCommand());
				}
				return previousPictureCommand;
			}
		}

		private void PreviousPictureCommandAction()
		{
			GoToPreviousPicture();
		}

		private bool CanExecutePreviousPictureCommand()
		{
			return true;
		}

        public Command SharingScreenCommand
        {
            get
            {
                if (sharingScreenCommand == null)
                {
                    sharingScreenCommand = new Command((p) => SharingScreenCommandAction(), (p) => CanExecuteSharingScreenCommand());
                }
                return sharingScreenCommand;
            }
        }

        private void SharingScreenCommandAction()
        {
			// Any playing video is stopped before switching away from the home screen.
			if (selectedPictureViewModel is VideoViewModel)
				StopVideoCommandAction();

            MainWindowViewModel.Instance.ScreenType = ScreenType.SharingScreen;
        }

		private bool CanExecuteSharingScreenCommand()
        {
			return ServiceProvider.SelectedFiles.Count > 0;
		}

		#endregion
	}
}
