using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Ixtelin.MayaMiniAnalog.UI.Tutorial
{
    /// <summary>
    /// The tutorial window's DataContext: hands the window the tutorial content that
    /// TutorialContentLoader holds, one page at a time.
    /// </summary>
    public class TutorialVm : INotifyPropertyChanged
    {
        private const int TutorialCount = 3;
        private int _tutorialIndex;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The content of the current tutorial page.
        /// </summary>
        public Object TutorialContent
        {
            get { return TutorialContentLoader.GetTutorialContent(_tutorialIndex); }
        }

        public int TutorialIndex
        {
            get { return _tutorialIndex; }
            set
            {
                // Stays within the pages the loader holds, so the content lookup never fails.
                _tutorialIndex = Math.Max(0, Math.Min(TutorialCount - 1, value));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TutorialIndex)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TutorialContent)));
            }
        }
    }
}
