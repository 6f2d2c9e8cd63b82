namespace ZaldeRix.Core
{
    /// <summary>
    /// Names shared by the parts that store the app's data.
    /// </summary>
    public static class AppConstants
    {
        /// <summary>The folder under the user's application data that holds everything ZaldeRix keeps.</summary>
        public const string DataFolderName = "ZaldeRix";

        /// <summary>The folder, under <see cref="DataFolderName"/>, that holds the copies of custom project icons.</summary>
        public const string ProjectIconStoreFolderName = "ProjectIcons";
    }
}
