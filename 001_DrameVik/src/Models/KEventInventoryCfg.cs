/*
 * Realm rows pairing a ProductId with a SalesForceId, an audience code and a sequence; with no
 * primary key, duplicate rows are stored as separate objects.
 */
using System;
using Realms;

namespace DrameVik.Models
{
    public class KEventInventoryCfg : RealmObject
    {
        public int ProductId { get; set; }
        public string AudienceCode { get; set; }
        public string OptionalId { get; set; }
        public int SalesForceId { get; set; }
        public int Sequence { get; set; }
        public string Status { get; set; }
    }
}
