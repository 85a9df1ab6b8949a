/*
 * Shows one radio button per measurement standard, and each button's slot in the STANDARD table is
 * the index used for mask bits, for the stored stand value and by the Click handlers. When the
 * user clicks a standard other than the one stored in m_meas[0], its index is saved in m_index and
 * the bubbling Click routed event is raised. SetEvaCondition_All reads m_index and passes it to
 * the main window only when that standard's mask bit is set. SetCondition_Mask and
 * SetCondition_Value read the m_meas entry selected by r_target to show or hide buttons and to
 * check the stored standard.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;

namespace SJ_FreeSoft_Main
{
    /// <summary>
    /// SJMeasConditionStandrard.xaml の相互作用ロジック
    /// </summary>
    public partial class SJMeasConditionStandrard : System.Windows.Controls.UserControl
    {
        // ボタンのクリックイベント定義
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(
            "Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SJMeasConditionStandrard)
        );
        /// <summary>
        /// Wraps AddHandler/RemoveHandler so that ordinary += subscribers receive ClickEvent;
        /// because it bubbles, containers above this control can also handle it.
        /// </summary>
        public event RoutedEventHandler Click
        {
            add { this.AddHandler(ClickEvent, value); }
            remove { this.RemoveHandler(ClickEvent, value); }
        }

        /// <summary>
        /// Index of the most recently chosen standard, read by SetEvaCondition; it starts at 0 (the
        /// first table slot) and changes only when Set_Click_Event runs.
        /// </summary>
        private int m_index = 0;
        /// <summary>
        /// Maps a standard number to its radio button; Init_Control_Table fills it from the
        /// constructor.
        /// </summary>
        private RadioButton[] STANDARD = new RadioButton[(int)ENUM_SJ.STANDARD_NO.TOTAL];

        // メイン画面
        private MainWindow m_main = (MainWindow)Application.Current.MainWindow;

        // *****************************************************************************
        // コンストラクタ
        // *****************************************************************************
        public SJMeasConditionStandrard()
        {
            // Must run before Init_Pre, because the named radio button fields stay null until the
            // XAML has loaded.
            InitializeComponent();

            // 各種プリ処理呼び出し
            Init_Pre();
        }

        // *****************************************************************************
        // ラジオボタン
        // *****************************************************************************
        private void Radio_Click_Std_JIS1982(object sender, RoutedEventArgs e)
        {
            // ラジオボタン機能の有効化
            Click_Event_All(0);
        }
        private void Radio_Click_Std_JIS1994(object sender, RoutedEventArgs e)
        {
            // ラジオボタン機能の有効化
            Click_Event_All(1);
        }
        private void Radio_Click_Std_JIS2013(object sender, RoutedEventArgs e)
        {
            // ラジオボタン機能の有効化
            Click_Event_All(2);
        }
        private void Radio_Click_Std_ISO1997(object sender, RoutedEventArgs e)
        {
            // ラジオボタン機能の有効化
            Click_Event_All(3);
        }
        private void Radio_Click_Std_ASME(object sender, RoutedEventArgs e)
        {
            // ラジオボタン機能の有効化
            Click_Event_All(4);
        }
        private void Radio_Click_Std_VDA(object sender, RoutedEventArgs e)
        {
            // ラジオボタン機能の有効化
            Click_Event_All(5);
        }
        private void Radio_Click_Std_FREE(object sender, RoutedEventArgs e)
        {
            // ラジオボタン機能の有効化
            Click_Event_All(6);
        }
        /// <summary>
        /// Each handler passes the same number as its button's position in Init_Control_Table, so
        /// the clicked index, the mask bit and the stored stand all refer to the same standard.
        /// </summary>
        private void Radio_Click_Std_ISO21920(object sender, RoutedEventArgs e)
        {
            // ラジオボタン機能の有効化
            Click_Event_All(7);
        }
        // *****************************************************************************
        // 外部からのアクセス
        // *****************************************************************************
        // マスク設定セット関数
        public unsafe void SetCondition_Mask()
        {
            // The measurement entry is chosen by r_target here, while SetEvaCondition and
            // Check_Click_Event use entry 0.
            int i;

            // 対象
            int t = Convert.ToInt32(m_main.m_user_control.r_target);

            // 有効な基礎マスク
            int msk = m_main.m_meas[t].mask_e[(int)ENUM_SJ.EVALUATION_MASK_NO.STAND];

            // 対象のマスク設定付近
            for (i = 0; i < (int)ENUM_SJ.STANDARD_NO.TOTAL; i++)
            {
                // Bit i of the mask controls button i; for example, msk = 5 (binary 101) shows
                // JIS1982 and JIS2013 and hides the rest. Hidden keeps the layout space, so the
                // buttons that stay visible do not move.
                if (STANDARD[i] != null) STANDARD[i].Visibility = (Convert.ToBoolean(msk & (1 << i))) ? Visibility.Visible : Visibility.Hidden;
            }
        }

        // 数値設定セット関数
        public void SetCondition_Value()
        {
            // At most one button ends up checked, the one whose index equals stand; if stand is
            // outside 0..TOTAL-1, every button is unchecked.
            int i;

                // 対象
                int t = Convert.ToInt32(m_main.m_user_control.r_target);

                // 対象
                for (i = 0; i < (int)ENUM_SJ.STANDARD_NO.TOTAL; i++) if (STANDARD[i] != null) STANDARD[i].IsChecked = m_main.m_meas[t].eva.eva.stand == i;
        }

        // 評価条件チェック関数
        public int SetEvaCondition_All()
        {
            // Returns SetEvaCondition's result unchanged: 0 when the chosen standard is masked
            // off, otherwise the main window's result.
            return SetEvaCondition();
        }

        // *****************************************************************************
        // 言語読み込み
        // *****************************************************************************
        // 言語初期化
        public void Init_Language_All()
        {
            // フォント設定
            Set_Font();

            // 言語
            Init_Language_M();

            // 言語
            Init_Language_S();
        }

        // フォント設定
        private void Set_Font()
        {
            // The font name is looked up by the configured language index, so the texts set
            // afterwards are drawn in a font for that language.
            int i;

            // フォント名
            string name = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];

            // フォント変更
            this.FontFamily = new System.Windows.Media.FontFamily(name);
            STANDARD_T.FontFamily = new System.Windows.Media.FontFamily(name);
            // Each radio button gets the font explicitly, just like the group header.
            for (i = 0; i < STANDARD.Length; i++) STANDARD[i].FontFamily = new System.Windows.Media.FontFamily(name);
        }

        // 言語初期化
        private void Init_Language_M()
        {
            // 言語
            int l = m_main.m_config_app[0].other.lang_a;
            // Only the group header and the FREE button are localized; the other button captions
            // keep their XAML content.
            STANDARD_T.Header = m_main.Get_Title_Standard(l);
        }

        // 言語初期化
        private void Init_Language_S()
        {
            // 言語
            string l = m_main.DB_LANG_COL[m_main.m_config_app[0].other.lang_a];
            // The text comes from the language table: the row is LANGUAGE_DATA.FREE and the column
            // name is chosen by language index.
            STD_FREE_R.Content = m_main.m_dt.Rows[(int)LANGUAGE_DATA.FREE][l].ToString();
        }

        // *****************************************************************************
        // プログラムステージ
        // *****************************************************************************
        private unsafe int SetEvaCondition()
        {
            // 0 is returned when the mask disallows the chosen standard, so callers treat that
            // case the same as success.
            int ret = 0;

            // 対象
            int t = 0;

            // 有効な基礎マスク
            int msk = m_main.m_meas[t].mask_e[(int)ENUM_SJ.EVALUATION_MASK_NO.STAND];

            // 警告なし
            if (!Convert.ToBoolean((1 << m_index) & msk)) return ret;

            // 共通マスク
            if (Convert.ToBoolean(ret = m_main.Sj_SetEvaCondition_I(0, m_index))) return ret;

            // Reached with ret holding the call's result, whether or not it was nonzero, so both
            // return paths give the same value.
            return ret;
        }

        // *****************************************************************************
        // プリ処理
        // *****************************************************************************
        // 返  値 : なし
        // *****************************************************************************
        private void Init_Pre()
        {
            // コントロール管理テーブルの初期化
            Init_Control_Table();
        }

        // 返  値 : なし
        // *****************************************************************************
        private void Init_Control_Table()
        {
            // 順番
            RadioButton[] tes =
            {
                STD_JIS1982_R,
                STD_JIS1994_R,
                STD_JIS2013_R,
                STD_ISO1997_R,
                STD_ASME_R,
                STD_VDA_R,
                STD_FREE_R,
                STD_ISO21920_R,
            };

            // 定義
            for (int j = 0; j < tes.Length; j++) STANDARD[j] = tes[j];
        }

        // *****************************************************************************
        // クリックイベント
        // *****************************************************************************
        private void Click_Event_All(int index)
        {
            // 現在チェック済みの場合は、そのまま
            if (Check_Click_Event(index)) return;

            // チェック処理
            Set_Click_Event(index);
        }

        /// <summary>
        /// Compares the clicked index with the stored stand, not with m_index, so re-clicking the
        /// standard already in effect raises no event.
        /// </summary>
        private bool Check_Click_Event(int index)
        {
            // 対象
            int t = 0;

            // チェック
            return (index == m_main.m_meas[t].eva.eva.stand);
        }

        /// <summary>
        /// Only runs for a standard that differs from the stored one; it does not write stand, it
        /// only records the choice.
        /// </summary>
        private void Set_Click_Event(int index)
        {
            // インデックスの更新
            m_index = index;

            // 送出
            RoutedEventArgs e = new RoutedEventArgs(ClickEvent);
            // Listeners see the new index through m_index, because it is set before the event is
            // raised.
            this.RaiseEvent(e);
        }
    }
}
