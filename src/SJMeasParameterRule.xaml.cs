/*
 * Shows three radio buttons for the judging rule (maximum, 16-point average, average) and keeps
 * them in step with the main window's measurement data. SetParameter_Mask, SetParameter_Label and
 * SetParameter_Other read the entry chosen by r_target to decide which buttons are visible,
 * enabled and checked. A click on a button whose rule differs from the stored one sets m_index and
 * raises a bubbling Click. SetParameter_Rule_All then writes m_index into measurement entry 0 and
 * sends it through Sj_SetParameter_R.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SJ_FreeSoft_Main {

    public partial class SJMeasParameterRule : UserControl {

        /// <summary>
        /// Rule code of the last accepted click, from 1 to 3, written only by Set_Click_Event.
        /// </summary>
        int m_index = 0;
        /// <summary>
        /// Slot 0 stays null so that each slot number equals the rule code stored in judge.rule.
        /// </summary>
        RadioButton[] RULE = new RadioButton[1 + 3];
        MainWindow m_main = ((MainWindow)System.Windows.Application.Current.MainWindow);

        public event RoutedEventHandler Click {
            add { base.AddHandler(ClickEvent, value); }
            remove { base.RemoveHandler(ClickEvent, value); }
        }

        //オーバーロード
        public static readonly RoutedEvent ClickEvent =
            EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SJMeasParameterRule));

        public SJMeasParameterRule() {
            //レイアウト
            InitializeComponent();
            // Runs after InitializeComponent because the table is built from the named radio
            // buttons, which exist only after the layout loads.
            Init_Pre();
        }

        //最大値
        private void Radio_Click_Rule_Max(object sender, RoutedEventArgs e) {
            //クリック
            Click_Event_All(1);
        }

        //16点平均
        private void Radio_Click_Rule_16(object sender, RoutedEventArgs e) {
            //クリック
            Click_Event_All(2);
        }

        //平均値
        private void Radio_Click_Rule_Ave(object sender, RoutedEventArgs e) {
            //クリック
            Click_Event_All(3);
        }


        //パラメータ設定 マスク
        public void SetParameter_Mask() {
            int i;
            int tmp_judge = Convert.ToInt32(m_main.m_user_control.r_target);
            int tmp_mask = m_main.m_meas[tmp_judge].mask_r;

            //各ボタンの表示を変更
            for (i = 1; i < 1 + 3; i++) {

                // Bit i-1 of mask_r shows button i. For example, mask_r 5 (binary 101) shows
                // maximum and average and hides 16-point; Hidden keeps the button's layout space.
                RULE[i].Visibility = Convert.ToBoolean((tmp_mask >> (i - 1)) & 0x01) ? Visibility.Visible : Visibility.Hidden;
            }
        }

        //パラメータ設定 ラベル
        public void SetParameter_Label() {
            int tmp_judge = Convert.ToInt32(m_main.m_user_control.r_target);
            int tmp_stand = m_main.m_meas[tmp_judge].eva.eva.stand;

            //有効
            RULE[2].IsEnabled = RULE[1].IsEnabled = true;

            //平均値
            switch (tmp_stand) {

                // Stand value 4 disables maximum and 16-point, and 5 disables only 16-point; any
                // other value leaves both enabled, and the average button is never disabled here.
                case 4:
                    RULE[2].IsEnabled = RULE[1].IsEnabled = false;
                    break;

                case 5:
                    RULE[2].IsEnabled = false;
                    break;
            }
        }

        //パラメータ設定 その他
        public void SetParameter_Other() {
            int tmp_judge = Convert.ToInt32(m_main.m_user_control.r_target);

            //判定方式
            if (RULE[m_main.m_meas[tmp_judge].para.para.judge.rule] == null) return;
            // Reached only when the stored rule has a button; rule 0 hits the null slot and
            // returns on the line above.
            RULE[m_main.m_meas[tmp_judge].para.para.judge.rule].IsChecked = true;
        }

        //パラメータ設定 全部
        public int SetParameter_Rule_All() {
            int tmp_ret;

            //実行
            tmp_ret = SetParameter_Rule();

            //return
            return tmp_ret;
        }


        //言語設定
        public void Init_Language_All()
        {
            //文字変更
            Set_Font();

            //各言語の文字列
            Init_Language();
        }

        //フォント変更
        private void Set_Font()
        {
            string tmp_font = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];

            //文字選択
            this.FontFamily = new System.Windows.Media.FontFamily(tmp_font);

            //判定方式表示
            RULE_T.FontFamily = new System.Windows.Media.FontFamily(tmp_font);

            //ボタン
            RULE_MAX_R.FontFamily = new System.Windows.Media.FontFamily(tmp_font);
            RULE_16_R.FontFamily = new System.Windows.Media.FontFamily(tmp_font);
            RULE_AVE_R.FontFamily = new System.Windows.Media.FontFamily(tmp_font);
        }

        //言語設定
        private void Init_Language()
        {
            string tmp_lang = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];

            //判定方式表示
            RULE_T.Header = m_main.m_dt.Rows[(int)LANGUAGE_DATA.RULE][tmp_lang].ToString();

            //ボタン
            RULE_MAX_R.Content = m_main.m_dt.Rows[(int)LANGUAGE_DATA.RULE_MAX][tmp_lang].ToString();
            RULE_16_R.Content = m_main.m_dt.Rows[(int)LANGUAGE_DATA.RULE_16][tmp_lang].ToString();
            RULE_AVE_R.Content = m_main.m_dt.Rows[(int)LANGUAGE_DATA.RULE_AVE][tmp_lang].ToString();
        }

        //パラメータ設定 判定方式
        private int SetParameter_Rule() {

            // Always uses measurement entry 0, not the entry chosen by r_target that the
            // SetParameter_Mask, Label and Other methods read.
            const int MEAS_NO = 0;

            //設定
            m_main.m_meas[MEAS_NO].para.para.judge.rule = (byte)m_index;

            return SetParameter_RR();
        }


        //パラメータ設定 判定方式
        private int SetParameter_RR() {

            const int MEAS_NO = 0;
            int tmp_ret;

            // Returns the device call's result unchanged; a nonzero value counts as failure
            // through Convert.ToBoolean.
            if (Convert.ToBoolean(tmp_ret = m_main.Sj_SetParameter_R(m_main.m_meas[MEAS_NO].para.para.judge.rule))) return tmp_ret;

            return tmp_ret;
        }


        //プレロード
        private void Init_Pre() {

            //制御ボタンを紐づける
            Init_Control_Table();
        }

        //制御ボタンを紐づける
        private void Init_Control_Table() {

            //必要ボタン
            RadioButton[] MASK = { null, RULE_MAX_R, RULE_16_R, RULE_AVE_R, };

            // Copies by position, so the order of MASK must match the rule codes 1 to 3.
            for (int i = 0; i < MASK.Length; i++) RULE[i] = MASK[i];
        }

        //クリック決定ボタン
        private void Click_Event_All(int index) {

            //現在と設定が違うなら実行
            if (Check_Click_Event(index)) return;

            //選択
            Set_Click_Event(index);
        }

        //クリック決定ボタン(チェック)
        private bool Check_Click_Event(int index) {
            // Returns true when the clicked rule already equals the stored one, and then
            // Click_Event_All raises nothing. For example, with stored rule 2 a click on 16-point
            // does nothing, while a click on maximum sets m_index to 1 and raises Click. In this
            // class the stored rule changes only in SetParameter_Rule.
            const int MEAS_NO = 0;

            //現在と設定が違うなら実行
            return !(index != m_main.m_meas[MEAS_NO].para.para.judge.rule);
        }

        //クリック決定ボタン(イベント)
        private void Set_Click_Event(int index) {

            //インデックスを設定
            m_index = index;

            //クリックイベント
            RoutedEventArgs e = new RoutedEventArgs(ClickEvent);
            // m_index is set first because handlers run during RaiseEvent and may read it through
            // SetParameter_Rule_All.
            this.RaiseEvent(e);
        }
    }
}
