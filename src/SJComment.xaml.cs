/*
 * Edits four report comment titles and four comment texts, kept in the shared settings record
 * m_main.m_config_app[0] as comment_t and comment_r. The constructor maps the named boxes into the
 * TITLE and COMMENT arrays and sets their modes. Language, stored text, port name and saved
 * position are applied on Loaded, so whoever opens the window can assign m_report first. When a
 * box commits, Get_Text cuts its text to LIMIT characters and writes it back to the settings. If
 * the text changed, an owning report is asked to redraw. On close, the position is saved to the
 * main or report slot, and the opener's m_comment reference is cleared.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SJ_FreeSoft_Main
{
    /// <summary>
    /// SJComment.xaml の相互作用ロジック
    /// </summary>
    public partial class SJComment : Window
    {
        /// <summary>
        /// Four titles and four comments; Store_Text loops to TITLE_NO for both arrays, so these
        /// two counts must stay equal.
        /// </summary>
        private const int TITLE_NO = (int)ENUM_APP.REPORT_COMMENT.TOTAL;
        /// <summary>
        /// Four, from REPORT_COMMENT.TOTAL; one comment box per str0..str3 field of comment_r.
        /// </summary>
        private const int COMMENT_NO = (int)ENUM_APP.REPORT_COMMENT.TOTAL;
        /// <summary>
        /// 32 - 1 = 31 characters. The settings strings are fixed 32-character buffers, and one
        /// place goes to the terminator, so at most 31 characters of text fit.
        /// </summary>
        private const int LIMIT = STRUCT_APP.BUF_LEN_REPORT - 1;

        /// <summary>
        /// Filled by Init_Control_Table from T_0..T_3. Index i is edited into comment_t.str{i};
        /// COMMENT maps the same way to comment_r.
        /// </summary>
        private U_TextBoxCr[] TITLE = new U_TextBoxCr[TITLE_NO];
        private U_TextBoxCr[] COMMENT = new U_TextBoxCr[COMMENT_NO];

        /// <summary>
        /// Null when the window is opened from the main window, otherwise the owning report. It
        /// decides which position slot is used, which window's m_comment is cleared, and whether
        /// edits trigger a redraw. It must be set before Loaded fires.
        /// </summary>
        public SJReport m_report = null;

        /// <summary>
        /// Read while the object is built, so the application's main window must already be a
        /// MainWindow; the explicit cast throws for any other type.
        /// </summary>
        private MainWindow m_main = (MainWindow)System.Windows.Application.Current.MainWindow;

        public SJComment()
        {
            // Must run first: Init_Control_Table reads T_0..C_3, which the generated code assigns
            // here.
            this.InitializeComponent();

            this.Init_Pre();

            // Deferred to Loaded so that m_report, assigned by the creator after construction, is
            // already known when the position slot is chosen.
            this.Loaded += (s, e) => this.Init_After();
            this.Closed += (s, e) => Finish();

            // Minimising or restoring this window applies the same state to the main window
            // (Window_Size_Changed).
            StateChanged += new EventHandler(Window_StateChanged);
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            Window_Style style = new Window_Style();

            // OnSourceInitialized runs once the native window handle exists, so Window_Style gets
            // a real window together with SYSTEM.WS_CLOSE.
            base.OnSourceInitialized(e);

            style.SourceInitialized(this, SYSTEM.WS_CLOSE);
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            this.Window_Size_Changed();
        }

        /// <summary>
        /// XAML commit handlers, one per title box. The fixed index picks which comment_t field is
        /// written.
        /// </summary>
        private void Update_T_0(object sender, RoutedEventArgs e)
        {
            this.Update_T(0);
        }

        private void Update_T_1(object sender, RoutedEventArgs e)
        {
            this.Update_T(1);
        }

        private void Update_T_2(object sender, RoutedEventArgs e)
        {
            this.Update_T(2);
        }

        private void Update_T_3(object sender, RoutedEventArgs e)
        {
            this.Update_T(3);
        }

        /// <summary>
        /// Same for the comment boxes, writing comment_r.
        /// </summary>
        private void Update_C_0(object sender, RoutedEventArgs e)
        {
            this.Update_C(0);
        }

        private void Update_C_1(object sender, RoutedEventArgs e)
        {
            this.Update_C(1);
        }

        private void Update_C_2(object sender, RoutedEventArgs e)
        {
            this.Update_C(2);
        }

        private void Update_C_3(object sender, RoutedEventArgs e)
        {
            this.Update_C(3);
        }

        private void Button_Click_Close(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Public forwards to the private steps, so an owner window can refresh language, enabled
        /// state, text or port name from outside.
        /// </summary>
        public void Change_Language()
        {
            this.Init_Language_All();
        }

        public void Set_View_All()
        {
            this.Set_View();
        }

        /// <summary>
        /// Commits all eight boxes at once, without waiting for each box's own event.
        /// </summary>
        public void Store_Text_All()
        {
            this.Store_Text();
        }

        public void Update_Text()
        {
            this.Init_Text();
        }

        public void Init_Comm_All()
        {
            this.Init_Comm();
        }

        public void Key_Close_All()
        {
            this.Key_Close();
        }

        private void Init_Pre()
        {
            this.Init_Control_Table();
            this.Init_DataContext();

            this.Init_Mode();
        }

        private void Init_After()
        {
            this.Init_Language_All();
            this.Init_Text();

            this.Init_Comm();

            this.Init_Window(false);
        }

        private void Finish()
        {
            this.Init_Window(true);

            // Clears the reference held by whichever window opened this one, so that window no
            // longer points to a closed window.
            if (this.m_report == null) this.m_main.m_comment = null;
            else this.m_report.m_comment = null;
        }

        private void Window_Size_Changed()
        {
            this.m_main.WindowState = this.WindowState;
        }

        /// <summary>
        /// One case per field because str0..str3 are separate struct fields. An index outside 0 to
        /// 3 writes nothing and leaves ans false. If the box text equals the stored text, the same
        /// value is written back and no redraw follows.
        /// </summary>
        private void Update_T(int index)
        {
            bool ans = false;

            switch (index)
            {
                case 0:
                    this.m_main.m_config_app[0].comment_t.str0 = this.Get_Text(this.TITLE[index].TextBox.Text, this.m_main.m_config_app[0].comment_t.str0, out ans);
                    break;
                case 1:
                    this.m_main.m_config_app[0].comment_t.str1 = this.Get_Text(this.TITLE[index].TextBox.Text, this.m_main.m_config_app[0].comment_t.str1, out ans);
                    break;
                case 2:
                    this.m_main.m_config_app[0].comment_t.str2 = this.Get_Text(this.TITLE[index].TextBox.Text, this.m_main.m_config_app[0].comment_t.str2, out ans);
                    break;
                case 3:
                    this.m_main.m_config_app[0].comment_t.str3 = this.Get_Text(this.TITLE[index].TextBox.Text, this.m_main.m_config_app[0].comment_t.str3, out ans);
                    break;
            }
            // Only text that actually changed makes the report redraw.
            if (!ans) return;
            this.Update_All();
        }

        private void Update_C(int index)
        {
            bool ans = false;

            switch (index)
            {
                case 0:
                    this.m_main.m_config_app[0].comment_r.str0 = this.Get_Text(this.COMMENT[index].TextBox.Text, this.m_main.m_config_app[0].comment_r.str0, out ans);
                    break;
                case 1:
                    this.m_main.m_config_app[0].comment_r.str1 = this.Get_Text(this.COMMENT[index].TextBox.Text, this.m_main.m_config_app[0].comment_r.str1, out ans);
                    break;
                case 2:
                    this.m_main.m_config_app[0].comment_r.str2 = this.Get_Text(this.COMMENT[index].TextBox.Text, this.m_main.m_config_app[0].comment_r.str2, out ans);
                    break;
                case 3:
                    this.m_main.m_config_app[0].comment_r.str3 = this.Get_Text(this.COMMENT[index].TextBox.Text, this.m_main.m_config_app[0].comment_r.str3, out ans);
                    break;
            }
            if (!ans) return;
            this.Update_All();
        }

        /// <summary>
        /// A window opened from the main window has no report, so nothing is redrawn.
        /// </summary>
        private void Update_All()
        {
            if (this.m_report == null) return;
            this.m_report.Update();
        }

        /// <summary>
        /// Title then comment for each index. Each changed box calls Update_All on its own, so one
        /// call can redraw the report up to eight times.
        /// </summary>
        private void Store_Text()
        {
            for(int loop = 0; loop < TITLE_NO; loop++)
            {
                this.Update_T(loop);
                this.Update_C(loop);
            }
        }

        /// <summary>
        /// Returns text cut to LIMIT characters and sets ans to whether the result differs from the
        /// stored code (ordinal string compare). Example: 40 characters gives the first 31. Empty
        /// text with a stored "ABC" gives "" and ans = true. A stored null against "" also counts
        /// as changed.
        /// </summary>
        private string Get_Text(string text, string code, out bool ans)
        {
            string str = text;
            int count = (str.Length < LIMIT) ? str.Length : LIMIT;

            str = str.Substring(0, count);

            ans = (code != str);
            return str;
        }

        private void Set_View()
        {
            // The window is disabled while a measurement is in progress, while the app is busy, or
            // while any update bit in m_update.change is set (nonzero counts as true).
            bool busy = this.m_main.m_user_control.r_progress || this.m_main.m_user_control.r_busy_app;
            bool pending = Convert.ToBoolean(this.m_main.m_update.change);

            // IsEnabled on the Window also disables every control inside it.
            this.IsEnabled = (busy || pending) ? false : true;
        }

        private void Key_Close()
        {
            for (int count = 0; count < TITLE_NO; count++) this.TITLE[count].m_end = true;
            for (int count = 0; count < COMMENT_NO; count++) this.COMMENT[count].m_end = true;
        }

        /// <summary>
        /// Loads the stored settings into the boxes, in the same index order as Update_T and
        /// Update_C.
        /// </summary>
        private void Init_Text()
        {
            this.TITLE[0].Set_Text(this.m_main.m_config_app[0].comment_t.str0);
            this.TITLE[1].Set_Text(this.m_main.m_config_app[0].comment_t.str1);
            this.TITLE[2].Set_Text(this.m_main.m_config_app[0].comment_t.str2);
            this.TITLE[3].Set_Text(this.m_main.m_config_app[0].comment_t.str3);

            this.COMMENT[0].Set_Text(this.m_main.m_config_app[0].comment_r.str0);
            this.COMMENT[1].Set_Text(this.m_main.m_config_app[0].comment_r.str1);
            this.COMMENT[2].Set_Text(this.m_main.m_config_app[0].comment_r.str2);
            this.COMMENT[3].Set_Text(this.m_main.m_config_app[0].comment_r.str3);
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

        /// <summary>
        /// The font comes from the app language lang_a, even when the window belongs to a report.
        /// Each control gets its own FontFamily instance.
        /// </summary>
        private void Set_Font()
        {
            int count;
            string font = this.m_main.FONT_FAMILY[this.m_main.m_config_app[0].other.lang_a];

            this.FontFamily = new System.Windows.Media.FontFamily(font);
            this.COMM.FontFamily = new System.Windows.Media.FontFamily(font);
            this.CLOSE.FontFamily = new System.Windows.Media.FontFamily(font);

            for (count = 0; count < this.TITLE.Length; count++) this.TITLE[count].FontFamily = new System.Windows.Media.FontFamily(font);
            for (count = 0; count < this.COMMENT.Length; count++) this.COMMENT[count].FontFamily = new System.Windows.Media.FontFamily(font);
        }

        private void Init_Language()
        {
            // The language table column for the app language. Rows COMMENT and CLOSE give the
            // window title and the button label.
            string db_lang_col = this.m_main.DB_LANG_COL[this.m_main.m_config_app[0].other.lang_a];

            this.Title = this.m_main.m_dt.Rows[(int)LANGUAGE_DATA.COMMENT][db_lang_col].ToString();

            this.CLOSE.text = this.m_main.m_dt.Rows[(int)LANGUAGE_DATA.CLOSE][db_lang_col].ToString();
        }

        /// <summary>
        /// Runs in the constructor, before any text is loaded. m_len = LIMIT + 1 = 32 matches the
        /// buffer size BUF_LEN_REPORT.
        /// </summary>
        private void Init_Mode()
        {
            for (int count = 0; count < TITLE_NO; count++)
            {
                this.TITLE[count].m_mode = (int)ALL.MODE.COMMENT;
                this.TITLE[count].m_type = (int)ALL.TYPE.DOT;
                this.TITLE[count].m_len = LIMIT + 1;

                this.COMMENT[count].m_mode = (int)ALL.MODE.COMMENT;
                this.COMMENT[count].m_type = (int)ALL.TYPE.DOT;
                this.COMMENT[count].m_len = LIMIT + 1;
            }
        }

        /// <summary>
        /// true is used on close to save the position, false on load to restore it. Saving sets
        /// width to 1, which marks the slot as written. Restore happens only when width is nonzero,
        /// so until a first save the window keeps its XAML placement.
        /// </summary>
        private void Init_Window(bool mode)
        {
            // Main and report windows keep separate positions, comment_m and comment_r.
            if (this.m_report == null)//main
            {
                if (mode)
                {
                    this.m_main.m_config_app[0].window.comment_m.left = Left;
                    this.m_main.m_config_app[0].window.comment_m.top = Top;
                    this.m_main.m_config_app[0].window.comment_m.width = 1;
                }
                else
                {
                    if (Convert.ToBoolean(this.m_main.m_config_app[0].window.comment_m.width))
                    {
                        Left = this.m_main.m_config_app[0].window.comment_m.left;
                        Top = this.m_main.m_config_app[0].window.comment_m.top;
                    }
                }
            }
            else//report
            {
                if (mode)
                {
                    this.m_main.m_config_app[0].window.comment_r.left = Left;
                    this.m_main.m_config_app[0].window.comment_r.top = Top;
                    this.m_main.m_config_app[0].window.comment_r.width = 1;
                }
                else
                {
                    if (Convert.ToBoolean(this.m_main.m_config_app[0].window.comment_r.width))
                    {
                        Left = this.m_main.m_config_app[0].window.comment_r.left;
                        Top = this.m_main.m_config_app[0].window.comment_r.top;
                    }
                }
            }
        }

        private void Init_DataContext() 
        {
            // Bindings use the main window's shared m_user_control, so they see the same busy
            // state as the rest of the app.
            this.DataContext = this.m_main.m_user_control;
        }

        private void Init_Control_Table()
        {
            // The order here defines the index: T_0 edits str0 and C_3 edits str3. Both lists must
            // have TITLE_NO entries.
            U_TextBoxCr[] title = { T_0, T_1, T_2, T_3 };
            U_TextBoxCr[] comment = { C_0, C_1, C_2, C_3 };

            for (int count = 0; count < TITLE_NO; count++) this.TITLE[count] = title[count];
            for (int count = 0; count < COMMENT_NO; count++) this.COMMENT[count] = comment[count];
        }
    }

    /// <summary>
    /// Mode and type of the comment boxes (SJComment): checked on Enter and on leaving, free text.
    /// </summary>
    class ALL
    {
        public enum MODE
        {
            COMMENT = U_TextBoxCr.M_ENTER | U_TextBoxCr.M_LOST,
        }

        public enum TYPE
        {
            DOT = TEXTBOX_PREVIEW.TEXT_PRE_MODE.TEXT,
        }
    }
}
