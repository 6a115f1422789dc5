namespace DrameVik
{
  public class  UWP
  {


    #region platform specific
    /// <summary>
    /// Any exception while reading the device family counts as not UWP.
    /// </summary>
    public static bool IsUWP
    {
      get
      {
        try
        {
          return (Windows.System.Profile.AnalyticsInfo.VersionInfo.DeviceFamily == "Windows.Universal");
        }
        catch
        {
          return false;
        }
      }
    }
    #endregion platform specific
  }
}
