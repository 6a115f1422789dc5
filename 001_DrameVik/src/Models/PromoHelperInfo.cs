/*
 * Bundles promo helper data for a territory: header and detail arrays, a log id and a collection
 * of log entries. IsComplete starts false; the arrays and the collection stay null until assigned.
 */
using System.Collections.ObjectModel;
using Realms;

namespace DrameVik.Models
{
    public class PromoHelperInfo
    {
        public int TerritoryId { get; set; }
        public bool IsComplete { get; set; }
        public string Since { get; set; }

        public PromoHelperInfo()
        {
            this.IsComplete = false;
        }

        public KPromoHelper[] PromoHelperArray { get; set; }
        public KPromoHelperDetails[] PromoHelperDetailArray { get; set; }
        public string PromoHelperLogId { get; set; }
        public ObservableCollection<EventPromoHelperLog> Collection { get; set; }
        public string IDSeek { get; set; }
    }
}
