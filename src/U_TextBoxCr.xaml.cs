/*
 * Wraps a TextBox and turns edits into a bubbling Change routed event. A TEXTBOX_PREVIEW helper
 * checks typed and pasted text against m_type and m_len, and it can cancel typing. The M_ bit
 * flags in m_mode choose which triggers raise Change: a 2-second quiet period after the last edit,
 * the Return key, or loss of focus. All three lead to Update, and m_end can silence it. Set_Text
 * loads text without counting as a user edit. Set_Busy makes the input handlers ignore input and
 * updates the box's enabled state and colour.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace SJ_FreeSoft_Main
{
    public partial class U_TextBoxCr : UserControl
    {
        /// <summary>
        /// Bit flags combined into m_mode. For example, m_mode = M_DELAY | M_ENTER = 3 raises
        /// Change both after the pause and on Return, and M_TOTAL = 7 turns on all three triggers.
        /// </summary>
        public const int M_DELAY = 1;
        public const int M_ENTER = 2;
        public const int M_LOST = 4;
        public const int M_TOTAL = M_DELAY | M_ENTER | M_LOST;
        //===================
        public bool m_change = false;
        /// <summary>
        /// When true, Update returns without raising Change, whatever m_mode holds.
        /// </summary>
        public bool m_end = false;
        public int m_mode = 0;
        public int m_type = 0;
        public int m_len = 0;
        //===================
        private int DELAY = 2000;
        private bool m_init = false;
        /// <summary>
        /// When true, the input handlers return early. Set_Busy sets it to the inverse of its onoff
        /// argument.
        /// </summary>
        private bool m_busy = false;
        //===================
        private TEXTBOX_PREVIEW m_preview = new TEXTBOX_PREVIEW();
        private DispatcherTimer m_timer = new DispatcherTimer();
        /// <summary>
        /// Index 0 is opaque white and index 1 is the system control colour; Set_Enable picks the
        /// index.
        /// </summary>
        private Color[] ONOFF_COLOR = { Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF), SystemColors.ControlColor };
        //===================
        // Create a custom routed event by first registering a RoutedEventID
        // This event uses the bubbling routing strategy
        public static readonly RoutedEvent ChangeEvent = EventManager.RegisterRoutedEvent
            ("Change", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(U_TextBoxCr));
        // Provide CLR accessors for the event
        public event RoutedEventHandler Change
        {
            add { AddHandler(ChangeEvent, value); }
            remove { RemoveHandler(ChangeEvent, value); }
        }

        public U_TextBoxCr()
        {
            InitializeComponent();
            Set_Any_Event();
            Set_Paste_Event();
            SetupTimer();
        }

        private void MyTimerMethod_Delay(object sender, EventArgs e)
        {
            Timer_Event();
        }

        private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Preview_Text_Input(e);
        }

        private void TextBox_Changed(object sender, TextChangedEventArgs e)
        {
            After_Text_Input();
        }

        private void TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            Key_Text_Input(e.Key);
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            Lost_Text_Input();
        }

        private void TextBox_LostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            Lost_Text_Input();
        }

        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            Paste_Text_Input(e);
        }

        public void Set_Text(string code)
        {
            // TextChanged fires while Text is being assigned, so the flag is raised around the
            // assignment to keep After_Text_Input from setting m_change or starting the timer.
            m_init = true;
            TextBox.Text = code;
            m_init = false;
        }

        public void Set_Busy(bool onoff, bool mode)
        {
            // An onoff of true means not busy, so m_busy becomes false; it must be set before
            // Set_Enable, which reads it.
            m_busy = !onoff;
            Set_Enable(mode);
        }

        public void Set_Nonuse_Ime()
        {
            InputMethod.SetIsInputMethodEnabled(TextBox, false);
        }

        private void Preview_Text_Input(TextCompositionEventArgs e)
        {
            if (m_busy) return;
            // Setting Handled to true cancels the typed text, so the helper's return value decides
            // whether the input is rejected.
            e.Handled = m_preview.Check_Num(TextBox, e.Text, m_type, m_len);
        }

        private void After_Text_Input()
        {
            if (m_init || m_busy) return;
            m_change = true;
            // Stopping and restarting the timer on each change means Change fires only after 2
            // seconds pass with no further edits.
            if (Convert.ToBoolean(m_mode & M_DELAY)) ReSetupTimer();
        }

        private void Key_Text_Input(Key key)
        {
            if (m_busy) return;
            if (Convert.ToBoolean(m_mode & M_ENTER) && key == Key.Return) Update();
        }

        private void Lost_Text_Input()
        {
            if (m_busy) return;
            // Both LostFocus and LostKeyboardFocus lead here, so each of them that fires raises
            // Change when M_LOST is set.
            if (Convert.ToBoolean(m_mode & M_LOST)) Update();
        }

        private void Paste_Text_Input(DataObjectPastingEventArgs e)
        {
            if (m_busy) return;
            m_preview.Check_Code(TextBox, e, m_type, m_len);
        }

        private void Set_Any_Event()
        {
            TextCompositionManager.AddPreviewTextInputHandler(TextBox, OnPreviewTextInput);
        }

        private void Set_Paste_Event()
        {
            DataObject.AddPastingHandler(TextBox, OnPaste);
        }

        private void SetupTimer()
        {
            // 2000 / 1000 gives an interval of 2 seconds.
            m_timer.Interval = TimeSpan.FromSeconds((double)DELAY / 1000);
            m_timer.Tick += MyTimerMethod_Delay;
        }

        private void ReSetupTimer()
        {
            m_timer.Stop();
            m_timer.Start();
        }

        private void Timer_Event()
        {
            // Stopping first makes each countdown fire once; the timer runs again only when the
            // next edit restarts it.
            m_timer.Stop();
            Update();
        }

        private void Update()
        {
            if (m_end) return;
            RoutedEventArgs e = new RoutedEventArgs(ChangeEvent);
            RaiseEvent(e);
        }

        private void Set_Enable(bool mode)
        {
            // With mode true, the enabled state follows m_busy and the background is white. With
            // mode false, the box stays enabled and the background is white when not busy and the
            // control colour when busy.
            TextBox.IsEnabled = mode ? !m_busy : true;
            TextBox.Background = new SolidColorBrush(ONOFF_COLOR[mode ? 0 : Convert.ToInt32(m_busy)]);
        }
    }
}
