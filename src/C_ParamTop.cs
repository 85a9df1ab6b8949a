/*
 * A WPF control that carries four bindable values, title, judge, down and up, each typed object
 * with a default of the boxed integer 0. The static constructor makes the control look up its
 * default style under its own type. BeginInit sets the control as its own DataContext, so bindings
 * in that style can name the four properties directly.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SJ_FreeSoft_Main
{
    public class C_ParamTop : Control
    {
        /// <summary>
        /// Each property is registered under the same lower-case name as its wrapper, so XAML
        /// attributes and bindings that use that name reach it.
        /// </summary>
        public static readonly DependencyProperty MethodParameterPropertyT =
            DependencyProperty.Register("title", typeof(Object), typeof(C_ParamTop), new PropertyMetadata(0));
        public static readonly DependencyProperty MethodParameterPropertyJ =
            DependencyProperty.Register("judge", typeof(Object), typeof(C_ParamTop), new PropertyMetadata(0));
        public static readonly DependencyProperty MethodParameterPropertyD =
            DependencyProperty.Register("down", typeof(Object), typeof(C_ParamTop), new PropertyMetadata(0));
        public static readonly DependencyProperty MethodParameterPropertyU =
            DependencyProperty.Register("up", typeof(Object), typeof(C_ParamTop), new PropertyMetadata(0));

        public object title
        {
            get { return GetValue(MethodParameterPropertyT); }
            set { SetValue(MethodParameterPropertyT, value); }
        }
        public object judge
        {
            get { return GetValue(MethodParameterPropertyJ); }
            set { SetValue(MethodParameterPropertyJ, value); }
        }
        public object down
        {
            get { return GetValue(MethodParameterPropertyD); }
            set { SetValue(MethodParameterPropertyD, value); }
        }
        public object up
        {
            get { return GetValue(MethodParameterPropertyU); }
            set { SetValue(MethodParameterPropertyU, value); }
        }

        static C_ParamTop()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(C_ParamTop), new FrameworkPropertyMetadata(typeof(C_ParamTop)));
        }

        public override void BeginInit()
        {
            base.BeginInit();
            // This is set at the start of initialization, so it is already in place when XAML
            // applies the control's own values.
            DataContext = this;
        }
    }
}
