/*
 * A WPF panel for choosing the evaluation interval: ten fixed buttons, plus an any button with a
 * typed length. Each radio click and each length edit is compared with the stored setting of
 * m_meas[0]. Only a real change stores m_index or m_value and raises the bubbling Click or Update
 * event, from whose handler SetEvaCondition_Index_All or SetEvaCondition_Value_All send the new
 * value. The display methods read the measurement chosen by r_target on MainWindow, and the Init_
 * methods fill in fonts, texts and units.
 */
namespace SJ_FreeSoft_Main
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>Interaction logic for SJMeasConditionInterval.xaml</summary>
    public partial class SJMeasConditionInterval : UserControl
    {
        /// <summary>Interval Click event.</summary>
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SJMeasConditionInterval));
        /// <summary>Interval Update event.</summary>
        public static readonly RoutedEvent UpdateEvent = EventManager.RegisterRoutedEvent("Update", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SJMeasConditionInterval));

        /// <summary>Interval Click event.</summary>
        public event RoutedEventHandler Click
        {
            // Handlers go through the routed-event system, so they receive the event that
            // Set_Click_Event raises after a changed click.
            add { this.AddHandler(ClickEvent, value); }
            remove { this.RemoveHandler(ClickEvent, value); }
        }
        /// <summary>Interval Update event.</summary>
        public event RoutedEventHandler Update
        {
            // UpdateEvent is raised only by Set_Update_Event, after a typed length has passed
            // parsing, limiting and the change check.
            add { this.AddHandler(UpdateEvent, value); }
            remove { this.RemoveHandler(UpdateEvent, value); }
        }

        /// <summary>For 1 - 2</summary>
        private int m_index = 0;
        /// <summary>For Any Length 설정</summary>
        private double m_value = 0;
        /// <summary>INTERVAL</summary>
        private RadioButton[] INTERVAL = new RadioButton[(int)ENUM_SJ.INTERVAL_NO.TOTAL];

        /// <summary>For MainWindow Class</summary>
        private MainWindow m_main = (MainWindow)Application.Current.MainWindow;

        /// <summary>SJMeasConditionInterval</summary>
        public SJMeasConditionInterval()
        {
            // This must run before Init_Pre, because the table copies the named XAML controls into
            // INTERVAL, and those are null before InitializeComponent.
            InitializeComponent();

            Init_Pre();
        }

        /// <summary>도움말</summary>
        private void Radio_Click_Inter_01(object sender, RoutedEventArgs e)
        {
            // Each fixed button passes its own number, which equals its slot in INTERVAL, so the
            // index can be compared directly with the stored inter value.
            Click_Event_All(1);
        }
        /// <summary>도움말</summary>
        private void Radio_Click_Inter_02(object sender, RoutedEventArgs e)
        {
            Click_Event_All(2);
        }
        /// <summary>도움말</summary>
        private void Radio_Click_Inter_03(object sender, RoutedEventArgs e)
        {
            Click_Event_All(3);
        }
        /// <summary>도움말</summary>
        private void Radio_Click_Inter_04(object sender, RoutedEventArgs e)
        {
            Click_Event_All(4);
        }
        /// <summary>도움말</summary>
        private void Radio_Click_Inter_05(object sender, RoutedEventArgs e)
        {
            Click_Event_All(5);
        }
        /// <summary>도움말</summary>
        private void Radio_Click_Inter_06(object sender, RoutedEventArgs e)
        {
            Click_Event_All(6);
        }
        /// <summary>도움말</summary>
        private void Radio_Click_Inter_07(object sender, RoutedEventArgs e)
        {
            Click_Event_All(7);
        }
        /// <summary>도움말</summary>
        private void Radio_Click_Inter_08(object sender, RoutedEventArgs e)
        {
            Click_Event_All(8);
        }
        /// <summary>도움말</summary>
        private void Radio_Click_Inter_09(object sender, RoutedEventArgs e)
        {
            Click_Event_All(9);
        }
        /// <summary>도움말</summary>
        private void Radio_Click_Inter_10(object sender, RoutedEventArgs e)
        {
            Click_Event_All(10);
        }
        /// <summary>도움말</summary>
        private void Radio_Click_Inter_ANY(object sender, RoutedEventArgs e)
        {
            // The any-length button is index 0, matching INTER_ANY_R in slot 0 of INTERVAL.
            Click_Event_All(0);
        }

        /// <summary>도움말</summary>
        private void Update_Any_Length(object sender, RoutedEventArgs e)
        {
            Update_Event_All();
        }

        /// <summary>Ref 선택 세팅 적용</summary>
        public void SetCondition_Value()
        {
            // This reads the m_meas entry chosen by r_target, so the shown selection follows the
            // currently targeted measurement.
            int r = Convert.ToInt32(m_main.m_user_control.r_target);

            for (int i = 0; i < (int)ENUM_SJ.INTERVAL_NO.TOTAL; i++)
            {
                // Only the button whose slot equals the stored inter value is checked; for inter =
                // 3, INTERVAL[3] (INTER_03_R) is checked and the others are cleared. If inter
                // matches no filled slot, none stays checked, and the null padding slots are
                // skipped.
                if (INTERVAL[i] != null) INTERVAL[i].IsChecked = m_main.m_meas[r].eva.eva.inter == i;
            }
        }

        /// <summary>Interval 마스크 설정 : bit i of the mask shows button i; hidden ones keep their space.</summary>
        public void SetCondition_Mask()
        {
            m_main.Set_Condition_Mask(INTERVAL, (int)ENUM_SJ.EVALUATION_COND_NO.INTER, true);
        }

        /// <summary>
        /// Interval 지정 값 송신 : 0 without sending when the chosen button's bit is clear in the
        /// mask, otherwise what the instrument answers.
        /// </summary>
        private int SetEvaCondition_Index()
        {
            // This sends m_index, which Set_Click_Event stores just before raising ClickEvent.
            // Called at any other time, it sends the last clicked index, or 0 before any click.
            return m_main.Sj_SetEvaCondition_Mask((int)ENUM_SJ.EVALUATION_COND_NO.INTER, m_index);
        }

        /// <summary>Interval Any Length 송신 : the checked value, kept within the traverse limits.</summary>
        private int SetEvaCondition_Value()
        {
            // This sends m_value, which Set_Update_Event stores before raising UpdateEvent;
            // m_value starts at 0.
            return m_main.Set_Interval_Motif(m_value);
        }

        /// <summary>Interval 지정 값 보정 적용</summary>
        public int SetEvaCondition_Index_All()
        {
            return SetEvaCondition_Index();
        }
        /// <summary>Interval Any Length 지정 값 보정 적용</summary>
        public int SetEvaCondition_Value_All()
        {
            return SetEvaCondition_Value();
        }

        /// <summary>Tab View 재설정</summary>
        public void Init_View()
        {
            // The extra fields apply only when the any button is both visible and checked, so a
            // masked-out any button counts as off even if it is checked.
            bool onoff = INTER_ANY_R.Visibility == Visibility.Visible && INTER_ANY_R.IsChecked == true;

            // Hidden rather than Collapsed keeps the fields' layout space, so the panel does not
            // shift when switching between fixed and any intervals.
            INTERVAL_U_R.Visibility = ANY_LENGTH_R.Visibility = INTER_WIDTH_R.Visibility = (onoff) ? Visibility.Visible : Visibility.Hidden;
        }
        /// <summary>단위 적용</summary>
        public void Init_Unit()
        {
            INTERVAL_U_R.Text = m_main.Get_Unit_M();
        }

        /// <summary>트래버스 폭 (단위) 출력</summary>
        public void SetInterWidth()
        {
            INTER_WIDTH_R.Text = m_main.Get_Trverse_Width();
        }

        /// <summary>Any Length 적용</summary>
        public void SetAnyLength_All()
        {
            SetAnyLength();
        }

        /// <summary>Language 적용</summary>
        public void Init_Language_All()
        {
            Set_Font();
            Init_Language_M(); // Main
            Init_Language_S(); // Sub
        }

        /// <summary>Tab Enable / Disable</summary>
        public void Set_View(bool onoff, bool mode)
        {
            for (int i = 0; i < INTERVAL.Length; i++)
            {
                if (INTERVAL[i] != null) INTERVAL[i].IsEnabled = onoff;
            }

            // The length box gets both arguments through its own Set_Busy instead of a plain
            // IsEnabled, while the loop above skips null slots.
            ANY_LENGTH_R.Set_Busy(onoff, mode);
        }

        /// <summary>Close 처리</summary>
        public void Key_Close()
        {
            ANY_LENGTH_R.m_end = true;
        }

        /// <summary>T Control 값 변경 체크</summary>
        public bool Get_Change()
        {
            // This is true once the text box records an edit; Update_Event_All uses it to ignore
            // update events when nothing was typed.
            return ANY_LENGTH_R.m_change;
        }
        /// <summary>T Control 값 변경 체크 설정</summary>
        public void Clear_Change()
        {
            ANY_LENGTH_R.m_change = false;
        }

        /// <summary>Font 세팅</summary>
        private void Set_Font()
        {
            // The font name is taken from FONT_FAMILY by the current language index lang_a, so the
            // font changes with the language setting.
            string font = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];

            this.FontFamily = new System.Windows.Media.FontFamily(font);
            INTERVAL_T.FontFamily = new System.Windows.Media.FontFamily(font);
            INTERVAL_U_R.FontFamily = new System.Windows.Media.FontFamily(font);
            INTER_WIDTH_R.FontFamily = new System.Windows.Media.FontFamily(font);
            ANY_LENGTH_R.FontFamily = new System.Windows.Media.FontFamily(font);
            for (int i = 0; i < INTERVAL.Length; i++)
            {
                if (INTERVAL[i] != null) INTERVAL[i].FontFamily = new System.Windows.Media.FontFamily(font);
            }
        }

        /// <summary>Title Language 적용</summary>
        private void Init_Language_M()
        {
            int lang = m_main.m_config_app[0].other.lang_a;

            INTERVAL_T.Header = m_main.Get_Title_Interval(lang, false, false);
        }
        /// <summary>Language 적용</summary>
        private void Init_Language_S()
        {
            string str = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];

            // The text comes from the language table, row INTER_ANY, in the column that
            // DB_LANG_COL names for the current language. Only the any button gets translated text
            // here.
            INTER_ANY_R .Content = m_main.m_dt.Rows[(int)LANGUAGE_DATA.INTER_ANY][str].ToString();
        }

        /// <summary>생성자 함수 같이 생각</summary>
        private void Init_Pre()
        {
            // The table must be filled before any loop in this class reads INTERVAL.
            Init_Control_Table();
            Init_Mode();
        }
        /// <summary>Busy mode 설정</summary>
        private void Init_Mode()
        {
            // The mode is the bitwise OR of M_ENTER and M_LOST, so both flags are set together.
            ANY_LENGTH_R.m_mode = U_TextBoxCr.M_ENTER | U_TextBoxCr.M_LOST;
            ANY_LENGTH_R.Set_Nonuse_Ime();
        }
        /// <summary>컨트롤 배열 테이블 세팅</summary>
        private void Init_Control_Table() // 세로
        {
            // Slot order defines the index: slot 0 is the any button, slots 1 to 10 are the fixed
            // buttons, and the nulls pad the table to 20 entries.
            RadioButton[] temp = { INTER_ANY_R, INTER_01_R, INTER_02_R, INTER_03_R, INTER_04_R, INTER_05_R, INTER_06_R, INTER_07_R, INTER_08_R, INTER_09_R, INTER_10_R, null, null, null, null, null, null, null, null, null };

            // This copies temp.Length (20) entries, so INTERVAL_NO.TOTAL must be at least 20 or
            // this throws IndexOutOfRangeException.
            for (int i = 0; i < temp.Length; i++) INTERVAL[i] = temp[i];
        }

        /// <summary>Click event 설정</summary>
        private void Click_Event_All(int index)
        {
            // A click on the interval already stored does nothing: no event is raised and nothing
            // is sent.
            if (Check_Click_Event(index)) return;

            Set_Click_Event(index);
        }
        
        /// <summary>Click event 설정 안해야한다.</summary>
        private bool Check_Click_Event(int index)
        {
            int r = 0;

            // The comparison always uses entry 0 of m_meas, since r is fixed at 0.
            return index == m_main.m_meas[r].eva.eva.inter; // 선택된것, 사용자가 입력한 것이 같으면
        }
        /// <summary>Click event 설정 처리</summary>
        private void Set_Click_Event(int index)
        {
            // m_index is stored before raising because RaiseEvent runs handlers synchronously, and
            // they read it through SetEvaCondition_Index_All.
            m_index = index;

            RoutedEventArgs newEventArgs = new RoutedEventArgs(SJMeasConditionInterval.ClickEvent);
            RaiseEvent(newEventArgs);
        }

        /// <summary>Update event 설정</summary>
        private unsafe void Update_Event_All()
        {
            // Nothing happens unless the text box has flagged an edit.
            if (Key_Click_Event()) return;

            double value;

            // The loop runs once as a breakable block. value is passed by address so the
            // MainWindow helpers can write into it. A true result from Get_Update_Event or
            // Check_Update_Event breaks out to the reset below.
            for (; ; )
            {
                // 갱신 처리
                if (m_main.Get_Update_Event(ANY_LENGTH_R.TextBox.Text, &value)) break;

                // 제한 처리
                value = m_main.Limit_Update_Event(value);

                // Update event 설정 안해야한다.
                if (Check_Update_Event(&value)) break;

                // Update event 설정 처리
                Set_Update_Event(value);

                // Returning here skips the reset below, leaving the typed text and the change flag
                // to the Update handler.
                return; // Event에서 처리
            }

            // After a rejected or unchanged entry, the box is rewritten from the stored any_tra
            // and the change flag is cleared, so the same text does not trigger again.
            SetAnyLength();
            Clear_Change();
        }

        /// <summary>Update event 설정 동작을 해야하는지 조사</summary>
        private bool Key_Click_Event()
        {
            return !ANY_LENGTH_R.m_change;
        }

        /// <summary>Update event 설정 안해야한다.</summary>
        private unsafe bool Check_Update_Event(double* value)
        {
            int r = 0;

            // any_tra is stored as a float and is widened with FloatToDouble before
            // Check_Update_Event compares it with the typed value.
            double meas_a = m_main.FloatToDouble(m_main.m_meas[r].eva.eva.any_tra);

            return m_main.Check_Update_Event(meas_a, value);
        }
        /// <summary>Update event 설정 처리</summary>
        private void Set_Update_Event(double value)
        {
            // The value is stored before raising so the synchronous Update handler can send it
            // through SetEvaCondition_Value_All.
            m_value = value;

            RoutedEventArgs newEventArgs = new RoutedEventArgs(SJMeasConditionInterval.UpdateEvent);
            RaiseEvent(newEventArgs);
        }

        /// <summary>Any Length 적용</summary>
        private void SetAnyLength()
        {
            int r = Convert.ToInt32(m_main.m_user_control.r_target);

            // This formats the stored any_tra of the r_target measurement in the current unit,
            // passing false as the second argument.
            ANY_LENGTH_R.Set_Text(m_main.Get_Unit_Length(m_main.FloatToDouble(m_main.m_meas[r].eva.eva.any_tra), false));
        }
    }
}
