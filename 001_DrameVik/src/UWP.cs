/*
 * Reports UWP by checking for a non-empty Windows device family.
 */
namespace DrameVik
{
  public class  UWP
  {


    #region platform specific
    public static bool IsUWP
    {
      get
      {
        try
        {
          return !string.IsNullOrEmpty(Windows.System.Profile.AnalyticsInfo.VersionInfo.DeviceFamily);
        }
        catch
        {
          // Any exception while reading it counts as not UWP.
          return false;
        }
      }
    }
    #endregion platform specific
  }
}
