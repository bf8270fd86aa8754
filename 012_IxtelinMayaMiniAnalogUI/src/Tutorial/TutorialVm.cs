using System;
using System.ComponentModel;
using System.Windows.Input;

namespace Ixtelin.MayaMiniAnalog.UI.Tutorial
{
    /// <summary>
    /// The tutorial window's DataContext: hands the window the tutorial content that
    /// TutorialContentLoader holds, one page at a time, and the page moves of its back and next
    /// buttons. A new TutorialIndex is reported for itself and for TutorialContent, which reads it.
    /// </summary>
    public class TutorialVm : INotifyPropertyChanged
    {
        /// <summary>
        /// The loader's pages: 0, 1 and 2.
        /// </summary>
        private const int PageCount = 3;

        private int tutorialIndex;

        public TutorialVm()
        {
            BackCommand = new PageCommand(this, -1);
            NextCommand = new PageCommand(this, 1);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Which of the loader's pages (0, 1 or 2) the window shows; the first one by default.
        /// </summary>
        public int TutorialIndex
        {
            get { return tutorialIndex; }
            set
            {
                tutorialIndex = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TutorialIndex)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TutorialContent)));
            }
        }

        public Object TutorialContent
        {
            get { return TutorialContentLoader.GetTutorialContent(TutorialIndex); }
        }

        /// <summary>
        /// The window's btnBack: the page before.
        /// </summary>
        public ICommand BackCommand { get; }

        /// <summary>
        /// The window's btnNextDetail: the page after.
        /// </summary>
        public ICommand NextCommand { get; }

        /// <summary>
        /// Moves the tutorial by a number of pages; offered only while that page exists.
        /// </summary>
        private class PageCommand : ICommand
        {
            private readonly TutorialVm _tutorialVm;
            private readonly int _step;

            public PageCommand(TutorialVm tutorialVm, int step)
            {
                _tutorialVm = tutorialVm;
                _step = step;
            }

            public event EventHandler CanExecuteChanged
            {
                add { CommandManager.RequerySuggested += value; }
                remove { CommandManager.RequerySuggested -= value; }
            }

            public bool CanExecute(object parameter)
            {
                int index = _tutorialVm.TutorialIndex + _step;
                return index >= 0 && index < PageCount;
            }

            public void Execute(object parameter)
            {
                _tutorialVm.TutorialIndex += _step;
            }
        }
    }
}
