/*
 * A radio button that marks its parent dirty when the user checks it, and that can be set from
 * code without doing so. IsCheckedEx raises a flag around the assignment, and OnChecked returns
 * early while the flag is set.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace RnB
{
    public class RadiobuttonEx : RadioButton, ICheckedEx, IDirtyControl
    {
        public override void BeginInit()
        {
            //set default alignment to left instead of center
            this.HorizontalAlignment = HorizontalAlignment.Left;
            base.BeginInit();
        }

        /// <summary>
        /// True only during the IsCheckedEx setter. While it is set, OnChecked skips both the dirty
        /// marking and base.OnChecked, so no Checked event is raised.
        /// </summary>
        private bool m_blockCheckEvents;

        #region IDirtyControl

        public bool IsUndirtyable
        {
            // Reports true only when hit testing and focus are both off; the setter switches both
            // together.
            get { return (!this.IsHitTestVisible && !this.Focusable); }
            set
            {
                this.IsHitTestVisible = !value;
                this.Focusable = !value;
            }
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            if (m_blockCheckEvents)
                return;

            // Only checking marks the parent dirty; unchecking has no override here.
            UIMain.SetParentDirty((FrameworkElement)this.Parent);
            base.OnChecked(e);
        }

        #endregion

        #region ICheckedEx

        public Nullable<bool> IsCheckedEx
        {
            get
            {
                return this.IsChecked;
            }
            set
            {
                lock (this)
                {
                    m_blockCheckEvents = true;
                    this.IsChecked = value;
                    m_blockCheckEvents = false;
                }
            }
        }

        #endregion
    }
}
