/*
 * Shows a set of measuring-range radio buttons (AUTO, 360, 100, 25) bound to the range setting of
 * the measurement record chosen by r_target. A click on a button other than the stored one stores
 * its slot in m_index and raises a bubbling Click event. SetMeasCondition later sends m_index to
 * the instrument, but only when the range mask allows it, and clears machine data after a
 * successful send. The mask, value, unit and language methods refresh visibility, checks, labels
 * and fonts from the main window's tables.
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
    /// SJMeasConditionRange.xaml の相互作用ロジック
    /// </summary>
    public partial class SJMeasConditionRange : UserControl
    {
        /// <summary>
        /// Bubbling event raised when a range radio other than the stored one is clicked; m_index
        /// is already set.
        /// </summary>
        public new static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(
            "Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SJMeasConditionRange)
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
        /// Slot of the last clicked range, read by SetMeasCondition.
        /// </summary>
        private int m_index = 0;
        /// <summary>
        /// Slots follow ENUM_SJ.RANGE_NO. Init_Control_Table fills them as AUTO, 360, 100, 25, and that
        /// order must match the enum, because each id is compared with the stored range and with a
        /// mask bit.
        /// </summary>
        private System.Windows.Controls.RadioButton[] RANGE
             = new System.Windows.Controls.RadioButton[(int)ENUM_SJ.RANGE_NO.TOTAL];
        private MainWindow m_main = (MainWindow)Application.Current.MainWindow;

        public SJMeasConditionRange()
        {
            InitializeComponent();
            Init_Pre();
        }
        /// <summary>
        /// Each handler passes its button's ENUM_SJ.RANGE_NO slot, R_0 for AUTO through R_3 for 25.
        /// </summary>
        private void Radio_Click_Range_AUTO(object sender, RoutedEventArgs e)
        {
            Click_Event_All((int)ENUM_SJ.RANGE_NO.R_0);
        }
        private void Radio_Click_Range_360(object sender, RoutedEventArgs e)
        {
            Click_Event_All((int)ENUM_SJ.RANGE_NO.R_1);
        }
        private void Radio_Click_Range_100(object sender, RoutedEventArgs e)
        {
            Click_Event_All((int)ENUM_SJ.RANGE_NO.R_2);
        }
        private void Radio_Click_Range_25(object sender, RoutedEventArgs e)
        {
            Click_Event_All((int)ENUM_SJ.RANGE_NO.R_3);
        }
        public unsafe void SetCondition_Mask()
        {
            int id, n = Convert.ToInt32(m_main.m_user_control.r_target);
            // The RANGE entry of the record's measurement mask holds one bit per range slot.
            int mask = m_main.m_meas[n].mask_m[(int)ENUM_SJ.MEASURE_MASK_NO.RANGE];

            for (id = 0; id < (int)ENUM_SJ.RANGE_NO.TOTAL; id++)
            {
                if (RANGE[id] != null)
                    RANGE[id].Visibility = Convert.ToBoolean(mask & (1 << id)) ? Visibility.Visible : Visibility.Hidden;
            }
        }
        public void SetCondition_Value()
        {
            int id, n = Convert.ToInt32(m_main.m_user_control.r_target);

            for (id = 0; id < (int)ENUM_SJ.RANGE_NO.TOTAL; id++)
            {
                if (RANGE[id] != null)
                    RANGE[id].IsChecked = m_main.m_meas[n].cond.cond.range == id;
            }
        }
        public int SetMeasCondition_All()
        {
            return SetMeasCondition();
        }
        public void Init_Unit()
        {
            Init_Unit_M();
            Init_Unit_S();
        }
        public void Init_Language_All()
        {
            Set_Font();
            Init_Language_M();
            Init_Language_S();
        }
        public unsafe int SetMeasCondition()
        {
            int ret = 0;
            int n = Convert.ToInt32(m_main.m_user_control.r_target);
            int mask = m_main.m_meas[n].mask_m[(int)ENUM_SJ.MEASURE_MASK_NO.RANGE];

            // Shift binds tighter than &, so this tests bit m_index; with m_index 2 and mask
            // 0b0011, 4 & 3 is 0 and 0 is returned without sending.
            if (!Convert.ToBoolean(1 << m_index & mask))
                return ret;
            // A nonzero reply is returned unchanged and skips the data clear.
            if (Convert.ToBoolean(ret = m_main.Sj_SetMeasCondition_I((int)ENUM_SJ.MEASURE_COND_NO.RANGE, m_index)))
                return ret;
            // Machine data is cleared only after the instrument accepts the new range.
            m_main.Machine_ClearData();
            return ret;
        }
        private void Set_Font()
        {
            int id;
            string font = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];

            FontFamily = new FontFamily(font);
            RANGE_T.FontFamily = new FontFamily(font);
            RANGE_U.FontFamily = new FontFamily(font);
            // No null check here, so all four slots must have been filled by Init_Control_Table.
            for (id = 0; id < RANGE.Length; id++)
                RANGE[id].FontFamily = new FontFamily(font);
        }
        private void Init_Language_M()
        {
            RANGE_T.Header = m_main.Get_Title_Range();
        }
        private void Init_Language_S()
        {
            string lang = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];

            RANGE_AUTO_R.Content = m_main.m_dt.Rows[(int)DB_INDEX.DB_INDEX_RANGE_AUTO][lang].ToString();
        }
        private void Init_Unit_M()
        {
            int id;
            int n = Convert.ToInt32(m_main.m_user_control.r_target);
            int unit = m_main.m_meas[n].basee.unit;
            string lang = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];

            for (id = 0; id < (int)ENUM_SJ.RANGE_NO.TOTAL; id++)
            {
                if (RANGE[id] == null)
                {
                    continue;
                }
                // A label with text is shown through Change_CalToDot; an empty one falls back to
                // the localized AUTO text.
                RANGE[id].Content = Convert.ToBoolean(m_main.STR_RANGE[id, unit].Length) ?
                                    m_main.Change_CalToDot(m_main.STR_RANGE[id, unit])
                                    : m_main.m_dt.Rows[(int)DB_INDEX.DB_INDEX_RANGE_AUTO][lang].ToString();
            }
        }
        private void Init_Unit_S()
        {
            RANGE_U.Text = m_main.Get_Unit_U();
        }
        private void Init_Pre()
        {
            // The table is filled at construction, before the parent can call any method that
            // walks RANGE.
            Init_Control_Table();
        }
        private void Init_Control_Table()
        {
            System.Windows.Controls.RadioButton[] work =
            {
                RANGE_AUTO_R, RANGE_360_R, RANGE_100_R, RANGE_25_R
            };

            for (int id = 0; id < work.Length; id++)
                RANGE[id] = work[id];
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

            // Compares with the range of record 0; a match suppresses Click.
            return index == m_main.m_meas[n].cond.cond.range ? true : false;
        }
        private void Set_Click_Event(int index)
        {
            // m_index is set before raising, so a handler that calls SetMeasCondition sends the
            // new slot.
            m_index = index;
            RoutedEventArgs newEventArgs = new RoutedEventArgs(ClickEvent);
            RaiseEvent(newEventArgs);
        }
    }
}
