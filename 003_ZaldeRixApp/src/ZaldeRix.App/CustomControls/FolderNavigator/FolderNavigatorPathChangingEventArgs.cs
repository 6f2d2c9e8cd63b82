namespace ZaldeRix.App.CustomControls.FolderNavigator
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Raised before the navigator path changes; set Cancel to keep the
    /// current path.
    /// </summary>
    public class FolderNavigatorPathChangingEventArgs : CancelEventArgs
    {
        public String OldPath
        {
            get;
            private set;
        }

        public String NewPath
        {
            get;
            private set;
        }

        /// <summary>
        /// Both paths are fixed here. Handlers can change only Cancel, which is inherited and false
        /// by default.
        /// </summary>
        public FolderNavigatorPathChangingEventArgs(String oldPath, String newPath)
        {
            this.OldPath = oldPath;
            this.NewPath = newPath;
        }
    }
}
