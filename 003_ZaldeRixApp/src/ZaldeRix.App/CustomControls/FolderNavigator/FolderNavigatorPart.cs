/*
 * Identifies which of the navigator's two buttons, path or folder, raised a click.
 */
namespace ZaldeRix.App.CustomControls.FolderNavigator
{
    public enum FolderNavigatorPart
    {
        Path,
        Folder
    }
}
