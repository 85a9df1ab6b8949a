namespace SJ_FreeSoft_Main
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SJMeasConditionFront.xaml
    /// </summary>
    public partial class SJMeasConditionFront : UserControl
    {
        /// <summary>Front Click event.</summary>
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SJMeasConditionFront));
        /// <summary>Front Click event.</summary>
        public event RoutedEventHandler Click
        {
            add { this.AddHandler(ClickEvent, value); }
            remove { this.RemoveHandler(ClickEvent, value); }
        }

        /// <summary>For 1 - 2</summary>
        private int m_index = 0;
        /// <summary>FRONT</summary>
        private RadioButton[] FRONT = new RadioButton[(int)ENUM_SJ.FRONT_NO.TOTAL];

        /// <summary>For MainWindow Class</summary>
        private MainWindow m_main = (MainWindow)Application.Current.MainWindow;

        /// <summary>SJMeasConditionFront</summary>
        public SJMeasConditionFront()
        {
            // InitializeComponent must run before Init_Pre, because the control table copies the
            // named radio buttons, and those stay null until the XAML has loaded.
            InitializeComponent();

            Init_Pre();
        }

        /// <summary>도움말</summary>
        private void Radio_Click_Front_Off(object sender, RoutedEventArgs e)
        {
            Click_Event_All(0);
        }
        /// <summary>도움말</summary>
        private void Radio_Click_Front_On(object sender, RoutedEventArgs e)
        {
            Click_Event_All(1);
        }

        /// <summary>Ref 선택 세팅 적용</summary>
        public void SetCondition_Value()
        {
            // The checked state follows the measurement slot chosen by r_target. Table index 0 is
            // Off and 1 is On, the same values that front holds.
            int r = Convert.ToInt32(m_main.m_user_control.r_target);

            for (int i = 0; i < (int)ENUM_SJ.FRONT_NO.TOTAL; i++)
            {
                // Exactly one button ends up checked when front is 0 or 1. Any other stored value
                // leaves both unchecked.
                if (FRONT[i] != null) FRONT[i].IsChecked = m_main.m_meas[r].eva.eva.front == i;
            }
        }
        /// <summary>マスク設定 : bit i of the mask shows button i; hidden ones keep their space.</summary>
        public void SetCondition_Mask()
        {
            m_main.Set_Condition_Mask(FRONT, (int)ENUM_SJ.EVALUATION_COND_NO.FRONT, true);
        }

        /// <summary>
        /// 送信 : 0 without sending when the chosen button's bit is clear in the mask, otherwise
        /// what the instrument answers.
        /// </summary>
        private int SetEvaCondition()
        {
            return m_main.Sj_SetEvaCondition_Mask((int)ENUM_SJ.EVALUATION_COND_NO.FRONT, m_index);
        }


        /// <summary>Front 보정 적용</summary>
        public int SetEvaCondition_All()
        {
            return SetEvaCondition();
        }

        /// <summary>Language 적용</summary>
        public void Init_Language_All()
        {
            // Font, title and option captions all come from the current language index lang_a, so
            // this must be called again after the language changes.
            Set_Font();
            Init_Language_M(); // Main
            Init_Language_S(); // Sub
        }

        /// <summary>Font 세팅</summary>
        private void Set_Font()
        {
            string font = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];

            this.FontFamily = new System.Windows.Media.FontFamily(font);
            FRONT_T.FontFamily = new System.Windows.Media.FontFamily(font);
            FRONT_OFF_R.FontFamily = new System.Windows.Media.FontFamily(font);
            FRONT_ON_R.FontFamily = new System.Windows.Media.FontFamily(font);
            for (int i = 0; i < FRONT.Length; i++) FRONT[i].FontFamily = new System.Windows.Media.FontFamily(font);
        }

        /// <summary>Title Language 적용</summary>
        private void Init_Language_M()
        {
            FRONT_T.Header = m_main.Get_Title_Front();
        }
        /// <summary>Language 적용</summary>
        private void Init_Language_S()
        {
            string str = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];

            // The language table is read by row, with the column picked by language. Row 40
            // supplies the Off caption and row 39 the On caption, so the order is reversed against
            // the button order.
            FRONT_OFF_R.Content = m_main.m_dt.Rows[(int)LANGUAGE_DATA.OFF][str].ToString();
            FRONT_ON_R.Content = m_main.m_dt.Rows[(int)LANGUAGE_DATA.ON][str].ToString();
        }

        /// <summary>생성자 함수 같이 생각</summary>
        private void Init_Pre()
        {
            Init_Control_Table();
        }

        /// <summary>컨트롤 배열 테이블 세팅</summary>
        private void Init_Control_Table() // 세로 2개
        {
            // Array order defines the index: position 0 is Off and position 1 is On. This matches
            // the front value and the numbers passed by the click handlers.
            RadioButton[] temp = { FRONT_OFF_R, FRONT_ON_R };

            for (int i = 0; i < (int)ENUM_SJ.FRONT_NO.TOTAL; i++) FRONT[i] = temp[i];
        }

        /// <summary>Click event 설정</summary>
        private void Click_Event_All(int index)
        {
            // Clicking the option that already matches the stored front value raises nothing, so
            // listeners only hear of a real change.
            if (Check_Click_Event(index)) return;

            Set_Click_Event(index);
        }

        /// <summary>Click event 설정 안해야한다.</summary>
        private bool Check_Click_Event(int index)
        {
            int r = 0;

            return index == m_main.m_meas[r].eva.eva.front; // 선택된것, 사용자가 입력한 것이 같으면
        }
        /// <summary>Click event 설정 처리</summary>
        private void Set_Click_Event(int index)
        {
            m_index = index;

            // The event bubbles, so a handler on any ancestor element receives it. The chosen
            // index is kept in m_index before raising.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(SJMeasConditionFront.ClickEvent);
            RaiseEvent(newEventArgs);
        }
    }
}
