namespace DrameVik.Models
{
    /// <summary>
    /// The same editable flags and labels for a hospital (institution), which uses a subset of
    /// the pharmacy fields.
    /// </summary>
    public class InstConfigModel : PharConfigModel
    {
    }
}
