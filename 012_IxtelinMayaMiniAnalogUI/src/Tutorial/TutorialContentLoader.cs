/*
 * Builds one shared instance of each of three tutorial content objects, keyed 0 to 2, in the
 * static constructor and returns them by index.
 */
using System;
using System.Collections.Generic;

namespace Ixtelin.MayaMiniAnalog.UI.Tutorial
{
    internal class TutorialContentLoader
    {
        private static readonly Dictionary<int, Object> DictTutorialContent;

        static TutorialContentLoader()
        {
            DictTutorialContent = new Dictionary<int, object>
            {
                {0, new Tutorial1()},
                {1, new Tutorial2()},
                {2, new Tutorial3()}
            };
        }

        internal static Object GetTutorialContent(int tutorialIndex)
        {
            // Any index other than 0, 1 or 2 throws KeyNotFoundException.
            return DictTutorialContent[tutorialIndex];
        }
    }
}
