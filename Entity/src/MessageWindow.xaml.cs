/*
 * Modal message box whose buttons are chosen at construction by removing the unwanted ones from
 * button_Stack. The static Show methods build a window, block in ShowDialog, and report the
 * clicked button through the static choose_type field. Each click handler sets that field and then
 * closes the dialog by assigning DialogResult. The result lives in one field shared by every
 * instance, so it is read right after ShowDialog returns.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Entity
{
    /// <summary>
    /// MessageWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MessageWindow : Window
    {
        public enum ChooseType
        {
            OK, Yes, No, Cancel
        }

        /// <summary>
        /// Shared by all instances; it holds the last button clicked in any MessageWindow.
        /// </summary>
        public static ChooseType choose_type;

        public enum MessageWindowType
        {
            Ok, OKCancel, YesNo, YesNoCancel
        }

        /// <summary>
        /// 模式对话框
        /// </summary>
        public static void Show(string mMessage)
        {
            // This overload shows only OK and returns nothing, so how the dialog was closed is not
            // reported.
            MessageWindow mw = new MessageWindow(mMessage);
            mw.ShowDialog();
        }
        /// <summary>
        /// 模式对话框，自定义按钮
        /// </summary>
        public static ChooseType Show(MessageWindowType Type, string mMessage)
        {
            MessageWindow mw = new MessageWindow(Type, mMessage);
            // Closing the window without a button leaves Cancel, not the previous dialog's choice.
            choose_type = ChooseType.Cancel;
            mw.ShowDialog();
            return choose_type;
        }

        public MessageWindow(string Message)
        {
            InitializeComponent();
            this.MessageContent.Text = Message;
            this.button_Stack.Children.Remove(yes_Btn);
            this.button_Stack.Children.Remove(no_Btn);
            this.button_Stack.Children.Remove(cancel_Btn);
            // handledEventsToo is true, so the handler runs even if another handler has already
            // marked the click as handled.
            this.ok_Btn.AddHandler(Button.ClickEvent, new RoutedEventHandler(ok_Click), true);
        }

        public MessageWindow(MessageWindowType Type, string Message)
        {
            InitializeComponent();
            this.MessageContent.Text = Message;
            // Example: YesNo removes OK and Cancel and leaves Yes and No; Ok leaves only the OK
            // button.
            switch (Type)
            {
                case MessageWindowType.Ok:
                    {
                        this.button_Stack.Children.Remove(yes_Btn);
                        this.button_Stack.Children.Remove(no_Btn);
                        this.button_Stack.Children.Remove(cancel_Btn);
                    }
                    break;
                case MessageWindowType.OKCancel:
                    {
                        this.button_Stack.Children.Remove(yes_Btn);
                        this.button_Stack.Children.Remove(no_Btn);
                    }
                    break;
                case MessageWindowType.YesNo:
                    {
                        this.button_Stack.Children.Remove(ok_Btn);
                        this.button_Stack.Children.Remove(cancel_Btn);
                    }
                    break;
                case MessageWindowType.YesNoCancel:
                    {
                        this.button_Stack.Children.Remove(ok_Btn);
                    }
                    break;
            }
            // All four handlers are attached, even to buttons removed above; a removed button is
            // no longer displayed and so cannot be clicked.
            this.ok_Btn.AddHandler(Button.ClickEvent, new RoutedEventHandler(ok_Click), true);            
            this.yes_Btn.AddHandler(Button.ClickEvent, new RoutedEventHandler(Yes_Click), true);           
            this.no_Btn.AddHandler(Button.ClickEvent, new RoutedEventHandler(No_Click), true);
            this.cancel_Btn.AddHandler(Button.ClickEvent, new RoutedEventHandler(Cancel_Click), true);
        }

        private void Yes_Click(object sender, RoutedEventArgs e)
        {
            choose_type = ChooseType.Yes;
            // Assigning DialogResult closes the window and ends ShowDialog. No also sets true, so
            // callers must read choose_type, not the ShowDialog result, to tell Yes from No.
            this.DialogResult = true;
        }
        private void No_Click(object sender, RoutedEventArgs e)
        {
            choose_type = ChooseType.No;
            this.DialogResult = true;
        }
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            choose_type = ChooseType.Cancel;
            // Cancel is the only button that makes ShowDialog return false.
            this.DialogResult = false;
        }
        private void ok_Click(object sender, RoutedEventArgs e)
        {
            choose_type = ChooseType.OK;
            this.DialogResult = true;
        }
    }
}
