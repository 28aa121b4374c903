/*
 * Seven WPF behaviors change how ComboBox and TextBox controls commit and format typed values.
 * Each one hooks a single event handler in OnAttached and removes it in OnDetaching, both only
 * when AssociatedObject is not null, so a handler does not stay subscribed after detaching. The
 * focus-moving behaviors (dropdown close, Enter key) take keyboard focus off the control. That
 * raises PreviewLostKeyboardFocus, which runs any comma-to-dot behavior on the same control and
 * any lost-focus binding update. The two TextBox selection behaviors together decide when a click
 * or a focus change selects the whole text.
 */
using Microsoft.Xaml.Behaviors;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ProLEED
{
    /// <summary>
    /// Runs the focus round-trip whenever the dropdown closes, whether an item was picked or the
    /// list was just dismissed.
    /// </summary>
    class ComboBoxClickUpdateBehavior : Behavior<ComboBox>
    {
        protected override void OnAttached()
        {
            if (AssociatedObject != null)
            {
                base.OnAttached();
                AssociatedObject.DropDownClosed += AssociatedObject_DropDownClosed;
            }
        }

        protected override void OnDetaching()
        {
            if (AssociatedObject != null)
            {
                AssociatedObject.DropDownClosed -= AssociatedObject_DropDownClosed;
                base.OnDetaching();
            }
        }

        private void AssociatedObject_DropDownClosed(object sender, EventArgs e)
        {
            ComboBox thisComboBox = sender as ComboBox;

            if (thisComboBox != null)
            {
                // Moving focus backwards takes keyboard focus off the combo box, so its lost-focus
                // work runs; the Next request then moves focus forward again, starting from the
                // combo box.
                thisComboBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
                thisComboBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }
    }

    class ComboBoxEnterKeyUpdateBehavior : Behavior<ComboBox>
    {
        protected override void OnAttached()
        {
            if (AssociatedObject != null)
            {
                base.OnAttached();
                AssociatedObject.KeyDown += AssociatedObject_KeyDown;
            }
        }

        protected override void OnDetaching()
        {
            if (AssociatedObject != null)
            {
                AssociatedObject.KeyDown -= AssociatedObject_KeyDown;
                base.OnDetaching();
            }
        }

        private void AssociatedObject_KeyDown(object sender, KeyEventArgs e)
        {
            ComboBox thisComboBox = sender as ComboBox;

            if (thisComboBox != null)
            {
                // Only Return triggers the round-trip; other keys are ignored, and e.Handled is
                // never set, so Return still reaches the combo box as well.
                if (e.Key == Key.Return)
                {
                    thisComboBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
                    thisComboBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                }
            }
        }
    }

    /// <summary>
    /// Applies the rewrite on every focus loss, including those caused by the two focus-moving
    /// ComboBox behaviors.
    /// </summary>
    class ComboBoxPreviewLostFocusCommaToDotBehavior : Behavior<ComboBox>
    {
        protected override void OnAttached()
        {
            if (AssociatedObject != null)
            {
                base.OnAttached();
                AssociatedObject.PreviewLostKeyboardFocus += AssociatedObject_PreviewLostKeyboardFocus;
            }
        }

        protected override void OnDetaching()
        {
            if (AssociatedObject != null)
            {
                AssociatedObject.PreviewLostKeyboardFocus -= AssociatedObject_PreviewLostKeyboardFocus;
                base.OnDetaching();
            }
        }

        private void AssociatedObject_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            ComboBox thisComboBox = sender as ComboBox;

            if (thisComboBox != null)
            {
                // Replaces every comma, not just the first: "3,5" becomes "3.5" and "1,000,5"
                // becomes "1.000.5". Running in the preview phase rewrites Text before focus
                // actually leaves.
                thisComboBox.Text = thisComboBox.Text.Replace(',', '.');
            }
        }
    }

    class TextBoxGotFocusSelectAllBehavior : Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            if (AssociatedObject != null)
            {
                base.OnAttached();
                AssociatedObject.GotFocus += AssociatedObject_GotFocus;
            }
        }

        protected override void OnDetaching()
        {
            if (AssociatedObject != null)
            {
                AssociatedObject.GotFocus -= AssociatedObject_GotFocus;
                base.OnDetaching();
            }
        }

        private void AssociatedObject_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox thisTextBox = sender as TextBox;

            if (thisTextBox != null)
            {
                // Focus gained while the pointer is over the box, as from a click, clears any
                // selection; focus reached without the pointer over it, such as by Tab, selects
                // all text.
                if (thisTextBox.IsMouseOver)
                {
                    thisTextBox.SelectionLength = 0;
                    return;
                }
                else
                {
                    thisTextBox.SelectAll();
                }
            }
        }
    }

    class TextBoxMouseUpBehavior : Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            if (AssociatedObject != null)
            {
                base.OnAttached();
                AssociatedObject.PreviewMouseLeftButtonUp += AssociatedObject_PreviewMouseLeftButtonUp;
            }
        }

        protected override void OnDetaching()
        {
            if (AssociatedObject != null)
            {
                AssociatedObject.PreviewMouseLeftButtonUp -= AssociatedObject_PreviewMouseLeftButtonUp;
                base.OnDetaching();
            }
        }

        private void AssociatedObject_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            TextBox thisTextBox = sender as TextBox;

            if (thisTextBox != null)
            {
                // A plain click leaves an empty selection and so selects everything on release,
                // while a drag that already selected text keeps it. With
                // TextBoxGotFocusSelectAllBehavior also attached, the selection it clears on a
                // click-focus is replaced here by select-all.
                if (thisTextBox.SelectionLength == 0)
                {
                    thisTextBox.SelectAll();
                }
            }
        }
    }

    class TextBoxPreviewLostFocusCommaToDotBehavior : Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            if (AssociatedObject != null)
            {
                base.OnAttached();
                AssociatedObject.PreviewLostKeyboardFocus += AssociatedObject_PreviewLostKeyboardFocus;
            }
        }

        protected override void OnDetaching()
        {
            if (AssociatedObject != null)
            {
                AssociatedObject.PreviewLostKeyboardFocus -= AssociatedObject_PreviewLostKeyboardFocus;
                base.OnDetaching();
            }
        }

        private void AssociatedObject_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Same comma-to-dot rewrite as the ComboBox version, so "2,75" becomes "2.75", applied
            // in the preview phase before focus leaves.
            TextBox thisTextBox = sender as TextBox;

            if (thisTextBox != null)
            {
                // SetCurrentValue keeps the box's one-way binding, which a local value would replace.
                thisTextBox.SetCurrentValue(TextBox.TextProperty, thisTextBox.Text.Replace(',', '.'));
            }
        }
    }

    class TextBoxEnterKeyUpdateBehavior : Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            if (AssociatedObject != null)
            {
                base.OnAttached();
                AssociatedObject.KeyDown += AssociatedObject_KeyDown;
            }
                
        }

        protected override void OnDetaching()
        {
            if (AssociatedObject != null)
            {
                AssociatedObject.KeyDown -= AssociatedObject_KeyDown;
                base.OnDetaching();
            }
        }

        private void AssociatedObject_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox thisTextBox = sender as TextBox;

            if (thisTextBox != null)
            {
                if (e.Key == Key.Return)
                {
                    // Unlike the ComboBox version, a single Next request moves focus to the
                    // following element in tab order, so the box loses focus and its lost-focus
                    // processing runs.
                    thisTextBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                }
            }
        }
    }
}
