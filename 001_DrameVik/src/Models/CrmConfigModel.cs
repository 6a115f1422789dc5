namespace DrameVik.Models
{
    /// <summary>
    /// The CRM field settings as the screens read them: the same record as KCrmConfig.
    /// </summary>
    public class CrmConfigModel : KCrmConfig
    {
    }
}
