namespace DrameVik.Services
{
    /// <summary>
    /// Modes passed to IGeolocationService.ChangeMode: continuous tracking or significant changes
    /// only.
    /// </summary>
    public static class DistanceModeType
    {
        public const int Continuous = 0;
        public const int SingificantChanges = 1;
    }
}
