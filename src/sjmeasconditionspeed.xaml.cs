/*
 * Shows four measuring-speed radio buttons bound to the speed setting of the measurement record
 * chosen by r_target. A click on a button other than the stored speed stores its slot in m_index
 * and raises a bubbling Click event. SetMeasCondition_All then sends that slot through the main
 * window, which skips sending when the slot's mask bit is clear. The value, mask, unit and
 * language methods refresh checks, visibility, labels and fonts, and the button table must be
 * built in the constructor first.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Media;
using System.Windows.Ink;

namespace SJ_FreeSoft_Main
{
    /// <summary>
    /// SJMeasConditionSpeed.xaml の相互作用ロジック
    /// </summary>
    public partial class SJMeasConditionSpeed : UserControl
    {
        /// <summary>
        /// Bubbling event raised when a speed radio other than the stored one is clicked, with
        /// m_index already set to its slot.
        /// </summary>
        public new static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(
            "Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SJMeasConditionSpeed)
        );

        public event RoutedEventHandler Click
        {
            add
            {
                AddHandler(ClickEvent, value);
            }
            remove
            {
                RemoveHandler(ClickEvent, value);
            }
        }

        /// <summary>
        /// Slot of the last clicked speed, read by SetMeasCondition.
        /// </summary>
        private int m_index = 0;
        /// <summary>
        /// Slots follow ENUM_SJ.SPEED_NO. Init_Control_Table fills them as 25, 50, 75, 100, and
        /// SetCondition_Value relies on this order when it compares each id with the stored speed.
        /// </summary>
        private System.Windows.Controls.RadioButton[] SPEED
             = new System.Windows.Controls.RadioButton[(int)ENUM_SJ.SPEED_NO.TOTAL];
        /// <summary>
        /// Cast when the field is initialized, before the constructor body, so the main window must
        /// already be a MainWindow.
        /// </summary>
        private MainWindow m_main = (MainWindow)Application.Current.MainWindow;

        public SJMeasConditionSpeed()
        {
            InitializeComponent();
            Init_Pre();
        }
        /// <summary>
        /// Each handler passes its button's ENUM_SJ.SPEED_NO slot, S_0 for 25 through S_3 for 100.
        /// </summary>
        private void Radio_Click_Speed_25(object sender, RoutedEventArgs e)
        {
            Click_Event_All((int)ENUM_SJ.SPEED_NO.S_0);
        }
        private void Radio_Click_Speed_50(object sender, RoutedEventArgs e)
        {
            Click_Event_All((int)ENUM_SJ.SPEED_NO.S_1);
        }
        private void Radio_Click_Speed_75(object sender, RoutedEventArgs e)
        {
            Click_Event_All((int)ENUM_SJ.SPEED_NO.S_2);
        }
        private void Radio_Click_Speed_100(object sender, RoutedEventArgs e)
        {
            Click_Event_All((int)ENUM_SJ.SPEED_NO.S_3);
        }
        public void SetCondition_Value()
        {
            int id, n = Convert.ToInt32(m_main.m_user_control.r_target);

            for (id = 0; id < (int)ENUM_SJ.SPEED_NO.TOTAL; id++)
            {
                if (SPEED[id] != null)
                    SPEED[id].IsChecked = m_main.m_meas[n].cond.cond.speed == id;
            }
        }
        /// <summary>マスク設定 : bit i of the mask shows button i; hidden ones keep their space.</summary>
        public void SetCondition_Mask()
        {
            // Passes the SPEED table and its condition number to the shared mask routine in the
            // main window.
            m_main.Set_Condition_Mask(SPEED, (int)ENUM_SJ.MEASURE_COND_NO.SPEED, false);
        }

        /// <summary>
        /// 送信 : 0 without sending when the chosen button's bit is clear in the mask, otherwise
        /// what the instrument answers.
        /// </summary>
        private int SetMeasCondition()
        {
            return m_main.Sj_SetMeasCondition_Mask((int)ENUM_SJ.MEASURE_COND_NO.SPEED, m_index);
        }

        public int SetMeasCondition_All()
        {
            return SetMeasCondition();
        }
        /// <summary>
        /// Refreshes both the button labels and the unit text for the current unit setting.
        /// </summary>
        public void Init_Unit_Dot()
        {
            Init_Unit_Dot_M();
            Init_Unit_Dot_S();
        }
        public void Init_Language_All()
        {
            Set_Font();
            Init_Language();
        }
        private void Set_Font()
        {
            int id;
            string font = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];

            FontFamily = new FontFamily(font);
            MEAS_SPEED_T.FontFamily = new FontFamily(font);
            SPEED_U_R.FontFamily = new FontFamily(font);
            // There is no null check, so every slot must be filled by Init_Control_Table, and
            // ENUM_SJ.SPEED_NO.TOTAL cannot exceed the four buttons.
            for (id = 0; id < SPEED.Length; id++)
                SPEED[id].FontFamily = new FontFamily(font);
        }
        private void Init_Language()
        {
            MEAS_SPEED_T.Header = m_main.Get_Title_Speed();
        }
        private void Init_Unit_Dot_M()
        {
            int id;
            int n = Convert.ToInt32(m_main.m_user_control.r_target);
            int unit = m_main.m_meas[n].basee.unit;

            for (id = 0; id < (int)ENUM_SJ.SPEED_NO.TOTAL; id++)
            {
                // Labels come from STR_SPEED for this slot and the record's unit, converted by
                // Change_CalToDot.
                if (SPEED[id] != null)
                    SPEED[id].Content = m_main.Change_CalToDot(m_main.STR_SPEED[id, unit]);
            }
        }
        private void Init_Unit_Dot_S()
        {
            // The unit text is taken from the main window's speed unit.
            SPEED_U_R.Text = m_main.Get_Unit_M_Speed();
        }
        private void Init_Pre()
        {
            // Runs in the constructor, so SPEED is filled before Set_Font or any other loop over
            // it.
            Init_Control_Table();
        }
        private void Init_Control_Table()
        {
            System.Windows.Controls.RadioButton[] work =
            {
                SPEED_25_R, SPEED_50_R, SPEED_75_R, SPEED_100_R
            };

            for (int id = 0; id < work.Length; id++)
                SPEED[id] = work[id];
        }
        private void Click_Event_All(int index)
        {
            if (Check_Click_Event(index))
                return;
            Set_Click_Event(index);
        }
        private Boolean Check_Click_Event(int index)
        {
            int n = 0;

            // Compares with the speed of record 0; a match suppresses Click.
            return index == m_main.m_meas[n].cond.cond.speed ? true : false;
        }
        private void Set_Click_Event(int index)
        {
            // m_index is set before raising, so a handler that calls SetMeasCondition_All sends
            // the clicked slot.
            m_index = index;
            RoutedEventArgs newEventArgs = new RoutedEventArgs(ClickEvent);
            RaiseEvent(newEventArgs);
        }
    }
}
