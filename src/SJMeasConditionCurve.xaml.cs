using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;

namespace SJ_FreeSoft_Main
{
    /// <summary>
    /// SJMeasConditionCurve.xaml の相互作用ロジック
    /// </summary>
    public partial class SJMeasConditionCurve : UserControl
    {
        // Routed Event の宣言  
        public static readonly RoutedEvent ClickEvent
            = EventManager.RegisterRoutedEvent(
                "Click",                           // イベント名
                RoutingStrategy.Bubble,            // ルーティング ストラテジ
                typeof(RoutedEventHandler),        // デリゲート
                typeof(SJMeasConditionCurve));     // このクラス

        // Routed Event ハンドラ  
        public event RoutedEventHandler Click
        {
            // The public Click event is backed by the routed ClickEvent, so handlers added here
            // also receive the event as it bubbles up from this control.
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }

        // 親フォームのオブジェクト
        private int m_index = 0;
        /// <summary>
        /// There are six slots but only four radio buttons. Slots 4 and 5 stay null, so every loop
        /// over CURVE must skip nulls. Slot n must match curve value n.
        /// </summary>
        private RadioButton[] CURVE = new RadioButton[(int)ENUM_SJ.CURVE_NO.TOTAL];
        /// <summary>
        /// The main window is looked up once, when the field is initialised. This control therefore
        /// has to be created after Application.Current.MainWindow is set to a MainWindow.
        /// </summary>
        private MainWindow m_main = (MainWindow)Application.Current.MainWindow;

        //************************************
        // SJMeasConditionCurve ウィンドウ起動処理
        // 引　数：　なし
        // 戻り値：　なし
        //************************************/
        public SJMeasConditionCurve()
        {
            // デザイナーサポート
            InitializeComponent();

            // 初期化 前処理
            Init_Pre();
        }

        //************************************
        // 各種ボタン処理
        // 引　数：　sender 　など
        // 戻り値：　なし
        //************************************/
        /// <summary>
        /// 押下 プロファイル カーブ Pa
        /// </summary>
        private void Radio_Click_Cur_P(object sender, RoutedEventArgs e)
        {
            // The index passed on is the ENUM_SJ.CURVE_NO value. It must equal the button's slot in
            // CURVE, because SetCondition_Value checks slot n when curve == n.
            Click_Event_All((int)(ENUM_SJ.CURVE_NO.P));
        }
        /// <summary>
        /// 押下 プロファイル カーブ Ra
        /// </summary>
        private void Radio_Click_Cur_R(object sender, RoutedEventArgs e)
        {
            Click_Event_All((int)(ENUM_SJ.CURVE_NO.R));
        }
        /// <summary>
        /// 押下 プロファイル カーブ DF
        /// </summary>
        private void Radio_Click_Cur_DF(object sender, RoutedEventArgs e)
        {
            Click_Event_All((int)(ENUM_SJ.CURVE_NO.DF));
        }
        /// <summary>
        /// 押下 プロファイル カーブ line Ra
        /// </summary>
        private void Radio_Click_Cur_R_MOT(object sender, RoutedEventArgs e)
        {
            Click_Event_All((int)(ENUM_SJ.CURVE_NO.R_MOTIF));
        }


        //************************************
        // SetCondition_Value : 初期値 指定
        // 引　数：　なし
        //************************************/
        /// <summary>
        /// 現在値 セット
        /// プロファイル カーブ
        /// </summary>
        public void SetCondition_Value()
        {
            // r_target picks which measurement's conditions are shown. It is converted to an int
            // so it can index m_meas.
            int targetMeas = Convert.ToInt32(m_main.m_user_control.r_target);
            for (int n = 0; n < CURVE.Length; n++)
            {
                // Skips the unused trailing slots 4 and 5.
                if (CURVE[n] != null)
                {
                    // Exactly one button is checked, the one whose slot equals the stored curve
                    // value. If curve falls outside 0..3, all four buttons end up unchecked.
                    CURVE[n].IsChecked = m_main.m_meas[targetMeas].eva.eva.curve == n;
                }
            }
        }

        /// <summary>マスク設定 : bit i of the mask shows button i; hidden ones keep their space.</summary>
        public void SetCondition_Mask()
        {
            m_main.Set_Condition_Mask(CURVE, (int)ENUM_SJ.EVALUATION_COND_NO.CURVE, true);
        }

        /// <summary>
        /// 送信 : 0 without sending when the chosen button's bit is clear in the mask, otherwise
        /// what the instrument answers.
        /// </summary>
        private int SetEvaCondition()
        {
            return m_main.Sj_SetEvaCondition_Mask((int)ENUM_SJ.EVALUATION_COND_NO.CURVE, m_index);
        }

        //************************************
        // SetEvaCondition_All : クリック 設定
        // 引　数：　なし
        // 戻り値：　0           ： 変更なし
        //           MAX_EVA - 1 ： 変更あり
        //************************************/
        /// <summary>
        /// クリック
        /// プロファイル カーブ
        /// </summary>
        public int SetEvaCondition_All()
        {
            // クリック解析
            return SetEvaCondition();
        }

        //************************************
        // Init_Language_All : 言語 初期化
        // 引　数：　なし
        //************************************/
        /// <summary>
        /// 言語 初期化
        /// </summary>
        public void Init_Language_All()
        {
            // フォント設定 初期化
            Set_Font();

            // 言語 初期化 親IF
            Init_Language_M();

            // 言語 初期化 子IF
            Init_Language_S();
        }

        /// <summary>
        /// フォント設定 
        /// </summary>
        private void Set_Font()
        {
            // フォント設定
            string fontName = m_main.FONT_FAMILY[m_main.m_config_app[0].other.lang_a];
            // The font comes from the per-language table, indexed by the display language lang_a.
            // The same name is applied to the control, the group box and each button.
            FontFamily = new System.Windows.Media.FontFamily(fontName);

            CURVE_T.FontFamily = new System.Windows.Media.FontFamily(fontName);
            for (int n = 0; n < CURVE.Length; n++)
            {
                if (CURVE[n] != null)
                {
                    CURVE[n].FontFamily = new System.Windows.Media.FontFamily(fontName);
                }
            }
        }

        /// <summary>
        /// 言語 初期化 親IF
        /// </summary>
        private void Init_Language_M()
        {
            // 言語 設定
            int i_lang = m_main.m_config_app[0].other.lang_a;   // 表示言語

            // プロファイル カーブ
            CURVE_T.Header = m_main.Get_Title_Curve(i_lang);
        }

        /// <summary>
        /// 言語 初期化 子IF
        /// </summary>
        private void Init_Language_S()
        {
            // 言語 設定
            int i_lang = m_main.m_config_app[0].other.lang_a;   // 表示言語

            // プロファイル カーブ 
            for (int i = 0; i < CURVE.Length; i++)
            {
                // Unused slots have no button, so they get no label.
                if (CURVE[i] == null) continue;
                // The label for slot i comes from STR_CURVE[i]. The table order must match the
                // slot order in CURVE.
                CURVE[i].Content = m_main.STR_CURVE[i];          // プロファイル カーブ 
            }
        }

        /// <summary>
        /// 初期化 前処理
        /// </summary>
        //色々処理を追加できるので、万能な関数と引き替えに可読性が落ちる
        private void Init_Pre()
        {
            // 初期化
            Init_Control_Table();
        }

        /// <summary>
        /// 初期化 プロファイル カーブ
        /// </summary>
        private void Init_Control_Table()
        {
            // テーブル 初期化
            RadioButton[] _CURVE ={
                    CUR_P_R,
                    CUR_R_R,
                    CUR_DF_R,
                    CUR_R_MOT_R,
            null,null
                };

            // コピー
            for (int i = 0; i < _CURVE.Length; i++)
            {
                // Copies the slots one by one into the fixed array. The local table must therefore
                // not be longer than CURVE, which has six slots.
                CURVE[i] = _CURVE[i];
            }
        }

        //************************************
        // SetEvaCondition : クリック 設定
        // 引　数：　mode      ： コントロール種別ID
        //           index     ： 選択インデックス
        // 戻り値：　0           ： 変更なし
        //           MAX_EVA - 1 ： 変更あり
        //************************************/
        /// <summary>
        /// クリック 親IF
        /// プロファイル カーブ
        /// </summary>
        private void Click_Event_All(int index)
        {
            // クリックチェック
            if (Check_Click_Event(index)) return;

            // クリック イベント
            Set_Click_Event(index);
        }

        /// <summary>
        /// クリックチェック 下位プロセス
        /// プロファイル カーブ
        /// </summary>
        // 引　数：　index     ： 選択インデックス
        // 戻り値：　 0        ： 変更なし
        //          -1   　　 ： 変更あり
        //************************************/
        private bool Check_Click_Event(int index)
        {
            int i_targetMeas = 0;     // 表示測定
            // A click on the value already stored raises no event. The comparison always reads
            // measurement 0, whatever r_target holds.
            if (index == m_main.m_meas[i_targetMeas].eva.eva.curve) return (true);
            return (false);
        }

        /// <summary>
        /// クリック イベント 下位プロセス
        /// </summary>
        // 引　数：　index     ： 選択インデックス
        //************************************/
        private void Set_Click_Event(int index)
        {
            // The chosen index is stored before the event is raised, so it is already set when
            // handlers run.
            m_index = index;
            RoutedEventArgs newEventArgs = new RoutedEventArgs(ClickEvent);
            // Bubbles ClickEvent from this control. Listeners see the control itself as the
            // source, not the inner RadioButton.
            RaiseEvent(newEventArgs);
        }
    }
}
