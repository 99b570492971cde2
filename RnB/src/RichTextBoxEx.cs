/*
 * A rich text box that marks its parent dirty when the user edits it. Edits are detected through
 * key down, key up for Back and Delete, and text input. None of these mark the parent dirty while
 * the box is read-only (IsUndirtyable) or OnderdrukSetDirtyEvent is true. Undo is switched off
 * after initialization, and Return and Tab are accepted as input.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.TextFormatting;
using System.ComponentModel;

namespace RnB
{
    public class RichTextBoxEx : RichTextBox, IDirtyControl
    {
        public enum enmInputType
        {
            singles,
            integers,
            all
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            this.IsUndoEnabled = false;
        }

        public RichTextBoxEx()
        {
            this.AcceptsReturn = true;
            this.AcceptsTab = true;
        }

        #region IDirtyControl

        public bool IsUndirtyable
        {
            // IsUndirtyable maps directly onto IsReadOnly, so making the control undirtyable also
            // blocks editing.
            get { return this.IsReadOnly; }
            set { this.IsReadOnly = value; }
        }

        #endregion
        #region OnderdrukSetDirtyEvent

        /// <summary>
        /// When true, none of the key and text handlers notify the parent; the control still
        /// accepts input.
        /// </summary>
        private bool m_onderdrukSetDirtyEvent;
        [Category("Data"), Description("True: baseform wordt niet geïnformeerd indien dit control dirty wordt."), DefaultValue(false)]
        public bool OnderdrukSetDirtyEvent
        {
            get { return m_onderdrukSetDirtyEvent; }
            set { m_onderdrukSetDirtyEvent = value; }
        }

        #endregion

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Back and Delete change text without raising text input, so they are checked again
            // here when the key is released.
            if (e.Key == Key.Back || e.Key == Key.Delete)
            {
                if (!this.IsUndirtyable && !m_onderdrukSetDirtyEvent)
                    UIMain.SetParentDirty((FrameworkElement)this.Parent);
            }

            base.OnKeyUp(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (!this.IsUndirtyable && !m_onderdrukSetDirtyEvent)
            {
                // Sneller om te filteren zonder keyevent zelf te blokkeren om inputtext te filteren.
                if (Keyboard.Modifiers != ModifierKeys.Control)
                    UIMain.SetParentDirty((FrameworkElement)this.Parent);
            }

            base.OnKeyDown(e);
        }

        protected override void OnTextInput(TextCompositionEventArgs e)
        {
            if (!m_onderdrukSetDirtyEvent && !this.IsUndirtyable)
                UIMain.SetParentDirty((FrameworkElement)this.Parent);

            base.OnTextInput(e);
        }
    }
}
