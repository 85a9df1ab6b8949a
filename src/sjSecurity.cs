/*
 * Dialog that edits the security id held in the main window's config. The ID control is configured
 * right after InitializeComponent, then filled from the config and focused once the window is
 * loaded. OK or the Update_Id event stores the text, sets m_ok and closes, while Cancel closes
 * with m_ok still false and the config untouched.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SJ_FreeSoft_Main
{
    //아이디
    public partial class SJSecurity : Window
    {
        public bool                                 m_ok                = false;

        private MainWindow                          m_main              = (MainWindow)Application.Current.MainWindow;

        public SJSecurity()
        {
            InitializeComponent();
            Init_Pre();             
            Loaded += (s, e) => Init_After();   
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            Window_Style    hw  = new Window_Style();
            base.OnSourceInitialized(e);
            // The base call runs first, so the window handle exists before the style helper
            // applies the TOP mode.
            hw.SourceInitialized(this, (int)(hw.MODE.TOP));
        }

        private void Update_Id(object sender, RoutedEventArgs e)
        {
            Finish();
        }

        private void Button_OK_Click(object sender, RoutedEventArgs e)
        {
            Finish();
        }

        private void Button_CANCEL_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Init_Pre()             //Use InitializeComponent
        {
            Init_Mode();
        }

        private void Init_After()           //Use IsLoaded
        {
            Init_Text();
            // Focus is set after Loaded, when the text box is able to take it.
            ID.TextBox.Focus();
        }

        private void Finish()
        {
            m_main.m_config_app[0].security.id = ID.TextBox.Text;
            // m_ok tells the caller that the id was written to the config.
            m_ok = true;
            Close();
        }

        private void Init_Text()
        {
            ID.TextBox.Text = m_main.m_config_app[0].security.id;
        }

        private void Init_Mode()
        {
            ID.m_mode = U_TextBoxCr.M_ENTER;
            ID.m_type = (int)TEXTBOX_PREVIEW.TEXT_PRE_MODE.TEXT;
            ID.m_len  = STRUCT_APP.BUF_LEN_SECURITY_ID;
            ID.Set_Nonuse_Ime();
        }
    }
}
