/*
 * Flat data holder for a census insert: customer and census ids, contact type, coordinates,
 * network identifiers, a signature and a privacy notice.
 */
namespace DrameVik.Models
{
    public class SyncInsertCenso
    {
        public string Customer_id { get; set; }
        public string PromocionalCensusDetId { get; set; }
        public string PromocionalCensus_id { get; set; }
        public string ContactType { get; set; }
        /// <summary>
        /// Coordinates use decimal, so the digits stay exact rather than binary floating point.
        /// </summary>
        public decimal latitude { get; set; }
        public decimal longitud { get; set; }
        public string IP { get; set; }
        public string Mac { get; set; }
        /// <summary>
        /// Firma holds raw bytes rather than text.
        /// </summary>
        public byte[] Firma { get; set; }
        public string Aviso_Priv { get; set; }
    }
}
