/*
 * A user control that shows an SJ file name and a memory file name and keeps the main window's
 * r_archive flag equal to whether an SJ name is shown. On a language change it reapplies the
 * current language's font to itself and to both text blocks, and passes the change on to PORT_G.
 */
using System.Windows;
using System.Windows.Controls;

namespace SJ_FreeSoft_Main
{
    public partial class MainWindowPort : UserControl
    {
        /// <summary>
        /// This is read when the control is created, so the application's main window must already
        /// be a MainWindow by then.
        /// </summary>
        private MainWindow m_main = (MainWindow)Application.Current.MainWindow;

        public MainWindowPort()
        {
            InitializeComponent();
        }

        public void Change_Language_App()
        {
            Change_Language();
            PORT_G.Change_Language_App();
        }

        public void Set_File_Name_Sj(string code)
        {
            TEXTBLOCK_SJ.Text = code;
            // Only the SJ name updates r_archive; Set_File_Name_Mem leaves the flag alone.
            Set_File_Name_Sj();
        }

        public void Set_File_Name_Mem(string code)
        {
            TEXTBLOCK_MEM.Text = code;
        }

        public void Clear_File_Name_Sj()
        {
            TEXTBLOCK_SJ.Text = "";
            Set_File_Name_Sj();
        }

        public bool Check_File_Name_Sj()
        {
            // An empty string counts as no file name.
            return TEXTBLOCK_SJ.Text != "";
        }

        private void Change_Language()
        {
            Set_Font();
        }

        private void Set_Font()
        {
            // lang_a of the first app config entry selects the font name from FONT_FAMILY.
            string font = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];
            FontFamily = new System.Windows.Media.FontFamily(font);
            TEXTBLOCK_SJ.FontFamily = new System.Windows.Media.FontFamily(font);
            TEXTBLOCK_MEM.FontFamily = new System.Windows.Media.FontFamily(font);
        }

        private void Set_File_Name_Sj()
        {
            m_main.m_user_control.r_archive = Check_File_Name_Sj();
        }
    }
}
