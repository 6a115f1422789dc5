/*
 * Drives the screen for viewing, creating and saving a single extra activity. Init either takes an
 * existing entry, shown read-only, or builds a new one dated now. LoadData then fills the type
 * catalog and, for an existing entry, preselects its type and subtype by description. Choosing a
 * type refills the subtype list from the repository. SaveCommand validates the entry, copies the
 * chosen catalog codes onto it, saves it through the repository, refreshes the list screen behind
 * it and navigates back, with user-facing texts looked up as system messages by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DrameVik.Services;
using DrameVik.Repositories;
using DrameVik.Models;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using DrameVik.Views;

namespace DrameVik.ViewModels
{
    public class ActivityEditViewModel : BaseViewModel<ExtraActivityModel>
    {
        private readonly IExtraActivityRepository _extraActivityRepository;
        private readonly IDefaultRepository _defaultRepository;
        /// <summary>
        /// The activity being shown or edited; saving writes the selected codes straight onto this
        /// object and passes it to the repository.
        /// </summary>
        private ExtraActivityModel _entry;
        private bool _isNew;
        private Command _CloseCommand;
        public ExtraActivityModel SelectedItem
        {
            get => _entry;
            set
            {
                _entry = value;
                OnPropertyChanged("SelectedItem");
            }
        }
        public bool IsNew
        {
            get => _isNew;
            set
            {
                _isNew = value;
                OnPropertyChanged("IsNew");
            }
        }
        public Command CloseCommand
        {
            // Created on first read and cached, so bindings always get the same command instance.
            get => _CloseCommand ??
                (_CloseCommand = new Command(async () => await NavService.GoBack()));
        }
        public ActivityEditViewModel(INavService navService, IAnalyticsService analyticsService, IDefaultRepository defaultRepository, IExtraActivityRepository extraActivityRepository) : base(navService, analyticsService)
        {
            _extraActivityRepository = extraActivityRepository;
            _defaultRepository = defaultRepository;

            TypeCollection = new ObservableCollection<UserCatalogInfo>();
            SubTypeCollection = new ObservableCollection<UserCatalogInfo>();
        }

        /// <summary>
        /// A null entry means a new activity, which starts editable with both dates set to the
        /// current moment; an existing entry starts read-only. In either case, when ThereIsACycle
        /// is false editing is turned off. LoadData runs last because its preselection reads
        /// SelectedItem and IsNew.
        /// </summary>
        public override async Task Init(ExtraActivityModel entry)
        {
            if (entry != null)
            {
                SelectedItem = entry;
                IsNew = false;
                IsEditable = false;
            }
            else
            {
                SelectedItem = new ExtraActivityModel();
                IsNew = true;
                IsEditable = true;
                SelectedItem.StartDate = DateTime.Now;
                SelectedItem.EndDate = DateTime.Now;
            }

            if (!ThereIsACycle)
            {
                IsEditable = false;
            }

            LoadData();
        }

        public ObservableCollection<UserCatalogInfo> TypeCollection { get; private set; } 

        private UserCatalogInfo _typeItem;
        public UserCatalogInfo SelectedTypeItem
        {
            get => _typeItem;
            set
            {
                // Only a real change reloads subtypes: SubTypeCollection is cleared and refilled
                // from the catalog for the new type's code, while SelectedSubTypeItem is left as
                // it was.
                if (_typeItem != value)
                {
                    _typeItem = value;
                    OnPropertyChanged("SelectedTypeItem");

                    List<UserCatalogInfo> subtypeList = _extraActivityRepository.GetActivitySubTypeCatalog(_typeItem.Code);
                    SubTypeCollection.Clear();
                    foreach (var item in subtypeList)
                    {
                        SubTypeCollection.Add(item);
                    }
                }
            }
        }

        public ObservableCollection<UserCatalogInfo> SubTypeCollection { get; private set; }

        private UserCatalogInfo _subtypeItem;
        public UserCatalogInfo SelectedSubTypeItem
        {
            get => _subtypeItem;
            set
            {
                if (_subtypeItem != value)
                {
                    _subtypeItem = value;
                    OnPropertyChanged("SelectedSubTypeItem");
                }
            }
        }

        /// <summary>
        /// Rebuilds the type list from the repository. For an existing entry the type has to be
        /// selected before the subtype, because setting SelectedTypeItem is what fills
        /// SubTypeCollection, which the subtype lookup then searches. Matching is by description
        /// text, and SingleOrDefault yields null when nothing matches, which leaves that selection
        /// empty.
        /// </summary>
        private void LoadData()
        {
            TypeCollection.Clear();
           
            foreach (var item in _extraActivityRepository.GetActivityTypeCatalog())
            {
                TypeCollection.Add(item);
            }

            //Seleccionar valor inicial
            if (!IsNew)
            {
                SelectedTypeItem = TypeCollection.Where(w => w.Description == SelectedItem.TypeDescription).SingleOrDefault();
                SelectedSubTypeItem = SubTypeCollection.Where(w => w.Description == SelectedItem.SubTypeDescription).SingleOrDefault();
            }
        }

        private Command _saveCommand;
        public Command SaveCommand
        {
            get => _saveCommand ??
                (_saveCommand = new Command(async () =>
                {
                    // The busy flag stops a second run while one is still in progress, such as a
                    // double tap; each exit path below resets it.
                    if (IsBusy)
                    {
                        return;
                    }
                    IsBusy = true;

                    if (!Validate())
                    {
                        IsBusy = false;
                        return;
                    }

                    try
                    {
                        // The null-conditional copies would store null for a missing selection,
                        // but Validate has already required both a type and a subtype.
                        SelectedItem.Type = SelectedTypeItem?.Code;
                        SelectedItem.SubType = SelectedSubTypeItem?.Code;
                        
                        _extraActivityRepository.SaveExtraActivity(SelectedItem);
                    }
                    catch (Exception e)
                    {
                        // On failure, each ID0094 message is shown with the exception text
                        // appended and the error is tracked. The command then returns without
                        // navigating, so the screen stays open for another attempt.
                        var msgLst = _defaultRepository.GetSystemMessage("ID0094", "", 0);
                        foreach (var msg in msgLst)
                        {
                            await Dialogs.AlertAsync(msg.Description + e.Message);
                        }

                        AnalyticsService.TrackError(e, GetKeyValuePairs("Registro de AFDR"));
                        IsBusy = false;
                        return;
                    }

                    var msgOk = _defaultRepository.GetSystemMessage("ID0095", "", 0);
                    foreach (var msg in msgOk)
                    {
                        await Dialogs.AlertAsync(msg.Description);
                    }

                    // Requires the previous page's view model to be an ActivityViewModel, or the
                    // cast throws. Reloading it before going back means the list already contains
                    // the saved entry when it reappears.
                    var viewmodel = (ActivityViewModel)App.NavReference.GetLastViewModel();
                    viewmodel.LoadData();

                    await NavService.GoBack();

                    IsBusy = false;
                }));
        }

        /// <summary>
        /// Runs every check instead of stopping at the first one, appending the descriptions of
        /// each failing check's system messages to one string. The user sees all problems in a
        /// single alert, and the result is false if any check failed.
        /// </summary>
        private bool Validate()
        {
            bool isvalid = true;
            string error = string.Empty;

            if (string.IsNullOrEmpty(SelectedItem.Title))
            {
                isvalid = false;
                var msgLst = _defaultRepository.GetSystemMessage("ID0096", "", 0);
                foreach (var msg in msgLst)
                {
                    error += msg.Description;
                }
            }

            if (string.IsNullOrEmpty(SelectedItem.Description))
            {
                isvalid = false;
                var msgLst = _defaultRepository.GetSystemMessage("ID0097", "", 0);
                foreach (var msg in msgLst)
                {
                        error += msg.Description;
                }
            }

            if (!SelectedItem.StartDate.HasValue)
            {
                isvalid = false;
                var msgLst = _defaultRepository.GetSystemMessage("ID0098", "", 0);
                foreach (var msg in msgLst)
                {
                    error += msg.Description;
                }
            }

            if (!SelectedItem.EndDate.HasValue)
            {
                isvalid = false;
                var msgLst = _defaultRepository.GetSystemMessage("ID0099", "", 0);
                foreach (var msg in msgLst)
                {
                    error += msg.Description;
                }
            }

            if (SelectedTypeItem==null)
            {
                isvalid = false;
                var msgLst = _defaultRepository.GetSystemMessage("ID0100", "", 0);
                foreach (var msg in msgLst)
                {
                    error += msg.Description;
                }
            }
            if (SelectedSubTypeItem == null)
            {
                isvalid = false;
                var msgLst = _defaultRepository.GetSystemMessage("ID0101", "", 0);
                foreach (var msg in msgLst)
                {
                    error += msg.Description;
                }
            }

            // The order and cycle checks need both dates, so they run only when both are present;
            // a missing date was already reported above.
            if (SelectedItem.StartDate.HasValue)
            {
                if (SelectedItem.EndDate.HasValue)
                {
                    // Only calendar days are compared: a start at 10:00 and an end at 09:00 on the
                    // same day passes, because both dates are equal.
                    if (SelectedItem.EndDate.Value.Date < SelectedItem.StartDate.Value.Date)
                    {
                        isvalid = false;
                        var msgLst = _defaultRepository.GetSystemMessage("ID0102", "", 0);
                        foreach (var msg in msgLst)
                        {
                                error += msg.Description;
                        }
                    }

                    //Fecha de la solicitud en el ciclo activo
                    if (!(SelectedItem.StartDate.Value.Date >= Global.Default.Sesion.CycleStartDate.Value.Date && SelectedItem.EndDate.Value.Date <= Global.Default.Sesion.CycleEndDate.Value.Date))
                    {
                        // Both cycle bounds are inclusive. For a cycle from the 1st to the 30th,
                        // an activity from the 1st to the 30th passes, while one ending on the
                        // 31st fails.
                        isvalid = false;
                        var msgLst = _defaultRepository.GetSystemMessage("ID0103", "", 0);
                        foreach (var msg in msgLst)
                        {
                            error += msg.Description;
                        }
                    }
                }
            }

            if (!isvalid)
            {
                 // The alert is not awaited, so Validate returns false straight away; the last two
                 // characters of the combined text are dropped before it is shown.
                 Dialogs.Alert(error.Remove(error.Length-2,2),"Aviso","Continuar");
            }

            return isvalid;
        }
    }
}
