/*
 * Picks the resource manager for displayed strings: English, Chinese or Japanese. The choice is
 * made on each read of showstr from AoftInfo.SoftInfo.UseLanguage, falling back to the current
 * thread's culture when that setting is NONE, so a change to either one takes effect on the next
 * read.
 */
using System.Linq;
using System.Threading;
using System.Resources;

namespace Quabelix.LanguageResource
{
    public static class DisplayString
    {

        public static ResourceManager showstr
        {
            get
            {
                // English is the starting value and stays in place for any language value not
                // matched below.
                ResourceManager _displayManager = DisplayString.showstr_en;
                if (AoftInfo.SoftInfo.UseLanguage == Quabelix.AoftInfo.SoftInfo.Languages.NONE)
                {
                    // Get Language from OS
                    _displayManager = _chooseLanguage();

                }
                else if (AoftInfo.SoftInfo.UseLanguage == Quabelix.AoftInfo.SoftInfo.Languages.JPN)
                { _displayManager = DisplayString.showstr_jp; }
                else if (AoftInfo.SoftInfo.UseLanguage == Quabelix.AoftInfo.SoftInfo.Languages.CHS)
                { _displayManager = DisplayString.showstr_cn; }
                else if (AoftInfo.SoftInfo.UseLanguage == Quabelix.AoftInfo.SoftInfo.Languages.ENG)
                { _displayManager = DisplayString.showstr_en; }
                else
                {
                    ; // keep default (English)
                }
                return _displayManager;
            }
        }

        /// <summary>
        /// Compares the three-letter Windows language name of the current thread's culture, not its
        /// UI culture. CHS and CHT both map to the Chinese resources. Any other name, including the
        /// other Chinese variants listed below, falls back to English.
        /// </summary>
        private static ResourceManager _chooseLanguage()
        {
            ResourceManager ret;

            //
            // ThreeLetterWindowsLanguageName
            //
            // 英語 : ENU
            // 中国語簡体字（中国） : CHS
            // 中国語繁体字（香港） : ZHH
            // 中国語繁体字（マカオ） : ZHM
            // 中国語繁体字（シンガポール）:ZHI
            // 中国語繁体字（台湾）：CHT
            // 日本語 : JPN

            if (Thread.CurrentThread.CurrentCulture.ThreeLetterWindowsLanguageName == "CHS")
            {
                ret = DisplayString.showstr_cn;
            }
            else if (Thread.CurrentThread.CurrentCulture.ThreeLetterWindowsLanguageName == "JPN")
            {
                ret = DisplayString.showstr_jp;
            }
            else if (Thread.CurrentThread.CurrentCulture.ThreeLetterWindowsLanguageName == "CHT")
            {
                ret = DisplayString.showstr_cn;
            }
            else
            {
                ret = DisplayString.showstr_en;
            }
            return ret;
        }

        // 共通リソース      
        public static ResourceManager showstr_en = new ResourceManager(typeof(Quabelix.LanguageResource.DisplayString_EN));
        /// <summary>
        /// Like showstr_en, each manager finds its resources by the given type's full name and
        /// assembly. All three are created when the class is first used, and because they are
        /// public, non-readonly fields, assigning one changes what showstr returns.
        /// </summary>
        public static ResourceManager showstr_cn = new ResourceManager(typeof(Quabelix.LanguageResource.DisplayString_CN));
        public static ResourceManager showstr_jp = new ResourceManager(typeof(Quabelix.LanguageResource.DisplayString_JP));        
    }
}
