using System;
using System.Windows.Forms;

namespace valnoto.NiceControls
{
    /// <summary>
    /// A panel whose contents follow the scroll bar thumb while it
    /// is being dragged, instead of only jumping when it is released.
    /// This is thanks to a hack that turns thumb-track scroll messages
    /// into thumb-position ones. The optional Fill Parent function
    /// implements the common scenario of filling the parent panel 
    /// completely. Change the size of the parent and the SSP becomes 
    /// that size. 
    /// </summary>
    public class SmoothScrollPanel : Panel
    {
        const int WM_HSCROLL = 276;
        const int WM_VSCROLL = 277;

        Control ParentOfRecord = null;

        /// <summary>
        /// SmoothScrollPanel - a panel that uses smooth scrolling
        /// </summary>
        public SmoothScrollPanel()
        {
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(3, 3);
            this.AutoSize = false;
            this.ParentChanged += new EventHandler(ParentChangedHandler);
        }


        /// <summary> 
        /// Clever hack to let Smooth Scrolling 
        /// work. 
        /// </summary> 
        /// <param name="m"></param> 
        protected override void WndProc(ref Message m)
        {
            // The low word of WParam holds the scroll code, with 5 meaning thumb-track, sent while
            // the thumb is dragged.
            if ((m.Msg == WM_HSCROLL || m.Msg == WM_VSCROLL) && (((int)m.WParam & 0xFFFF) == 5))
            {
                // Change SB_THUMBTRACK to SB_THUMBPOSITION
                m.WParam = (IntPtr)((int)m.WParam & ~0xFFFF | 4);
            }
            base.WndProc(ref m);
        }


        bool m_FillParent = false;
        /// <summary>
        /// Causes this Panel to always be sized to match its
        /// parent's client area. If this panel became larger
        /// than its parent, it would go behind it and not be
        /// accessible, so this option is useful even if the
        /// panel is not meant to cover the whole parent.
        /// </summary>
        public bool FillParent
        {
            get { return m_FillParent; }
            set
            {
                // Setting the same value again returns early so the resize handler is never added
                // twice.
                if (value == m_FillParent) return;
                if (Parent != null)
                {
                    if (value)
                    {
                        Parent.Resize += new EventHandler(Parent_ResizeHandler);
                    }
                    else
                    {
                        Parent.Resize -= new EventHandler(Parent_ResizeHandler);
                    }
                }
                m_FillParent = value;
                // The parent is recorded so its handler can be removed from the right control once
                // the parent changes.
                ParentOfRecord = Parent;
            }
        }

        private void ParentChangedHandler(object sender, EventArgs e)
        {
            if (ParentOfRecord != null)
            {
                if (m_FillParent)
                {
                    // Unhooks from the old parent first so a resize there no longer moves or sizes
                    // this panel.
                    ParentOfRecord.Resize -= new EventHandler(Parent_ResizeHandler);
                }
            }
            ParentOfRecord = Parent;
            if (m_FillParent && Parent != null)
            {
                Parent.Resize += new EventHandler(Parent_ResizeHandler);
                // Sizes to the new parent at once, only when FillParent is on.
                Parent_ResizeHandler(null, null);
            }
        }

        private void Parent_ResizeHandler(object sender, EventArgs e)
        {
            Top = 0;
            Left = 0;
            if (Parent != null)
            {
                Size = Parent.ClientRectangle.Size;
            }
            else
            {
                // Only reached when the handler runs with no parent.
                Size = new System.Drawing.Size(350, 350);
            }
        }
    }
}
