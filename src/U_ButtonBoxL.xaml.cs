/*
 * Defines a WPF user control that exposes a set of untyped dependency properties and turns an
 * inner button's click into its own bubbling routed event. The constructor sets the data context
 * of the XAML root to the control itself, so markup inside can bind to these properties by name.
 * When Button_Click runs, it raises a fresh Click event whose source is this control, for handlers
 * attached from outside.
 */
using System.Windows;
using System.Windows.Controls;

namespace SJ_FreeSoft_Main
{
    /// <summary>
    /// U_ButtonBoxL.xaml の相互作用ロジック
    /// </summary>
    public partial class U_ButtonBoxL : UserControl
    {
        /// <summary>
        /// Every property here is registered with type object and a default of the boxed integer 0.
        /// The property system therefore accepts any value without a type check and reads 0 until
        /// something is set. The string passed to Register is the name that XAML and bindings use.
        /// </summary>
        public static readonly DependencyProperty MethodParameterPropertyText =
            DependencyProperty.Register("text", typeof(object), typeof(U_ButtonBoxL), new PropertyMetadata(0));
        /// <summary>
        /// The wrapper only forwards to GetValue and SetValue, so logic added here would be
        /// bypassed when WPF sets the value through bindings, styles or animation.
        /// </summary>
        public object text
        {
            get => GetValue(MethodParameterPropertyText);
            set => SetValue(MethodParameterPropertyText, value);
        }

        public static readonly DependencyProperty MethodParameterPropertyConnect =
            DependencyProperty.Register("connect", typeof(object), typeof(U_ButtonBoxL), new PropertyMetadata(0));
        public object connect
        {
            get => GetValue(MethodParameterPropertyConnect);
            set => SetValue(MethodParameterPropertyConnect, value);
        }

        public static readonly DependencyProperty MethodParameterPropertyTarget =
            DependencyProperty.Register("target", typeof(object), typeof(U_ButtonBoxL), new PropertyMetadata(0));
        public object target
        {
            get => GetValue(MethodParameterPropertyTarget);
            set => SetValue(MethodParameterPropertyTarget, value);
        }

        public static readonly DependencyProperty MethodParameterPropertyProgress =
            DependencyProperty.Register("progress", typeof(object), typeof(U_ButtonBoxL), new PropertyMetadata(0));
        public object progress
        {
            get => GetValue(MethodParameterPropertyProgress);
            set => SetValue(MethodParameterPropertyProgress, value);
        }

        public static readonly DependencyProperty MethodParameterPropertyBusySj =
            DependencyProperty.Register("busy_sj", typeof(object), typeof(U_ButtonBoxL), new PropertyMetadata(0));
        public object busy_sj
        {
            get => GetValue(MethodParameterPropertyBusySj);
            set => SetValue(MethodParameterPropertyBusySj, value);
        }

        public static readonly DependencyProperty MethodParameterPropertyBusyApp =
            DependencyProperty.Register("busy_app", typeof(object), typeof(U_ButtonBoxL), new PropertyMetadata(0));
        public object busy_app
        {
            get => GetValue(MethodParameterPropertyBusyApp);
            set => SetValue(MethodParameterPropertyBusyApp, value);
        }

        public static readonly DependencyProperty MethodParameterPropertyMeas =
            DependencyProperty.Register("meas", typeof(object), typeof(U_ButtonBoxL), new PropertyMetadata(0));
        public object meas
        {
            get => GetValue(MethodParameterPropertyMeas);
            set => SetValue(MethodParameterPropertyMeas, value);
        }

        /// <summary>
        /// The property is registered as wait_app, which matches the wrapper rather than the field
        /// name, so binding paths must say wait_app.
        /// </summary>
        public static readonly DependencyProperty MethodParameterPropertyWait =
            DependencyProperty.Register("wait_app", typeof(object), typeof(U_ButtonBoxL), new PropertyMetadata(0));
        public object wait_app
        {
            get => GetValue(MethodParameterPropertyWait);
            set => SetValue(MethodParameterPropertyWait, value);
        }

        public static readonly DependencyProperty MethodParameterPropertyIdle =
            DependencyProperty.Register("idle", typeof(object), typeof(U_ButtonBoxL), new PropertyMetadata(0));
        public object idle
        {
            get => GetValue(MethodParameterPropertyIdle);
            set => SetValue(MethodParameterPropertyIdle, value);
        }

        public static readonly DependencyProperty MethodParameterPropertyMouse =
            DependencyProperty.Register("mouse", typeof(object), typeof(U_ButtonBoxL), new PropertyMetadata(0));
        public object mouse
        {
            get => GetValue(MethodParameterPropertyMouse);
            set => SetValue(MethodParameterPropertyMouse, value);
        }

        public static readonly DependencyProperty MethodParameterPropertyPress =
            DependencyProperty.Register("press", typeof(object), typeof(U_ButtonBoxL), new PropertyMetadata(0));
        public object press
        {
            get => GetValue(MethodParameterPropertyPress);
            set => SetValue(MethodParameterPropertyPress, value);
        }

        /// <summary>
        /// The registered name keeps the spelling diseble, so every binding path or setter has to
        /// use that exact spelling.
        /// </summary>
        public static readonly DependencyProperty MethodParameterPropertyDiseble =
            DependencyProperty.Register("diseble", typeof(object), typeof(U_ButtonBoxL), new PropertyMetadata(0));
        public object diseble
        {
            get => GetValue(MethodParameterPropertyDiseble);
            set => SetValue(MethodParameterPropertyDiseble, value);
        }

        /// <summary>
        /// Uses bubble routing, so after firing on this control the event travels up through its
        /// ancestors, which can listen with U_ButtonBoxL.Click.
        /// </summary>
        public static readonly RoutedEvent ClickEvent =
            EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(U_ButtonBoxL));
        public event RoutedEventHandler Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }
        public U_ButtonBoxL()
        {
            // InitializeComponent must run first so that Content holds the loaded root. That root
            // has to be a FrameworkElement, otherwise the as cast gives null and setting
            // DataContext throws.
            this.InitializeComponent();
            (this.Content as FrameworkElement).DataContext = this;
        }
        /// <summary>
        /// Builds new arguments instead of passing e on, so listeners see this control as the
        /// source. e is not marked handled here, so the inner click may still bubble on as well.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(U_ButtonBoxL.ClickEvent);
            RaiseEvent(newEventArgs);
        }
    }
}
