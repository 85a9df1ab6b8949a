/*
 * Relays inner radio-button clicks and change notifications outward as this control's own bubbling
 * Click and Update routed events, so a parent can subscribe in one place. The args carry no data
 * beyond the Source.
 */
using System.Windows;
using System.Windows.Controls;

namespace SJ_FreeSoft_Main
{
    /// <summary>
    /// VJMeasConditionMotif.xaml の相互作用ロジック
    /// </summary>
    public partial class VJMeasConditionMotif : UserControl
    {
        #region イベント定義
        /// <summary>
        /// The owner type scopes the name, so this Update is a separate event from identically
        /// named ones registered by other controls.
        /// </summary>
        public static readonly RoutedEvent UpdateEvent =
            EventManager.RegisterRoutedEvent("Update", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(VJMeasConditionMotif));
        public event RoutedEventHandler Update
        {
            add { this.AddHandler(UpdateEvent, value); }
            remove { this.RemoveHandler(UpdateEvent, value); }
        }
        public static readonly RoutedEvent ClickEvent =
            EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(VJMeasConditionMotif));
        public event RoutedEventHandler Click
        {
            add { this.AddHandler(ClickEvent, value); }
            remove { this.RemoveHandler(ClickEvent, value); }
        }
        #endregion

        /// <summary>
        /// コンストラクター
        /// </summary>
        public VJMeasConditionMotif()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ラジオボタン操作
        /// ①クリックイベント定義（グラフ全体用）
        /// ②追加処理なし
        /// ③イベント発生
        /// </summary>
        private void Radio_Click_Motif(object sender, RoutedEventArgs e)
        {
            // 共通グラフ用クリックイベント処理
            RoutedEventArgs eventArgs = new RoutedEventArgs(VJMeasConditionMotif.ClickEvent);
            // RaiseEvent fills Source with this control, since the args were created without one.
            this.RaiseEvent(eventArgs);
        }

        /// <summary>
        /// Raises Update rather than Click, so listeners can tell a value change from a selection
        /// click; the sender and incoming args are ignored.
        /// </summary>
        private void Update_Motif(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs eventArgs = new RoutedEventArgs(VJMeasConditionMotif.UpdateEvent);
            this.RaiseEvent(eventArgs);
        }
    }
}
