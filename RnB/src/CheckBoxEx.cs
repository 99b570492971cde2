/*
 * A WPF check box that marks its parent dirty through UIMain.SetParentDirty whenever it is checked
 * or unchecked, unless the change comes through IsCheckedEx, which sets the state silently.
 */
using System.Windows;

namespace RnB
{
    public class CheckBoxEx : System.Windows.Controls.CheckBox, ICheckedEx, IDirtyControl
    {
        /// <summary>
        /// While true, OnChecked and OnUnchecked skip both the dirty mark and the base call, so no
        /// Checked or Unchecked event is raised.
        /// </summary>
        private bool m_blockCheckEvents;

        #region IDirtyControl Members

        public bool IsUndirtyable
        {
            // Reads true only when hit testing and focus are both off.
            get { return !IsHitTestVisible && !Focusable; }
            set { IsHitTestVisible = !value; Focusable = !value; }
        }

        #endregion

        protected override void OnChecked(RoutedEventArgs e)
        {
            if (!m_blockCheckEvents)
            {
                UIMain.SetParentDirty((FrameworkElement)Parent);
                base.OnChecked(e);
            }
        }
        protected override void OnUnchecked(RoutedEventArgs e)
        {
            if (!m_blockCheckEvents)
            {
                UIMain.SetParentDirty((FrameworkElement)Parent);
                base.OnUnchecked(e);
            }
        }

        public bool? IsCheckedEx
        {
            get { return IsChecked; }
            set
            {
                lock (this)
                {
                    m_blockCheckEvents = true;
                    IsChecked = value;
                    m_blockCheckEvents = false;
                }
            }
        }
    }
}
