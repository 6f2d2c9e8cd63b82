namespace ZaldeRix.App.CustomControls.FolderNavigator
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Fires when a mouse button is released on either navigator part.
    /// </summary>
    public class FolderNavigatorClickEventArgs : EventArgs
    {
        public FolderNavigatorPart Part
        {
            get;
            private set;
        }

        public MouseButtons Button
        {
            get;
            private set;
        }

        /// <summary>
        /// Part and Button are set only here, so every handler of one event sees the same values.
        /// </summary>
        public FolderNavigatorClickEventArgs(FolderNavigatorPart part, MouseButtons button)
        {
            this.Part = part;
            this.Button = button;
        }
    }
}
