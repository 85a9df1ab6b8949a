/*
 * Applies the same pattern with a single untyped idle property. The constructor points the XAML
 * root's data context at the control, and Button_Click re-raises clicks as the control's own
 * bubbling Click event.
 */
using System.Windows;
using System.Windows.Controls;

namespace SJ_FreeSoft_Main
{
    /// <summary>
    /// U_ButtonBoxS.xaml の相互作用ロジック
    /// </summary>
    public partial class U_ButtonBoxS : UserControl
    {
        /// <summary>
        /// The value is untyped and reads as the boxed integer 0 until set.
        /// </summary>
        public static readonly DependencyProperty MethodParameterPropertyIdle =
            DependencyProperty.Register("idle", typeof(object), typeof(U_ButtonBoxS), new PropertyMetadata(0));
        public object idle
        {
            get => GetValue(MethodParameterPropertyIdle);
            set => SetValue(MethodParameterPropertyIdle, value);
        }

        public static readonly RoutedEvent ClickEvent =
            EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(U_ButtonBoxS));

        public event RoutedEventHandler Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }


        public U_ButtonBoxS()
        {
            // If the loaded root is not a FrameworkElement, the cast yields null and the
            // assignment below throws.
            this.InitializeComponent();
            (this.Content as FrameworkElement).DataContext = this;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(U_ButtonBoxS.ClickEvent);
            RaiseEvent(newEventArgs);
        }
    }
}
