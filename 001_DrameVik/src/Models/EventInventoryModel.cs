/*
 * Holds one product line of an event's inventory capture, with stock counts, prices, orders and
 * text notes, for binding to an editable view. Every setter with a backing field, except
 * ItWasModified2 and Mandatory, follows the same steps: it compares with the stored value, stores
 * it, sets ItWasModified and raises PropertyChanged, so handlers already see the flag as true.
 * ItWasModified is a silent dirty flag that nothing here clears. Ids, Calculate1 to Calculate3,
 * PricePerUnit and the other auto-properties are stored without tracking or notification.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DrameVik.Models
{
    public class EventInventoryModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Calculate1 to Calculate3 are plain strings: nothing in this class fills or tracks them.
        /// </summary>
        public string Calculate1 { get; set; }
        public string Calculate2 { get; set; }
        public string Calculate3 { get; set; }
        public string ID { get; set; }
        public bool IsEditable { get; set; }        
        /// <summary>
        /// Deleted and IsEdited are plain flags with no notification; nothing here ties IsEdited to
        /// ItWasModified.
        /// </summary>
        public bool Deleted { get; set; }
        /// <summary>
        /// True while ID is null or empty, so an id assigned later turns the row from new to
        /// existing.
        /// </summary>
        public bool IsNew
        {
            get
            {
                return string.IsNullOrEmpty(this.ID);
            }
        }
        public bool IsEdited { get; set; }
        /// <summary>
        /// Both flags start false. Assignments made through the tracked setters after construction,
        /// including a loader filling the row, set ItWasModified to true.
        /// </summary>
        public EventInventoryModel()
        {
            this.ItWasModified = false;
            this.ItWasModified2 = false;
        }
        /// <summary>
        /// An auto-property with no notification, so views bound to it do not refresh when a setter
        /// flips it. Only an assignment of false from outside resets it.
        /// </summary>
        public bool ItWasModified { get; set; }
        private bool _ItWasModified2;
        /// <summary>
        /// Unlike ItWasModified, this flag raises PropertyChanged, and only on an actual change; it
        /// is written only from outside this class.
        /// </summary>
        public bool ItWasModified2
        {
            get { return _ItWasModified2; }
            set {
                if (_ItWasModified2 != value)
                {
                    _ItWasModified2 = value;
                    OnPropertyChanged("ItWasModified2");
                }
            }
        }
        public string EventId { get; set; }
        public string LastEventId { get; set; }
        /// <summary>
        /// SalesForceId, ProductId and Sequence are non-nullable, so an unset value reads as 0.
        /// </summary>
        public int SalesForceId { get; set; }
        public string CustomerType { get; set; }
        public int ProductId { get; set; }
        public int Sequence { get; set; }
        public string AudienceCode { get; set; }
        public string ProductDescription { get; set; }
        /// <summary>
        /// PricePerUnit is a plain double and untracked, while Price below is nullable and tracked;
        /// changing this one leaves ItWasModified alone.
        /// </summary>
        public double PricePerUnit { get; set; }
        private double? _inventory;
        public double? Inventory
        {
            get { return _inventory; }
            set
            {
                // This is a lifted nullable comparison: null equals null, but null against 0
                // counts as a change, so entering 0 into an empty field marks the row modified.
                if (_inventory != value)
                {
                    _inventory = value;
                    this.ItWasModified = true;
                    OnPropertyChanged("Inventory");
                }
            }
        }
        private bool _display;
        public bool Display
        {
            get { return _display; }
            set
            {
                // A non-nullable bool, so only a real flip sets the flag; assigning false on a
                // fresh row does nothing.
                if (_display != value)
                {
                    _display = value;
                    this.ItWasModified = true;
                    OnPropertyChanged("Display");
                }
            }
        }
        private string _sku;
        public string Sku
        {
            get { return _sku; }
            set
            {
                // Strings compare by value: "A1" over "A1" is ignored, but "" over null is a
                // change and marks the row.
                if (_sku != value)
                {
                    _sku = value;
                    this.ItWasModified = true;
                    OnPropertyChanged("Sku");
                }
            }
        }
        private double? _inventoryStart;
        public double? InventoryStart
        {
            get { return _inventoryStart; }
            set
            {
                // Setting 5.0 when 5.0 is already stored skips both the flag and the event.
                if (_inventoryStart != value)
                {
                    _inventoryStart = value;
                    this.ItWasModified = true;
                    OnPropertyChanged("InventoryStart");
                }
            }
        }
        /// <summary>
        /// Independent of Inventory and InventoryStart: setting one of these values never
        /// recalculates another.
        /// </summary>
        private double? _inventoryLast;
        public double? InventoryLast
        {
            get { return _inventoryLast; }
            set
            {
                if (_inventoryLast != value)
                {
                    _inventoryLast = value;
                    this.ItWasModified = true;
                    OnPropertyChanged("InventoryLast");
                }
            }
        }
        private double? _inventoryStock;
        public double? InventoryStock
        {
            get { return _inventoryStock; }
            set
            {
                if (_inventoryStock != value)
                {
                    _inventoryStock = value;
                    this.ItWasModified = true;
                    OnPropertyChanged("InventoryStock");
                }
            }
        }
        private double? _inventorySp;
        public double? InventorySp
        {
            get { return _inventorySp; }
            set
            {
                if (_inventorySp != value)
                {
                    _inventorySp = value;
                    this.ItWasModified = true;
                    OnPropertyChanged("InventorySp");
                }
            }
        }
        /// <summary>
        /// Price, PriceRetail and PricePromo are tracked separately; nothing here keeps them
        /// consistent with each other or with PricePerUnit.
        /// </summary>
        private double? _price;
        public double? Price
        {
            get { return _price; }
            set
            {
                if (_price != value)
                {
                    _price = value;
                    this.ItWasModified = true;
                    OnPropertyChanged("Price");
                }
            }
        }
        private double? _priceRetail;
        public double? PriceRetail
        {
            get { return _priceRetail; }
            set
            {
                if (_priceRetail != value)
                {
                    _priceRetail = value;
                    this.ItWasModified = true;
                    OnPropertyChanged("PriceRetail");
                }
            }
        }
        private double? _pricePromo;
        public double? PricePromo
        {
            get { return _pricePromo; }
            set
            {
                if (_pricePromo != value)
                {
                    _pricePromo = value;
                    this.ItWasModified = true;
                    OnPropertyChanged("PricePromo");
                }
            }
        }
        /// <summary>
        /// OrderDet and OrderSos are stored as given; no value is derived from them or from the
        /// inventory fields in this class.
        /// </summary>
        private double? _orderDet;
        public double? OrderDet
        {
            get { return _orderDet; }
            set
            {
                if (_orderDet != value)
                {
                    _orderDet = value;
                    this.ItWasModified = true;
                    OnPropertyChanged("OrderDet");
                }
            }
        }
        private double? _orderSos;
        public double? OrderSos
        {
            get { return _orderSos; }
            set
            {
                if (_orderSos != value)
                {
                    _orderSos = value;
                    this.ItWasModified = true;
                    OnPropertyChanged("OrderSos");
                }
            }
        }
        /// <summary>
        /// Sales is not computed from prices or quantities; it only holds what a caller assigns.
        /// </summary>
        private double? _sales;
        public double? Sales
        {
            get { return _sales; }
            set
            {
                if (_sales != value)
                {
                    _sales = value;
                    this.ItWasModified = true;
                    OnPropertyChanged("Sales");
                }
            }
        }
        /// <summary>
        /// From here on several values are strings, so numeric text such as "10" and "10.0" counts
        /// as different values and marks the row.
        /// </summary>
        private string _matPop;
        public string MatPop
        {
            get { return _matPop; }
            set
            {
                if (_matPop != value)
                {
                    _matPop = value;
                    this.ItWasModified = true;
                    OnPropertyChanged("MatPop");
                }
            }
        }
        private string _priceShown;
        public string PriceShown
        {
            get { return _priceShown; }
            set
            {
                if (_priceShown != value)
                {
                    _priceShown = value;
                    this.ItWasModified = true;
                    OnPropertyChanged("PriceShown");
                }
            }
        }
        private string _promo;
        public string Promo
        {
            get { return _promo; }
            set
            {
                if (_promo != value)
                {
                    _promo = value;
                    this.ItWasModified = true;
                    OnPropertyChanged("Promo");
                }
            }
        }
        private string _promoShown;
        public string PromoShown
        {
            get { return _promoShown; }
            set
            {
                if (_promoShown != value)
                {
                    _promoShown = value;
                    this.ItWasModified = true;
                    OnPropertyChanged("PromoShown");
                }
            }
        }
        private string _disccount;
        public string Disccount
        {
            get { return _disccount; }
            set
            {
                if (_disccount != value)
                {
                    // Here the flag is set before the field, the reverse of the setters above.
                    // Both happen before the event, so handlers see the same state either way.
                    this.ItWasModified = true;
                    _disccount = value;
                    OnPropertyChanged("Disccount");
                }
            }
        }
        private double? _transferOrder;
        public double? TransferOrder
        {
            get { return _transferOrder; }
            set
            {
                if (_transferOrder != value)
                {
                    this.ItWasModified = true;
                    _transferOrder = value;
                    OnPropertyChanged("TransferOrder");
                }
            }
        }
        /// <summary>
        /// Catalog, Dealer, Line, Mark and Notes are free strings; null, empty and whitespace each
        /// count as distinct values.
        /// </summary>
        private string _catalog;
        public string Catalog
        {
            get { return _catalog; }
            set
            {
                if (_catalog != value)
                {
                    this.ItWasModified = true;
                    _catalog = value;
                    OnPropertyChanged("Catalog");
                }
            }
        }
        private double? _exhibit;
        public double? Exhibit
        {
            get { return _exhibit; }
            set
            {
                if (_exhibit != value)
                {
                    this.ItWasModified = true;
                    _exhibit = value;
                    OnPropertyChanged("Exhibit");
                }
            }
        }
        private string _dealer;
        public string Dealer
        {
            get { return _dealer; }
            set
            {
                if (_dealer != value)
                {
                    this.ItWasModified = true;
                    _dealer = value;
                    OnPropertyChanged("Dealer");
                }
            }
        }
        private string _line;
        public string Line
        {
            get { return _line; }
            set
            {
                if (_line != value)
                {
                    this.ItWasModified = true;
                    _line = value;
                    OnPropertyChanged("Line");
                }
            }
        }
        private string _mark;
        public string Mark
        {
            get { return _mark; }
            set
            {
                if (_mark != value)
                {
                    this.ItWasModified = true;
                    _mark = value;
                    this.OnPropertyChanged("Mark");
                }
            }
        }
        private string _notes;
        public string Notes
        {
            get { return _notes; }
            set
            {
                if (_notes != value)
                {
                    this.ItWasModified = true;
                    _notes = value;
                    this.OnPropertyChanged("Notes");
                }
            }
        }
        private string _approachTrial;
        public string ApproachTrial
        {
            get { return _approachTrial; }
            set
            {
                if (_approachTrial != value)
                {
                    this.ItWasModified = true;
                    _approachTrial = value;
                    this.OnPropertyChanged("ApproachTrial");
                }
            }
        }
        private string _approachSuccess;
        public string ApproachSuccess
        {
            get { return _approachSuccess; }
            set
            {
                if (_approachSuccess != value)
                {
                    this.ItWasModified = true;
                    _approachSuccess = value;
                    this.OnPropertyChanged("ApproachSuccess");
                }
            }
        }
        private bool _mandatory;
        public bool Mandatory
        {
            get
            {
                return _mandatory;
            }
            set
            {
                // There is no equality check and no dirty flag. Every assignment raises
                // PropertyChanged, even with the same value, and making a field mandatory never
                // counts as a data edit.
                _mandatory = value;
                OnPropertyChanged("Mandatory");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every caller passes the property name as a literal, so the CallerMemberName default is
        /// not used, and a literal that stops matching its property name leaves bound views stale.
        /// The null-conditional call does nothing when no handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
