namespace DrameVik
{
    public static class AppConstants
    {
        /// <summary>
        /// File of the app's Realm database. The repositories open it by this name and DBService
        /// opens the default configuration, so both must name the same file.
        /// </summary>
        public const string REALM_APP = "default.realm";
    }
}
