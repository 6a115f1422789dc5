namespace DrameVik.Models
{
    /// <summary>
    /// The geography levels above an area, as ICustomerRepository.GetCustomerAddressH finds them.
    /// A level not on the way up stays null.
    /// </summary>
    public class CustomerAddressHierarchyModel
    {
        public GeoCatalog State { get; set; }
        public GeoCatalog City { get; set; }
        public GeoCatalog Municipality { get; set; }
        public GeoCatalog Zone { get; set; }
        public GeoCatalog Cp { get; set; }
        public GeoCatalog Brick { get; set; }
    }
}
