/*
 * Shows a tutorial window whose media element plays whenever its source is set or the window
 * loads, and restarts from zero when playback ends, so the clip loops. While the window is active,
 * an overlay border found on the main window is made visible, and clicking it closes the tutorial
 * and refocuses the main window. Closing stops playback, clears the source and hides the overlay
 * again.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ixtelin.MayaMiniAnalog.UI.Tutorial
{
    /// <summary>
    /// The new Tutorial window to be shown with tutorial detail, including media(Gif/Video player)
    /// </summary>
    public partial class TutorialWindow
    {
        /// <summary>
        /// Looked up by name once per instance; it is null when the main window or the named
        /// element is absent, and every use checks for that.
        /// </summary>
        private readonly Border _overlayBorder = Application.Current.MainWindow?.FindName("overlayBorder") as Border;

        public TutorialWindow()
        {
            InitializeComponent();
            MediaElement.MediaEnded += MediaElement_MediaEnded;
            // MediaElement exposes no event for Source changes, so a property descriptor watches
            // the dependency property and starts playback as soon as a new source is assigned.
            var sourceDescriptor = DependencyPropertyDescriptor.FromProperty(System.Windows.Controls.MediaElement.SourceProperty, typeof(System.Windows.Controls.MediaElement));
            EventHandler onSourceChanged = (sender, args) =>
            {
                if (MediaElement.Source != null)
                {
                    MediaElement.Play();
                }
            };
            sourceDescriptor.AddValueChanged(MediaElement, onSourceChanged);
            // Detaching on close keeps the value-changed subscription from outliving the window.
            Closed += (sender, args) => sourceDescriptor.RemoveValueChanged(MediaElement, onSourceChanged);
            Closing += ObjWindow_Closing;
            Loaded += (sender, args) =>
            {
                if (MediaElement.Source != null)
                {
                    MediaElement.Play();
                }
            };

            if (_overlayBorder != null)
            {
                _overlayBorder.MouseLeftButtonUp += _overlayBorder_MouseLeftButtonUp;
            }
        }

        private void _overlayBorder_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Close();
            Application.Current.MainWindow?.Focus();
        }

        private void ObjWindow_Closing(object sender, CancelEventArgs e)
        {
            StopMedia();
        }

        private void StopMedia()
        {
            MediaElement.Stop();
            // Clearing the source also raises the source-changed handler, which skips playback
            // because the source is now null.
            MediaElement.Source = null;
        }

        private void MediaElement_MediaEnded(object sender, RoutedEventArgs e)
        {
            MediaElement.Position = TimeSpan.FromSeconds(0);
            MediaElement.Play();
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            if (_overlayBorder != null)
            {
                _overlayBorder.Visibility = Visibility.Visible;
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (_overlayBorder != null)
            {
                _overlayBorder.Visibility = Visibility.Hidden;
            }
        }

        private void BtnBack_OnClick(object sender, RoutedEventArgs e)
        {
            if (MediaElement.Source != null)
            {
                MediaElement.Play();
            }
        }

        private void BtnClose_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
