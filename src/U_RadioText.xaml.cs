/*
 * Wraps a radio button and a length text box so that parents see two events of this control: the
 * radio's click comes out as Click and a change of the text comes out as Update, both bubbling.
 */
using System.Windows;
using System.Windows.Controls;

namespace SJ_FreeSoft_Main
{
    /// <summary>
    /// U_RadioText.xaml の相互作用ロジック : a radio button with a length box and its unit.
    /// </summary>
    public partial class U_RadioText : UserControl
    {
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent
            ("Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(U_RadioText));
        public event RoutedEventHandler Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }

        public static readonly RoutedEvent UpdateEvent = EventManager.RegisterRoutedEvent
            ("Update", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(U_RadioText));
        public event RoutedEventHandler Update
        {
            add { AddHandler(UpdateEvent, value); }
            remove { RemoveHandler(UpdateEvent, value); }
        }

        public U_RadioText()
        {
            InitializeComponent();
        }

        private void Radio_Click(object sender, RoutedEventArgs e)
        {
            // Marking the inner event handled stops it from bubbling further, so a parent gets
            // only this control's Click and not the inner radio button's routed click as well.
            e.Handled = true;
            RaiseEvent(new RoutedEventArgs(ClickEvent));
        }

        private void Text_Change(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            RaiseEvent(new RoutedEventArgs(UpdateEvent));
        }
    }
}
