/*
 * Lets the user pick one of 25 languages with radio buttons, for the app (lang_a) or for reports
 * (lang_r), as m_mode says. On Loaded, the labels are filled and the radio for the stored language
 * is checked. Only the Close button writes the choice back: Finish stores the checked index and
 * sets m_change if it differs. Closing the window any other way leaves the settings untouched. The
 * radio index equals the ENUM_APP.LANGUAGE value.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SJ_FreeSoft_Main
{
    /// <summary>
    /// SJLanguage.xaml の相互作用ロジック
    /// </summary>
    public partial class SJLanguage : Window
    {
        /// <summary>
        /// 25 languages, from ENUM_APP.LANGUAGE.TOTAL.
        /// </summary>
        private const int LANG_NO = (int)ENUM_APP.LANGUAGE.TOTAL;

        /// <summary>
        /// Language table rows holding each language's name, in ENUM_APP.LANGUAGE order. The
        /// position must match the radio order in Init_Control_Table and the order of DB_LANG_COL.
        /// </summary>
        private int[] LANGUAGE_NO = 
        {
            (int)LANGUAGE_DATA.L_JAPANESE,      // ja-JP
            (int)LANGUAGE_DATA.L_ENGLISH,       // en-US
            (int)LANGUAGE_DATA.L_GERMAN,        // de-DE
            (int)LANGUAGE_DATA.L_FRANCAIS,      // fr-FR
            (int)LANGUAGE_DATA.L_ITALIAN,       // it-IT
            (int)LANGUAGE_DATA.L_SPANISH,       // es-ES
            (int)LANGUAGE_DATA.L_PORTUGUESE,    // pt-PT
            (int)LANGUAGE_DATA.L_KOREAN,        // ko-KR
            (int)LANGUAGE_DATA.L_TAIWANESE,     // zh-TW
            (int)LANGUAGE_DATA.L_CHINEASE,      // zh-CN
            (int)LANGUAGE_DATA.L_CZECH,         // cs-CZ
            (int)LANGUAGE_DATA.L_POLAND,        // pl-PL
            (int)LANGUAGE_DATA.L_HUNGARIAN,     // hu-HU
            (int)LANGUAGE_DATA.L_TURKISH,       // tr-TR
            (int)LANGUAGE_DATA.L_SWEDISH,       // sv-SE
            (int)LANGUAGE_DATA.L_DUTCH,         // nl-NL
            (int)LANGUAGE_DATA.L_RUSSIAN,       // ru-RU
            (int)LANGUAGE_DATA.L_SLOVENE,       // sl-SI
            (int)LANGUAGE_DATA.L_ROMANIAN,      // ro-RO
            (int)LANGUAGE_DATA.L_BULGARIAN,     // bg-BG
            (int)LANGUAGE_DATA.L_FINISH,        // fi-FI
            (int)LANGUAGE_DATA.L_THAI,          // th-TH
            (int)LANGUAGE_DATA.L_MARAIS,        // af-ZA
            (int)LANGUAGE_DATA.L_INDONESIAN,    // id-ID
            (int)LANGUAGE_DATA.L_VIETNAMESE     // vi-VN
        };

        /// <summary>
        /// Filled by Init_Control_Table; LANG[i] stands for language value i.
        /// </summary>
        private RadioButton[] LANG = new RadioButton[LANG_NO];

        /// <summary>
        /// true edits the report language lang_r, false the app language lang_a. Set_Radio reads it
        /// on Loaded, so it must be set before then.
        /// </summary>
        public bool m_mode = false;  //a:PREVIEW r:REPORT
        /// <summary>
        /// Written only by Finish; the caller reads it after the window closes.
        /// </summary>
        public bool m_change = false;//変化ありなしを返す   	          

        private MainWindow m_main = (MainWindow)System.Windows.Application.Current.MainWindow;

        public SJLanguage()
        {
            this.InitializeComponent();

            this.Init_Pre();

            this.Loaded += (s, e) => this.Init_After();
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            Window_Style style = new Window_Style();

            base.OnSourceInitialized(e);

            style.SourceInitialized(this, SYSTEM.WS_CLOSE);
        }

        private void Button_Click_Close(object sender, RoutedEventArgs e)
        {
            // Finish reads the radios before Close, so the choice is stored before the window goes
            // away.
            this.Finish();
            this.Close();
        }

        private void Init_Pre()
        {
            this.Init_Control_Table();
            this.Init_DataContext();
        }

        private void Init_After()
        {
            this.Init_Language();
            this.Set_Radio();
            this.Init_Comm();
        }

        private void Finish()
        {
            int count;

            // The first checked radio's index is the new language. Example: FRANCAIS_R checked
            // gives count 3, which is FRA.
            for (count = 0; count < LANG_NO; count++)
            {
                if (this.LANG[count].IsChecked == true) break;
            }

            if (this.m_mode)
            {
                // Example: lang_r 0 and ENGLISH_R checked give 1, so m_change is true and lang_r
                // becomes 1.
                this.m_change = this.m_main.m_config_app[0].other.lang_r != count;
                this.m_main.m_config_app[0].other.lang_r = count;
            }
            else
            {
                this.m_change = this.m_main.m_config_app[0].other.lang_a != count;
                this.m_main.m_config_app[0].other.lang_a = count;
            }
        }

        private void Set_Radio() 
        {
            // Checks the radio for the stored value of the language being edited.
            this.LANG[(this.m_mode) ? this.m_main.m_config_app[0].other.lang_r : this.m_main.m_config_app[0].other.lang_a].IsChecked = true;
        }

        private void Init_Comm()
        {
            this.COMM.Text = this.m_main.Get_Port_Name();
        }

        private void Init_Language_All()
        {
            this.Set_Font();
            this.Init_Language();
        }

        private void Set_Font()
        {
            int count;
            string font = this.m_main.FONT_FAMILY[this.m_main.m_config_app[0].other.lang_a];

            this.FontFamily = new System.Windows.Media.FontFamily(font);
            for (count = 0; count < this.LANG.Length; count++) this.LANG[count].FontFamily = new System.Windows.Media.FontFamily(font);
            this.COMM.FontFamily = new System.Windows.Media.FontFamily(font);
            this.CLOSE.FontFamily = new System.Windows.Media.FontFamily(font);
        }

        private void Init_Language()
        {
            int count;
            string db_lang_col = this.m_main.DB_LANG_COL[this.m_main.m_config_app[0].other.lang_a];

            this.Title = this.m_main.m_dt.Rows[(int)LANGUAGE_DATA.LANGUAGE][db_lang_col].ToString();

            // Each radio is labelled in its own language: row LANGUAGE_NO[count] read from column
            // DB_LANG_COL[count], not from the app language column. Only the title and Close label
            // follow lang_a.
            for (count = 0; count < LANG_NO; count++) 
                this.LANG[count].Content = this.m_main.m_dt.Rows[LANGUAGE_NO[count]][this.m_main.DB_LANG_COL[count]].ToString();

            this.CLOSE.text = this.m_main.m_dt.Rows[(int)LANGUAGE_DATA.CLOSE][db_lang_col].ToString();
        }

        private void Init_DataContext() 
        {
            this.DataContext = this.m_main.m_user_control;
        }

        private void Init_Control_Table()
        {
            // Must follow ENUM_APP.LANGUAGE order, because the index is stored as the setting.
            RadioButton[] lang = 
            {
                this.JAPANESE_R, this.ENGLISH_R, this.GERMAN_R, this.FRANCAIS_R, this.ITALIAN_R,
                this.SPANISH_R, this.PORTUGUESE_R, this.KOREAN_R, this.TAIWANESE_R, this.CHINEASE_R,
                this.CZECH_R, this.POLAND_R, this.HUNGARIAN_R, this.TURKISH_R, this.SWEDISH_R,
                this.DUTCH_R, this.RUSSIAN_R, this.SLOVENE_R, this.ROMANIAN_R, this.BULGARIAN_R,
                this.FINISH_R, this.THAI_R, this.MARAIS_R, this.INDONESIAN_R, this.VIETNAMESE_R
            };

            // Copies all 25 entries, which fills LANG exactly.
            for (int count = 0; count < lang.Length; count++) this.LANG[count] = lang[count];
        }
    }
}
