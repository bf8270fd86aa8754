using System;

namespace Ixtelin.MayaMiniAnalog.UI.Tutorial
{
    /// <summary>
    /// The tutorial window's DataContext: hands the window the tutorial content that
    /// TutorialContentLoader holds.
    /// </summary>
    public class TutorialVm
    {
        /// <summary>
        /// Which of the loader's pages (0, 1 or 2) the window shows; the first one by default.
        /// </summary>
        public int TutorialIndex { get; set; }

        public Object TutorialContent
        {
            get { return TutorialContentLoader.GetTutorialContent(TutorialIndex); }
        }
    }
}
