/*
 * Settings window for the header image and footer text, which reads the main window's shared
 * config into its controls and writes them back only when the close button is pressed. The
 * constructor binds the data context right after InitializeComponent, and the Loaded handler then
 * applies the font and localized labels, fills the radio buttons and text boxes, and shows the
 * port name. The image button opens a file dialog whose chosen path goes into the header text box.
 * On close, Finish compares each edited value with the config, stores it, and sets m_change when
 * any value differed, for the caller to read after the window shuts.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace SJ_FreeSoft_Main
{
    //기타
    public partial class SJOther : Window
    {
        /// <summary>
        /// Set only by Finish, so it stays false if the window is closed any other way than the
        /// close button.
        /// </summary>
        public bool                                 m_change            = false;

        /// <summary>
        /// The config, the language table and the dialog helpers are all reached through this
        /// reference to the application's main window.
        /// </summary>
        private MainWindow                          m_main              = (MainWindow)Application.Current.MainWindow;

        public SJOther()
        {
            InitializeComponent();
            Init_Pre();             
            // The rest of the setup waits for Loaded so that the named controls are ready when
            // they are filled.
            Loaded += (s, e) => Init_After();   
        }

        private void Button_Click_Image(object sender, RoutedEventArgs e)
        {
            Set_Image();
        }

        private void Button_Click_Close(object sender, RoutedEventArgs e)     
        {
            // Finish must run before Close so the edits reach the config and m_change is set
            // before the caller reads it.
            Finish();
            Close();
        }

        private unsafe void Set_Image()
        {
            CSTRING         str_set         = new CSTRING();
            string          str_filter      = "";

            // The language index picks the column of the language table, and the LANGUAGE_DATA
            // value picks the row.
            int             lang            = m_main.m_config_app[0].other.lang_a;
            string          str_a           = m_main.DB_LANG_COL    [lang];
            string          str_image       = m_main.m_dt.Rows[(int)LANGUAGE_DATA.FILE_IMAGE][str_a].ToString();
            string          str_all_file    = m_main.m_dt.Rows[(int)LANGUAGE_DATA.FILE_ALL][str_a].ToString();

            // The dialog starts from the current header path and hands the chosen path back
            // through str_set.
            str_set.str                     = TOP_C.Text;
            // The FILE_IMAGE and FILE_ALL rows hold the localized labels for the image types and for
            // all files. The filter pairs each label with one pattern, giving png, jpg, bmp and then *.*.
            str_filter                      = $"{str_image} |*.png|{str_image} |*.jpg|{str_image} |*.bmp|{str_all_file} |*.*";

            // The fixed block pins the config so the pointer to filter.head stays valid for as
            // long as the dialog uses it.
            fixed (int* ptr = &m_main.m_config_app[0].filter.head)
            {
                if (m_main.Load_FileDialog(str_set, str_filter, ptr) == true)
                    return;
            }

            // Reached only when Load_FileDialog returns false; a true result leaves the text box
            // unchanged.
            TOP_C.Text = str_set.str;
        }

        private void Init_Pre()             //Use InitializeComponent
        {
            Init_DataContext();
        }

        private void Init_After()           //Use IsLoaded
        {
            Init_Language_All();
            Init_Radio();
            Init_Text();
            Init_Comm();
        }

        private void Finish()
        {
            int         changes = 0;
            // Each text is cut to one less than its buffer length, so with a limit of 8 a
            // 10-character entry keeps only its first 8 characters.
            int len_head = STRUCT_APP.BUF_LEN_FILE_PATH - 1;
            int len_foot = STRUCT_APP.BUF_LEN_BOTTOM - 1;

            // Each field that differs from the config adds 1 to changes, so any nonzero count sets
            // m_change.
            changes                         += m_main.m_config_app[0].other.image == Convert.ToInt32(USER_R.IsChecked) ? 0 : 1;
            // A checked user image button stores 1, and an unchecked or null IsChecked stores 0.
            m_main.m_config_app[0].other.image  = Convert.ToInt32(USER_R.IsChecked);

            string key                      = TOP_C.Text;
            int len                         = key.Length < len_head ? key.Length : len_head;
            key                             = key.Substring(0, len);
            // The comparison uses the cut text, so an entry that differs only past the limit
            // counts as unchanged.
            changes                         += m_main.m_config_app[0].other.image_s == key ? 0 : 1;
            m_main.m_config_app[0].other.image_s = key;

            key                             = FOOT_C.Text;
            len                             = key.Length < len_foot ? key.Length : len_foot;
            key                             = key.Substring(0, len);
            changes                         += m_main.m_config_app[0].other.foot == key ? 0 : 1;
            m_main.m_config_app[0].other.foot   = key;

            // Any count above zero converts to true.
            m_change                        = Convert.ToBoolean(changes);
        }

        private void Init_Radio()
        {
            // Value 0 checks the logo button and 1 checks the user image button; any other value
            // leaves both unchecked.
            MIVORIO_R.IsChecked            = m_main.m_config_app[0].other.image == 0 ? true : false;
            USER_R.IsChecked                = m_main.m_config_app[0].other.image == 1 ? true : false;
        }

        private void Init_Text()
        {
            TOP_C.Text                      = m_main.m_config_app[0].other.image_s;
            FOOT_C.Text                     = m_main.m_config_app[0].other.foot;
        }

        private void Init_Comm()
        {
            COMM.Text                       = m_main.Get_Port_Name();
        }

        private void Init_Language_All()
        {
            Set_Font();
            Init_Language();
        }

        private void Set_Font()
        {
            int index                       = m_main.m_config_app[0].other.lang_a;
            // Fonts are indexed by the same language value as the label column, so each language
            // gets its own font.
            string str                      = m_main.FONT_FAMILY[index];

            FontFamily                      = new FontFamily(str);

            // Each named control gets the font directly as well as the window.
            HEAD_R                          .FontFamily = new FontFamily(str);
            MIVORIO_R                      .FontFamily = new FontFamily(str);
            USER_R                          .FontFamily = new FontFamily(str);
            FOOT_R                          .FontFamily = new FontFamily(str);
            COMM                            .FontFamily = new FontFamily(str);
            CLOSE                           .FontFamily = new FontFamily(str);
        }
        private void Init_Language()
        {
            int lang                        = m_main.m_config_app[0].other.lang_a;
            string str_a                    = m_main.DB_LANG_COL[lang];

            Title                           = m_main.m_dt.Rows[(int)LANGUAGE_DATA.OTHER][str_a].ToString();

            HEAD_R.Text                     = m_main.m_dt.Rows[(int)LANGUAGE_DATA.HEAD_IMAGE][str_a].ToString();
            MIVORIO_R.Content              = m_main.m_dt.Rows[(int)LANGUAGE_DATA.LOGO][str_a].ToString();
            USER_R.Content                  = m_main.m_dt.Rows[(int)LANGUAGE_DATA.USER_IMAGE][str_a].ToString();
            FOOT_R.Text                     = m_main.m_dt.Rows[(int)LANGUAGE_DATA.FOOT][str_a].ToString();
            CLOSE.text                      = m_main.m_dt.Rows[(int)LANGUAGE_DATA.CLOSE][str_a].ToString();
        }

        private void Init_DataContext()
        {
            // The bindings in this window resolve against the main window's m_user_control.
            DataContext                     = m_main.m_user_control;
        }   
    }
}
