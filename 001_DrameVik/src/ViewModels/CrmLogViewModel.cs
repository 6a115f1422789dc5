/*
 * Lists entity sync log entries from the last five days and lets the user confirm a status change
 * on one of them. Init validates the repository catalog and then fills Items. Selecting an entry
 * shows a confirmation dialog whose text comes from a system message. On confirmation the entry is
 * saved through the repository and the list is reloaded, so Items always mirrors the repository
 * query.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using DrameVik.Repositories;
using DrameVik.Services;
using DrameVik.Models;
using Xamarin.Forms;
using Acr.UserDialogs;
using Xamarin.Essentials;



namespace DrameVik.ViewModels
{
    public class CrmLogViewModel : BaseViewModel
    {
        private readonly IEntitySyncLogRepository _entitySyncLogRepository;
        private readonly IDefaultRepository _defaultRepository;
        public ObservableCollection<EntitySyncLog> Items { get; set; }
        /// <summary>
        /// Backing field for SelectedItem; its setter drives the whole confirm-and-save flow.
        /// </summary>
        EntitySyncLog _SelectedItem;
        public CrmLogViewModel(INavService navService, IAnalyticsService analyticsService,
            IDefaultRepository defaultRepository, IEntitySyncLogRepository entitySyncLogRepository) : base(navService, analyticsService)
        {
            _entitySyncLogRepository = entitySyncLogRepository;
            _defaultRepository = defaultRepository;
            Items = new ObservableCollection<EntitySyncLog>();
        }

        public override async Task Init()
        {
            _entitySyncLogRepository.ValidateCatalog();
            
            LoadData();
        }

        public EntitySyncLog SelectedItem
        {
            get => _SelectedItem;
            set
            {
                if (_SelectedItem != value)
                {
                    _SelectedItem = value;
                    OnPropertyChanged(nameof(SelectedItem));

                    // Clearing the selection still raises the change notification but opens no
                    // dialog.
                    if (value == null)
                        return;

                    IsBusy = true;

                    ConfirmConfig config = new ConfirmConfig()
                    {
                        Title = "Advertencia",
                    };
                    // Only the last description returned for ID0111 is kept. If none is returned,
                    // Message stays unset.
                    foreach (var systemMessage in _defaultRepository.GetSystemMessage("ID0111", "", 0))
                    {
                        config.Message = systemMessage.Description;
                    }

                    Dialogs.Confirm(config);
                    // The ID is copied into a local so the callback saves the entry that was
                    // selected now, even if SelectedItem changes before the user answers.
                    string sId = SelectedItem.ID;
                    config.OnAction = p =>
                    {
                        bool result = p;
                        if (result)
                        {
                            try
                            {
                                // The second argument true is the status written for this entry.
                                // LoadData then rebuilds Items so the list reflects the change.
                                _entitySyncLogRepository.SaveEntitySync(sId, true);
                                LoadData();
                            }
                            catch (Exception ex)
                            {
                                Dialogs.AlertAsync("Ocurrió una incidencia al cambiar estatus." + ex.Message);
                                // The fixed alert and every ID0112 message each get the exception
                                // text appended.
                                foreach (var systemMessage in _defaultRepository.GetSystemMessage("ID0112", "", 0))
                                {
                                    Dialogs.AlertAsync(systemMessage.Description + ex.Message);
                                }
                            }
                        }
                    };

                    IsBusy = false;


                }
            }
        }

        public void LoadData()
        {
            try
            {
                // Items is cleared before the query, so a repository failure leaves the list empty
                // or partly filled, because the exception is swallowed.
                Items.Clear();
                foreach (var item in _entitySyncLogRepository.GetEntitySyncList(DateTime.Now.AddDays(-5)))
                {
                    Items.Add(item);
                }
            }
            catch (Exception)
            {

            }
        }

    }
}
