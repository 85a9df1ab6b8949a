/*
 * Re-raises inner activity as this control's own bubbling routed events: radio-button clicks
 * become Click and change notifications become Update. Parents subscribe once here instead of on
 * each child, and neither event carries data beyond its Source.
 */
using System.Windows;
using System.Windows.Controls;

namespace SJ_FreeSoft_Main
{
    /// <summary>
    /// VJMeasConditionInterval.xaml の相互作用ロジック
    /// </summary>
    public partial class VJMeasConditionInterval : UserControl
    {
        #region イベント定義
        /// <summary>
        /// Bubble routing sends the event from this control up through its ancestors until a
        /// handler marks it handled.
        /// </summary>
        public static readonly RoutedEvent ClickEvent =
            EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(VJMeasConditionInterval));
        public event RoutedEventHandler Click
        {
            add { this.AddHandler(ClickEvent, value); }
            remove { this.RemoveHandler(ClickEvent, value); }
        }
        public static readonly RoutedEvent UpdateEvent =
            EventManager.RegisterRoutedEvent("Update", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(VJMeasConditionInterval));
        public event RoutedEventHandler Update
        {
            add { this.AddHandler(UpdateEvent, value); }
            remove { this.RemoveHandler(UpdateEvent, value); }
        }
        #endregion

        /// <summary>
        /// コンストラクター
        /// </summary>
        public VJMeasConditionInterval()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ラジオボタン操作
        /// ①クリックイベント定義（グラフ全体用）
        /// ②追加処理なし
        /// ③イベント発生
        /// </summary>
        private void Radio_Click_Interval(object sender, RoutedEventArgs e)
        {
            // 共通グラフ用クリックイベント処理
            RoutedEventArgs eventArgs = new RoutedEventArgs(VJMeasConditionInterval.ClickEvent);
            // RaiseEvent sets Source to this control because the new args were built without one,
            // so listeners cannot tell which radio button was clicked.
            this.RaiseEvent(eventArgs);
        }

        /// <summary>
        /// Same relay as the click handler but raises Update, so listeners can tell a change apart
        /// from a selection click.
        /// </summary>
        private void Update_Interval(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs eventArgs = new RoutedEventArgs(VJMeasConditionInterval.UpdateEvent);
            this.RaiseEvent(eventArgs);
        }
    }
}
