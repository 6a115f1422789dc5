/*
 * Code-behind for an address-editing view. It shows or hides geographic and street fields
 * according to CRM configuration, drives an autocomplete over geographic catalog entries, and lets
 * swiped rows of an address list be deleted. SetConfig runs from the configuring constructor and
 * again whenever the binding context changes. It filters the view model's CrmConfig, asks
 * validatefields which geographic level to search and whether hidden levels may stay hidden, then
 * sets labels, visibility and placeholder values. Shared state lives in the CustomerEditViewModel
 * taken from BindingContext, and the swipe handlers record the row and list that Delete2 later
 * acts on.
 */
using Syncfusion.ListView.XForms;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using DrameVik.Models;
using Syncfusion.SfAutoComplete.XForms;
using Xamarin.Forms.Xaml;
using DrameVik.ViewModels;

namespace DrameVik.Views.Templates
{
    public partial class CustomerAddressEdit : ContentView
    {
        /// <summary>
        /// Holds the first image seen by rightImage2_BindingContextChanged; once it is set, later
        /// images do not get a tap recognizer.
        /// </summary>
        Image rightImage2;
        /// <summary>
        /// Re-evaluated on each access and null whenever BindingContext is not a
        /// CustomerEditViewModel, which is why SetConfig checks it first.
        /// </summary>
        CustomerEditViewModel _viewModel => BindingContext as CustomerEditViewModel;
        /// <summary>
        /// List view from the last finished swipe; Delete2 resets its swipe after removing a row.
        /// </summary>
        SfListView listView2;
        public CustomerAddressEdit()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Reapplies the layout for section "CSADDR" once a view model is attached; the
            // constructor's SetConfig call changes nothing while no view model is attached.
            SetConfig("CSADDR");
        }

        /// <summary>
        /// Index of the row whose swipe last ended, or -1 when none has; Delete2 acts only on
        /// values of 0 or more.
        /// </summary>
        int itemIndex2 = -1;
        public CustomerAddressEdit(CrmConfigModel sLabel)
        {
            InitializeComponent();

            // Matching uses CustomFilter below, so the placeholder entries with Code "0" always
            // stay in the suggestions.
            autoComplete.Filter = CustomFilter;
            lblTitle.Text = sLabel.Label;
            // All four free-text entries share one handler that rewrites their text as it is
            // typed.
            adtxt1.TextChanged += Adtxt1_TextChanged;
            adtxt2.TextChanged += Adtxt1_TextChanged;
            adtxt3.TextChanged += Adtxt1_TextChanged;
            adtxt4.TextChanged += Adtxt1_TextChanged;

            autoComplete.SelectionChanged += (s, e) =>
            {
                if (autoComplete.SelectedItem != null)
                {
                    var item = (UserCatalogInfo)autoComplete.SelectedItem;

                    // Entries with Code "0" are skipped, so picking one leaves SelectedCpZone as
                    // it was.
                    if (item.Code != "0")
                    {
                        _viewModel.SelectedCpZone = item;
                    }
                }
            };
            SetConfig(sLabel.CrmSection);
        }

        /// <summary>
        /// Returns true when the hidden geographic levels form an unbroken run from BRCK upward,
        /// none hidden included, and sets geolvl and the smart list level from where that run
        /// stops.
        /// </summary>
        public bool validatefields(List<CrmConfigModel> data)
        {
            List<string> listallIN = new List<string>() { "STATE", "CITY", "MUNI", "ZONE", "CP", "BRCK" };
            int visibles = 0;
            int removerCampos = 5;
            bool allGeo = true;
            string lastGeo = "";

            // Walks from BRCK (index 5) up to STATE (index 0); removerCampos is the index the next
            // hidden level must have for the run to stay unbroken.
            for (var i = 5; i > -1; i--)
            {
                var datas = listallIN[i];
                // SingleOrDefault throws if a field appears more than once in data; a field absent
                // from data counts as shown.
                CrmConfigModel matchedItem = data.Where(s => s.CrmField == datas).SingleOrDefault();
                if (matchedItem != null && !matchedItem.Visible && _viewModel.IsEdit)
                {
                    visibles++;
                    // A hidden level off the run breaks it, e.g. only CITY hidden: i is 1 but
                    // removerCampos is 5, so allGeo becomes false and lastGeo becomes STATE.
                    if (visibles > 0 && removerCampos != i)
                    {
                        allGeo = false;
                        lastGeo = listallIN[i - 1 < 0 ? i : i - 1];
                    }

                    // Example: BRCK and CP hidden; at i=5 lastGeo becomes CP, at i=4 it becomes
                    // ZONE, so allGeo stays true and geolvl is ZONE.
                    if (removerCampos == i)
                    {
                        lastGeo = listallIN[i - 1 < 0 ? i : i - 1];
                    }
                    removerCampos--;
                }

                // For a new customer a level counts as hidden when CustomerRegistration is not
                // true, with the same run bookkeeping as edit mode.
                if (matchedItem != null && !matchedItem.CustomerRegistration == true && _viewModel.IsNew)
                {
                    visibles++;
                    if (visibles > 0 && removerCampos != i)
                    {
                        allGeo = false;
                        lastGeo = listallIN[i - 1 < 0 ? i : i - 1];
                    }

                    if (removerCampos == i)
                    {
                        lastGeo = listallIN[i - 1 < 0 ? i : i - 1];
                    }
                    removerCampos--;
                }
            }
            // With nothing hidden lastGeo stays empty and both geolvl and the smart list use CP; a
            // broken run forces geolvl to CP while the smart list still uses lastGeo.
            _viewModel.geolvl = allGeo ? (lastGeo == "BRCK" || lastGeo == "" ? "CP" : lastGeo) : "CP";

            _viewModel.CreateSmartList(lastGeo == "" ? "CP" : lastGeo);
            return allGeo;
        }

        public void SetConfig(string data)
        {
            if (_viewModel != null && _viewModel.CrmConfig != null && _viewModel.CrmConfig.Count > 0)
            {

                // Keeps field entries for the requested section whose customer type matches the
                // selected customer's or "ALL", ordered by Sort; _viewModel.SelectedItem must be
                // set here.
                var configItems = _viewModel.CrmConfig.Where(s => s.CrmType == Constants.CRM_FIELD && s.CrmSection == data && (s.CustomerType == _viewModel.SelectedItem.CustomerType || s.CustomerType == "ALL")).OrderBy(o => o.Sort).ToList();

                var isRemove = validatefields(configItems);

                foreach (var item in configItems)
                {
                    // With a broken run every field is forced visible, and this writes to the
                    // config objects held in _viewModel.CrmConfig.
                    if (!isRemove)
                    {
                        item.Visible = true;
                    }

                    switch (item.CrmField)
                    {
                        case "STATE":

                            // The autocomplete watermark names the level that validatefields
                            // stored in geolvl.
                            if (_viewModel.geolvl == "STATE") { autoComplete.Watermark = "¿ " + item.Label + " ?"; }
                            // Geographic labels are replaced only when isRemove is true; otherwise
                            // the current text stays.
                            state.Text = isRemove ? item.Label : state.Text;
                            // Outside edit mode CustomerRegistration decides visibility; in edit
                            // mode Visible decides, which is always true after a broken run.
                            state.IsVisible = !_viewModel.IsEdit ? item.CustomerRegistration == true : item.Visible;
                            adpicker1.IsVisible = !_viewModel.IsEdit ? item.CustomerRegistration == true : item.Visible;
                            if (!(!_viewModel.IsEdit ? item.CustomerRegistration == true : item.Visible))
                            {
                                // A hidden level still gets a selection: a Code "0" entry with an
                                // empty description.
                                _viewModel.SelectedState = new UserCatalogInfo() { Code = "0", Description = "" };
                            }
                            break;
                        case "CITY":
                            if (_viewModel.geolvl == "CITY") { autoComplete.Watermark = "¿ " + item.Label + " ?"; }
                            city.Text = isRemove ? item.Label : city.Text;
                            city.IsVisible = !_viewModel.IsEdit ? item.CustomerRegistration == true : item.Visible;
                            adpicker2.IsVisible = !_viewModel.IsEdit ? item.CustomerRegistration == true : item.Visible;
                            if (!(!_viewModel.IsEdit ? item.CustomerRegistration == true : item.Visible))
                            {
                                _viewModel.SelectedCity = new UserCatalogInfo() { Code = "0", Description = "" };
                            }
                            break;
                        case "MUNI":
                            if (_viewModel.geolvl == "MUNI") { autoComplete.Watermark = "¿ " + item.Label + " ?"; }
                            muni.Text = isRemove ? item.Label : muni.Text;
                            muni.IsVisible = !_viewModel.IsEdit ? item.CustomerRegistration == true : item.Visible;
                            adpicker3.IsVisible = !_viewModel.IsEdit ? item.CustomerRegistration == true : item.Visible;
                            if (!(!_viewModel.IsEdit ? item.CustomerRegistration == true : item.Visible))
                            {
                                _viewModel.SelectedMunicipality = new UserCatalogInfo() { Code = "0", Description = "" };
                            }
                            break;
                        case "ZONE":
                            if (_viewModel.geolvl == "ZONE") { autoComplete.Watermark = "¿ " + item.Label + " ?"; }
                            zone.Text = isRemove ? item.Label : zone.Text;
                            zone.IsVisible = !_viewModel.IsEdit ? item.CustomerRegistration == true : item.Visible;
                            adpicker4.IsVisible = !_viewModel.IsEdit ? item.CustomerRegistration == true : item.Visible;
                            if (!(!_viewModel.IsEdit ? item.CustomerRegistration == true : item.Visible))
                            {
                                _viewModel.SelectedColony = new UserCatalogInfo() { Code = "0", Description = "" };
                            }
                            break;
                        case "CP":
                            if (_viewModel.geolvl == "CP") { autoComplete.Watermark = "¿ " + item.Label + " ?"; }
                            cp.Text = isRemove ? item.Label : cp.Text;
                            cp.IsVisible = !_viewModel.IsEdit ? item.CustomerRegistration == true : item.Visible;
                            adpicker5.IsVisible = !_viewModel.IsEdit ? item.CustomerRegistration == true : item.Visible;

                            if (!(!_viewModel.IsEdit ? item.CustomerRegistration == true : item.Visible))
                            {
                                _viewModel.SelectedCP = new UserCatalogInfo() { Code = "0", Description = "" };
                            }
                            break;
                        // BRCK has no watermark branch, unlike the other geographic levels.
                        case "BRCK":

                            bcrk.Text = isRemove ? item.Label : bcrk.Text;

                            bcrk.IsVisible = !_viewModel.IsEdit ? item.CustomerRegistration == true : item.Visible;

                            adpicker6.IsVisible = !_viewModel.IsEdit ? item.CustomerRegistration == true : item.Visible;
                            if (!(!_viewModel.IsEdit ? item.CustomerRegistration == true : item.Visible))
                            {
                                _viewModel.SelectedBrick = new UserCatalogInfo() { Code = "0", Description = "" };
                            }
                            break;
                        case "STRT":

                            // Street and number labels are always replaced, whatever isRemove is.
                            strt.Text = item.Label;

                            strt.IsVisible = !_viewModel.IsEdit ? item.CustomerRegistration == true : item.Visible;

                            adtxt1.IsVisible = !_viewModel.IsEdit ? item.CustomerRegistration == true : item.Visible;
                            if (!(!_viewModel.IsEdit ? item.CustomerRegistration == true : item.Visible))
                            {
                                // A hidden street line is filled with "-" so the view model still
                                // holds a value for it.
                                _viewModel.AddressLine1 = "-";
                            }
                            break;

                        case "EXTNUM":
                            numext.Text = item.Label;
                            numext.IsVisible = !_viewModel.IsEdit ? item.CustomerRegistration == true : item.Visible;
                            adtxt2.IsVisible = !_viewModel.IsEdit ? item.CustomerRegistration == true : item.Visible;
                            if (!(!_viewModel.IsEdit ? item.CustomerRegistration == true : item.Visible))
                            {
                                _viewModel.AddressLine2 = "-";
                            }
                            break;

                        // INTNUM and REF receive no placeholder when hidden.
                        case "INTNUM":
                            numint.Text = item.Label;
                            numint.IsVisible = !_viewModel.IsEdit ? item.CustomerRegistration == true : item.Visible;
                            adtxt3.IsVisible = !_viewModel.IsEdit ? item.CustomerRegistration == true : item.Visible;
                            break;

                        case "REF":
                            refe.Text = item.Label;
                            refe.IsVisible = !_viewModel.IsEdit ? item.CustomerRegistration == true : item.Visible;
                            adtxt4.IsVisible = !_viewModel.IsEdit ? item.CustomerRegistration == true : item.Visible;
                            break;

                        // Address type and principal-flag rows only get their label; their
                        // visibility is not changed here.
                        case "AADDTYP":
                            addtype.Text = item.Label;
                            break;

                        case "ISPRIN":
                            isprin.Text = item.Label;
                            break;
                    }
                }

            }
        }


        /// <summary>
        /// The typed value is first cleaned by Extend.ToCleanString and then passed to
        /// Extend.ToUpperOrOriginal before it is written back to the same entry.
        /// </summary>
        void Adtxt1_TextChanged(object sender, TextChangedEventArgs e)
        {
            (sender as Entry).Text = Extend.ToUpperOrOriginal(Extend.ToCleanString(e.NewTextValue));
        }

        void AddressHandle_Clicked(object sender, EventArgs e)
        {
        }

        void AddressCancelHandle_Clicked(object sender, EventArgs e)
        {
        }

        void ListViewAddress_SwipeStarted(object sender, Syncfusion.ListView.XForms.SwipeStartedEventArgs e)
        {
            // Clearing at swipe start means a delete tap during a new swipe does nothing until
            // that swipe ends.
            itemIndex2 = -1;
        }

        void ListViewAddress_SwipeEnded(object sender, Syncfusion.ListView.XForms.SwipeEndedEventArgs e)
        {
            itemIndex2 = e.ItemIndex;
            listView2 = sender as SfListView;
        }

        void ListViewAddress_SelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            (sender as SfListView).SelectedItem = null;

            autoComplete.Clear();
            // Height is 75 per address plus 20 below four rows, e.g. 3 rows give 245; four or more
            // are capped at 300.
            _viewModel.heightAddres = _viewModel.AddressCollection.Count < 4 ? _viewModel.AddressCollection.Count * 75 + 20 : 300;
        }




        void rightImage2_BindingContextChanged(object sender, EventArgs e)
        {
            if (rightImage2 == null)
            {
                // The recognizer goes on the image's parent view, so tapping that view runs
                // Delete2; only the first image gets one.
                rightImage2 = sender as Image;
                ((sender as Image).Parent as View).GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(Delete2) });
            }
        }

        void Delete2()
        {
            if (itemIndex2 >= 0)
            {
                // itemIndex2 and listView2 are set together in SwipeEnded, so listView2 is set
                // whenever the index is 0 or more.
                _viewModel.AddressCollection.RemoveAt(itemIndex2);
                listView2.ResetSwipe(false);
            }
        }

        void Button_Clicked(object sender, EventArgs e)
        {
            autoComplete.Clear();
        }

        /// <summary>
        /// Keeps null items out, always keeps Code "0" entries, and otherwise does a
        /// case-insensitive substring match on Description.
        /// </summary>
        public bool CustomFilter(string search, object item)
        {
            if (item != null)
            {
                if (((UserCatalogInfo)item).Code == "0")
                {
                    return true;
                }
                else
                {
                    try
                    {
                        // Example: search "mar" against "Santa Maria" compares "santa maria" with
                        // "mar" and keeps the item.
                        var poss1 = ((UserCatalogInfo)item).Description.ToLower();
                        var poss2 = search.ToLower();
                        if (poss1.Contains(poss2))
                        {
                            return true;
                        }
                        return false;
                    }
                    catch
                    {
                        // Any failure, such as a null Description or search text, drops the item
                        // instead of throwing.
                        return false;
                    }

                }
            }
            else
            {
                return false;
            }
        }

    }
}
