using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace RnB
{
    /// <summary>
    /// TextBox whose edits mark the parent form dirty, unless it is read-only, zoals RichTextBoxEx.
    /// Its context menu offers "Ongedaan maken", which raises OngedaanClickRoutedEvent up to the
    /// window.
    /// </summary>
    public class TextBoxEx : TextBox, IDirtyControl
    {
        public static readonly RoutedEvent OngedaanClickRoutedEvent = EventManager.RegisterRoutedEvent(
            "OngedaanClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TextBoxEx));

        public TextBoxEx()
        {
            ContextMenu menu = new ContextMenu();
            MenuItem ongedaan = new MenuItem() { Header = "Ongedaan maken" };
            ongedaan.Click += delegate { this.RaiseEvent(new RoutedEventArgs(OngedaanClickRoutedEvent, this)); };
            menu.Items.Add(ongedaan);
            menu.Items.Add(new Separator());
            MenuItem knippen = new MenuItem() { Header = "Knippen", Command = ApplicationCommands.Cut };
            MenuItem plakken = new MenuItem() { Header = "Plakken", Command = ApplicationCommands.Paste };
            knippen.Click += delegate { if (!this.IsUndirtyable) this.OnDirtyfied(); };
            plakken.Click += delegate { if (!this.IsUndirtyable) this.OnDirtyfied(); };
            menu.Items.Add(knippen);
            menu.Items.Add(new MenuItem() { Header = "Kopiëren", Command = ApplicationCommands.Copy });
            menu.Items.Add(plakken);
            this.ContextMenu = menu;
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Undo loopt via de applicatie (OngedaanClickRoutedEvent), niet via de TextBox zelf.
            this.IsUndoEnabled = false;
        }

        #region IDirtyControl

        /// <summary>
        /// Read-only doubles as "undirtyable", so a read-only box never marks its parent dirty.
        /// </summary>
        public bool IsUndirtyable
        {
            get { return this.IsReadOnly; }
            set { this.IsReadOnly = value; }
        }

        #endregion
        #region Values

        /// <summary>
        /// The text parsed in the current culture; null when it is empty or no whole number.
        /// </summary>
        public int? ValueInteger
        {
            get { int waarde; return int.TryParse(this.Text.Trim(), NumberStyles.Integer, CultureInfo.CurrentCulture, out waarde) ? waarde : (int?)null; }
        }

        /// <summary>
        /// The text parsed in the current culture; null when it is empty or no number.
        /// </summary>
        public float? ValueSingle
        {
            get { float waarde; return float.TryParse(this.Text.Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out waarde) ? waarde : (float?)null; }
        }

        /// <summary>
        /// The text parsed as an amount in the current culture, with all its digits; null when it is empty or no number.
        /// </summary>
        public decimal? ValueDecimal
        {
            get { decimal waarde; return decimal.TryParse(this.Text.Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out waarde) ? waarde : (decimal?)null; }
        }

        #endregion

        /// <summary>
        /// Focus wordt gezet zodra het control klaar is voor invoer (ook direct na het aanmaken).
        /// </summary>
        public void SetKeyboardFocus()
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() => Keyboard.Focus(this)));
        }

        /// <summary>
        /// Marks the parent form dirty; TextBoxAggr also reports it to its own listeners.
        /// </summary>
        protected virtual void OnDirtyfied()
        {
            UIMain.SetParentDirty((FrameworkElement)this.Parent);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Back and Delete raise no text input. OnKeyDown skips Control combinations, so
            // Ctrl+Back and Ctrl+Delete are caught only here.
            if (e.Key == Key.Back || e.Key == Key.Delete)
            {
                if (!this.IsUndirtyable)
                    this.OnDirtyfied();
            }

            base.OnKeyUp(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Typed text arrives through OnTextInput; of the Control combinations only cut and
            // paste change the text. Navigation keys (Tab, arrows) leave the form clean.
            if (!this.IsUndirtyable && Keyboard.Modifiers == ModifierKeys.Control && (e.Key == Key.V || e.Key == Key.X))
                this.OnDirtyfied();

            base.OnKeyDown(e);
        }

        protected override void OnTextInput(TextCompositionEventArgs e)
        {
            if (!this.IsUndirtyable)
                this.OnDirtyfied();

            base.OnTextInput(e);
        }
    }
}
