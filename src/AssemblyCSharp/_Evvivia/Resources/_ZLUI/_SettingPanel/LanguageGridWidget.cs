/*
 * Declares an empty class whose constructor does nothing and which holds no state.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

namespace AssemblyCSharp._Evvivia.Resources._ZLUI._SettingPanel
{
    public class LanguageGridWidget
    {
        public LanguageGridWidget()
        {

        }
    }
}
