/*
 * Connects a group of motif-length radio buttons, each with its own length box, to the measurement
 * settings held by the main window. A radio click raises a bubbling Click event, and a committed
 * length edit raises a bubbling Update event, each after storing the chosen slot in m_index and,
 * for Update, the length in m_value. The parent can then call SetEvaCondition_Index_All or
 * SetEvaCondition_Value_All, which send those stored values through the main window. The Set and
 * Init methods fill checks, visibility, labels, units and fonts from the record picked by
 * m_user_control.r_target. MOTIF must be built in the constructor before any other method runs.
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
    /// SJMeasConditionMotif.xaml の相互作用ロジック
    /// </summary>
    public partial class SJMeasConditionMotif : UserControl
    {
        /// <summary>
        /// Bubbling event raised only when a clicked radio differs from the stored motif, with
        /// m_index already set to that radio's slot.
        /// </summary>
        public new static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(
            "Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SJMeasConditionMotif)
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
        /// Bubbling event raised after a length edit passes parsing and checking, with m_index and
        /// m_value already set.
        /// </summary>
        public static readonly RoutedEvent UpdateEvent = EventManager.RegisterRoutedEvent(
            "Update", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SJMeasConditionMotif)
        );

        public event RoutedEventHandler Update
        {
            add
            {
                AddHandler(UpdateEvent, value);
            }
            remove
            {
                RemoveHandler(UpdateEvent, value);
            }
        }

        /// <summary>
        /// Slot of the last Click or Update raised; SetEvaCondition_Index sends this value, so it
        /// reflects the latest event rather than what is displayed.
        /// </summary>
        public int m_index = 0;
        /// <summary>
        /// Length kept from the last Update, sent by SetEvaCondition_Value.
        /// </summary>
        private double m_value = 0;
        /// <summary>
        /// The five slots are indexed by ENUM_SJ.MOTIF_A_NO. Init_Control_Table leaves slots 0 and 4 null,
        /// so every loop over this array skips null entries.
        /// </summary>
        private U_RadioText[] MOTIF = new U_RadioText[(int)ENUM_SJ.MOTIF_A_NO.TOTAL];
        /// <summary>
        /// A field initializer runs before the constructor, so the application's main window must
        /// already be assigned as a MainWindow when this control is created.
        /// </summary>
        private MainWindow m_main = (MainWindow)Application.Current.MainWindow;

        public SJMeasConditionMotif()
        {
            InitializeComponent();
            Init_Pre();
        }
        /// <summary>
        /// The three click handlers map their buttons to slots M_1 to M_3, the only slots
        /// Init_Control_Table fills.
        /// </summary>
        private void Radio_Click_Motif_002(object sender, RoutedEventArgs e)
        {
            Click_Event_All((int)ENUM_SJ.MOTIF_A_NO.M_1);
        }
        private void Radio_Click_Motif_010(object sender, RoutedEventArgs e)
        {
            Click_Event_All((int)ENUM_SJ.MOTIF_A_NO.M_2);
        }
        private void Radio_Click_Motif_050(object sender, RoutedEventArgs e)
        {
            Click_Event_All((int)ENUM_SJ.MOTIF_A_NO.M_3);
        }
        /// <summary>
        /// The Update handlers use the same slot mapping, so the box that fired is the one read and
        /// rewritten.
        /// </summary>
        private void Update_Motif_002(object sender, RoutedEventArgs e)
        {
            Update_Event_All((int)ENUM_SJ.MOTIF_A_NO.M_1);
        }
        private void Update_Motif_010(object sender, RoutedEventArgs e)
        {
            Update_Event_All((int)ENUM_SJ.MOTIF_A_NO.M_2);
        }
        private void Update_Motif_050(object sender, RoutedEventArgs e)
        {
            Update_Event_All((int)ENUM_SJ.MOTIF_A_NO.M_3);
        }
        public void SetCondition_Value()
        {
            // r_target picks the measurement record these settings are read from.
            int id, n = Convert.ToInt32(m_main.m_user_control.r_target);

            for (id = 0; id < (int)ENUM_SJ.MOTIF_A_NO.TOTAL; id++)
            {
                // Only the button whose id equals the stored motif is checked; if the stored value
                // is a slot with no button, for example 0 or 4, none is checked.
                if (MOTIF[id] != null)
                    MOTIF[id].RADIO.IsChecked = m_main.m_meas[n].eva.eva.motif_a == id;
            }
        }
        /// <summary>Motif マスク設定  : bit i of the mask shows button i; hidden ones keep their space.</summary>
        public void SetCondition_Mask()
        {
            m_main.Set_Condition_Mask(MOTIF, (int)ENUM_SJ.EVALUATION_COND_NO.MOTIF, true);
        }

        /// <summary>
        /// Motif 送信 : 0 without sending when the chosen button's bit is clear in the
        /// mask, otherwise what the instrument answers.
        /// </summary>
        private int SetEvaCondition_Index()
        {
            return m_main.Sj_SetEvaCondition_Mask((int)ENUM_SJ.EVALUATION_COND_NO.MOTIF, m_index);
        }

        /// <summary>Motif 長さ送信 : the checked value, kept within the traverse limits.</summary>
        private int SetEvaCondition_Value()
        {
            return m_main.Set_Interval_Motif(m_value);
        }

        /// <summary>
        /// Public entry points for the parent; each only forwards to the private sender.
        /// </summary>
        public int SetEvaCondition_Index_All()
        {
            return SetEvaCondition_Index();
        }
        public int SetEvaCondition_Value_All()
        {
            return SetEvaCondition_Value();
        }
        public void Init_View()
        {
            int id, n = Convert.ToInt32(m_main.m_user_control.r_target);

            for (id = 0; id < (int)ENUM_SJ.MOTIF_A_NO.TOTAL; id++)
            {
                // Only the selected motif shows its length box and unit; Hidden keeps their layout
                // space, so the buttons do not shift.
                if (MOTIF[id] != null)
                    MOTIF[id].TEXT.Visibility = MOTIF[id].UNIT.Visibility
                                              = m_main.m_meas[n].eva.eva.motif_a == id ? Visibility.Visible : Visibility.Hidden;
            }
        }
        public void Init_Unit_Dot()
        {
            int id, n = Convert.ToInt32(m_main.m_user_control.r_target);
            int unit = m_main.m_meas[n].basee.unit;
            string lang = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];

            for (id = 0; id < (int)ENUM_SJ.MOTIF_A_NO.TOTAL; id++)
            {
                if (MOTIF[id] == null)
                {
                    continue;
                }
                // When the label table has an empty entry for this slot and unit, a localized text
                // from the data table is used; otherwise the table text goes through
                // Change_CalToDot.
                MOTIF[id].RADIO.Content = m_main.STR_MOTIF[id, unit] == "" ? m_main.m_dt.Rows
                                         [(int)DB_INDEX.DB_INDEX_FFT_MARU_FAC][lang].ToString() : m_main.Change_CalToDot(m_main.STR_MOTIF[id, unit]);
                MOTIF[id].UNIT.Text = m_main.Get_Gost_M_Length(unit);
            }
        }
        public void SetInterWidth()
        {
            // Writes the traverse-width text into the extra field MOTIF_ANY_R, which is not part
            // of the MOTIF table.
            MOTIF_ANY_R.Text = m_main.Get_Trverse_Width();
        }
        public void SetAnyLength_All()
        {
            for (int id = 0; id < MOTIF.Length; id++)
            {
                if (MOTIF[id] == null)
                {
                    continue;
                }
                // Overwrites every length box from the stored dimension, which discards any text
                // typed but not committed.
                SetAnyLength(id);
            }
        }
        public void Init_Language_All()
        {
            Set_Font();
            Init_Language();
        }
        public void Set_View(Boolean onoff, Boolean mode)
        {
            for (int id = 0; id < MOTIF.Length; id++)
            {
                if (MOTIF[id] == null)
                {
                    continue;
                }
                // onoff enables or disables each radio and passes the busy state, along with mode,
                // to its length box.
                MOTIF[id].RADIO.IsEnabled = onoff;
                MOTIF[id].TEXT.Set_Busy(onoff, mode);
            }
        }
        public void Key_Close()
        {
            for (int id = 0; id < MOTIF.Length; id++)
            {
                // Sets the m_end flag on each length box.
                if (MOTIF[id] != null)
                    MOTIF[id].TEXT.m_end = true;
            }
        }
        public Boolean Get_Change()
        {
            for (int id = 0; id < MOTIF.Length; id++)
            {
                if (MOTIF[id] == null)
                {
                    continue;
                }
                // Returns true as soon as any length box reports an uncommitted edit.
                if (MOTIF[id].TEXT.m_change)
                    return true;
            }
            return false;
        }
        public void Clear_Change()
        {
            for (int id = 0; id < MOTIF.Length; id++)
            {
                if (MOTIF[id] != null)
                    MOTIF[id].TEXT.m_change = false;
            }
        }
        private void Set_Font()
        {
            int id;
            string font = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];

            // Each control gets its own FontFamily object, built from the font configured for the
            // current language.
            FontFamily = new FontFamily(font);
            MOTIF_A_T.FontFamily = new FontFamily(font);
            MOTIF_ANY_R.FontFamily = new FontFamily(font);
            for (id = 0; id < MOTIF.Length; id++)
            {
                if (MOTIF[id] != null)
                    MOTIF[id].FontFamily = new FontFamily(font);
            }
        }
        private void Init_Language()
        {
            MOTIF_A_T.Header = m_main.Get_Title_Motif();
        }
        private void Init_Pre()
        {
            // The table must be built first, since Init_Mode walks MOTIF and would find only nulls
            // otherwise.
            Init_Control_Table();
            Init_Mode();
        }
        private void Alt_Motif(int index)
        {
            for (int id = 0; id < (int)ENUM_SJ.MOTIF_A_NO.TOTAL; id++)
            {
                if (MOTIF[id] != null)
                {
                    if (id != index)
                        MOTIF[id].RADIO.IsChecked = false;
                }
            }
        }
        private void Init_Mode()
        {
            for (int id = 0; id < MOTIF.Length; id++)
            {
                if (MOTIF[id] == null)
                {
                    continue;
                }
                // Puts each box in ANY_LENGTH mode, so an edit is handled on Enter or on losing
                // focus, and turns off the IME for it.
                MOTIF[id].TEXT.m_mode = (int)SJMeasConditionText.MODE_TYPE.ANY_LENGTH;
                MOTIF[id].TEXT.Set_Nonuse_Ime();
            }
        }
        private void Init_Control_Table()
        {
            // A position in this table is the ENUM_SJ.MOTIF_A_NO value the handlers use to reach MOTIF,
            // so the order must match that enum.
            U_RadioText[] work =
            {
                null, MOTIF_002, MOTIF_010, MOTIF_050, null
            };

            for (int id = 0; id < work.Length; id++)
                MOTIF[id] = work[id];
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

            // Compares with the motif of record 0, not the r_target record used elsewhere; a match
            // suppresses the Click event.
            return index == m_main.m_meas[n].eva.eva.motif_a ? true : false;
        }
        private void Set_Click_Event(int index)
        {
            m_index = index;
            RoutedEventArgs newEventArgs = new RoutedEventArgs(ClickEvent);
            RaiseEvent(newEventArgs);
        }
        private unsafe void Update_Event_All(int index)
        {
            // Nothing happens unless the box reports an edit, so reaching Enter or losing focus
            // without a change sends no event.
            if (Key_Click_Event(index))
                return;
            // The loop runs at most once, and break is its shared path to restore the box; only a
            // successful Set_Update_Event returns early.
            while (true)
            {
                Double value;

                // A true result from the parser takes the restore path without raising Update.
                if (m_main.Get_Update_Event(MOTIF[index].TEXT.TextBox.Text, out value))
                {
                    break;
                }
                value = m_main.Limit_Update_Event(value);
                // The address of value is passed, so the check can read or change it in place
                // before it is sent; a true result restores the box instead of raising Update.
                if (Check_Update_Event(index, &value))
                {
                    break;
                }
                Set_Update_Event(index, value);
                return;
            }
            // Rejected input is replaced by the stored dimension in display units, and every
            // change flag is cleared so the next Enter does not resend it.
            SetAnyLength(index);
            Clear_Change();
        }
        private Boolean Key_Click_Event(int index)
        {
            // True means no edit is pending on that box.
            return !MOTIF[index].TEXT.m_change;
        }
        private unsafe Boolean Check_Update_Event(int index, Double* value)
        {
            return m_main.Check_Update_Event(m_main.Get_Motif_Dim(index), value);
        }
        private void Set_Update_Event(int index, Double value)
        {
            m_index = index;
            m_value = value;
            RoutedEventArgs newEventArgs = new RoutedEventArgs(UpdateEvent);
            RaiseEvent(newEventArgs);
        }
        private void SetAnyLength(int index)
        {
            // The box text comes from the stored dimension for this slot, converted by
            // Get_Unit_Length.
            MOTIF[index].TEXT.Set_Text(m_main.Get_Unit_Length(m_main.Get_Motif_Dim(index), false));
        }
    }

    /// <summary>
    /// Mode of the Any-length box of the motif panel: checked on Enter and on leaving.
    /// </summary>
    class SJMeasConditionText
    {
        public enum MODE_TYPE
        {
            /// <summary>
            /// The two flags are combined with bitwise OR, so the box reacts to both Enter and
            /// losing focus.
            /// </summary>
            ANY_LENGTH = U_TextBoxCr.M_ENTER | U_TextBoxCr.M_LOST,
        }
    }
}
