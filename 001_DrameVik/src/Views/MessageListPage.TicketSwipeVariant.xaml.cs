/*
 * Code-behind for a page with two tabbed swipe lists: tab 0 holds ticket messages and tab 1 holds
 * conversations, both kept in static MessageListViewModel collections that OnAppearing empties and
 * other code refills. A long enough swipe on a ticket marks it read, saves its fields into
 * Preferences as labelled strings, and then opens either a poll popup or the ticket detail page. A
 * swipe on a conversation marks its messages read and opens either the messenger page or a ticket
 * popup. The "TicketId" preference written first is read back by every later step, so the order of
 * those writes matters.
 */
using ExpandableView.Forms.Plugins;
using DrameVik.BaseModels;
using DrameVik.Controllers;
using DrameVik.SearchExtRes;
using DrameVik.Services;
using Realms;
using Rg.Plugins.Popup.Extensions;
using Syncfusion.SfSchedule.XForms;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.TabView;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MessageListPage : ContentPage
	{
      #region referencias 
      MessageServices ms = new MessageServices();
      UserLoginDTO user = Helpers.Settings.UserData;
      /// <summary>
      /// Filled only by a tab 1 conversation swipe; the tab 0 handler marks ticket rows read inside
      /// it, so it is empty until a conversation has been swiped on this page instance.
      /// </summary>
      List<MessengerDTO> Conversations = new List<MessengerDTO>();

      #endregion

      #region Inicio
      public MessageListPage()
		{
			InitializeComponent ();
         // Restores the tab from the static indextab, so the page reopens on the last tab used.
         tabView.SelectedIndex = MessageListViewModel.indextab;
      }
      
      protected async override void OnAppearing()
      {
         base.OnAppearing();
         // Both lists and both selections are reset on every appearance; nothing in this class
         // refills them.
         MessageListViewModel.Items.Clear();
         MessageListViewModel.Items2.Clear();
         MessageListViewModel.haveitems = false;
         MessageListViewModel.Selecteditems = null;
         MessageListViewModel.Selecteditems2 = null;
      }
      #endregion

      #region metodos
		async void ListView1_SwipeEnded(object sender, Syncfusion.ListView.XForms.SwipeEndedEventArgs e)
		{
			// Acts only while tab 0 is active; swipes on the other tab are ignored here.
			var itemData = e.ItemData as SessionMessage;
			if (MessageListViewModel.indextab == 0)
			{
				// Convert.ToInt32 rounds the offset to the nearest whole number, so an offset of
				// 99.6 becomes 100 and triggers, while 99.4 becomes 99 and does not.
				if (Convert.ToInt32(e.SwipeOffset) >= 100)
				{
					MessageListViewModel.Selecteditems.TicketId = itemData.TicketId;
					MessageListViewModel.Selecteditems.InternalFlag = itemData.InternalFlag;

					// The later Preferences.Get("TicketId") calls for poll answers, read receipts
					// and the detail page read the value stored here.
					if (MessageListViewModel.Selecteditems.TicketId != null)
					{
						Preferences.Set("TicketId", MessageListViewModel.Selecteditems.TicketId);
						MessageListViewModel.Selecteditems.readerscountinternal = true;

						// The flag and read state go to every row with the same ticket id, not
						// only the swiped one, before postReview runs with syn set.
						foreach (var item in MessageListViewModel.Items.Where(c => c.TicketId == itemData.TicketId))
						{
							item.InternalFlag = MessageListViewModel.Selecteditems.InternalFlag;
							item.readerscountinternal = true;
						}
						ms.syn = true;
						await ms.postReview();
					}

					Preferences.Set("addvendorfrommenu", "false");
					Preferences.Set("editvendorfrommenu", "false");
					Preferences.Set("ticketslistvendorfrommenu", "false");
					Preferences.Set("messageboardstatus", itemData.Ticket.TicketStatus);
					InventoryViewModel.navigationlocation = "home";

					foreach (var item in Conversations.Where(c => c.Ticketid == itemData.TicketId))
					{
						item.messengerRead = true;
					}

					// Each of the four dates follows one rule: null or empty gives "", a value
					// containing "-" is kept as is, and anything else goes through convertime2, is
					// formatted with the GsCultureCoin culture, then passed through datetimezone1.
					var Datedue2 = "";
					if (itemData.Ticket.DueDate != "" && itemData.Ticket.DueDate != null)
					{
						if (itemData.Ticket.DueDate.Contains("-"))
						{
							Datedue2 = itemData.Ticket.DueDate;
						}
						else
						{
							Datedue2 = Helpers.Settings.datetimezone1(VendorViewModel.convertime2(itemData.Ticket.DueDate).ToString(System.Globalization.CultureInfo.GetCultureInfo(Helpers.Settings.GsCultureCoin)));
						}
					}

					var Daterequested2 = "";
					if (itemData.Ticket.RequestedOn != "" && itemData.Ticket.RequestedOn != null)
					{
						if (itemData.Ticket.RequestedOn.Contains("-"))
						{
							Daterequested2 = itemData.Ticket.RequestedOn;
						}
						else
						{
							Daterequested2 = Helpers.Settings.datetimezone1(VendorViewModel.convertime2(itemData.Ticket.RequestedOn).ToString(System.Globalization.CultureInfo.GetCultureInfo(Helpers.Settings.GsCultureCoin)));
						}
					}

					var Datecompletedby2 = "";
					if (itemData.Ticket.CompletedOn != "" && itemData.Ticket.CompletedOn != null)
					{
						if (itemData.Ticket.CompletedOn.Contains("-"))
						{
							Datecompletedby2 = itemData.Ticket.CompletedOn;
						}
						else
						{
							Datecompletedby2 = Helpers.Settings.datetimezone1(VendorViewModel.convertime2(itemData.Ticket.CompletedOn).ToString(System.Globalization.CultureInfo.GetCultureInfo(Helpers.Settings.GsCultureCoin)));
						}
					}

					var Datesolved2 = "";
					if (itemData.Ticket.SolvedOn != "" && itemData.Ticket.SolvedOn != null)
					{
						if (itemData.Ticket.SolvedOn.Contains("-"))
						{
							Datesolved2 = itemData.Ticket.SolvedOn;
						}
						else
						{
							Datesolved2 = Helpers.Settings.datetimezone1(VendorViewModel.convertime2(itemData.Ticket.SolvedOn).ToString(System.Globalization.CultureInfo.GetCultureInfo(Helpers.Settings.GsCultureCoin)));
						}
					}

					// Values are stored with their display labels attached, so readers of these
					// keys get text such as "Due Date:" followed by the date.
					Preferences.Set("DueDate", "Due Date:" + Datedue2);
					Preferences.Set("RequestedOn", "Requested on:" + Daterequested2);
					Preferences.Set("CompletedOn", "Completed by:" + Datecompletedby2);
					Preferences.Set("SolvedOn", "Solved on" + Datesolved2);
					Preferences.Set("EstimatedTime", "Estimated Time:" + itemData.Ticket.EstimatedTime);
					Preferences.Set("TimeSpent", "Time Spent:" + itemData.Ticket.TimeSpent);
					Preferences.Set("TicketName", itemData.Ticket.Name);
					Preferences.Set("Type", "Type:" + itemData.Ticket.Type);
					Preferences.Set("Description", "Description:" + itemData.Ticket.Description);
					Preferences.Set("Location", "Location:" + itemData.Ticket.Location);
					Preferences.Set("Site", "Site:" + itemData.Ticket.Site);

					// Uses the ticket id just saved in Preferences, not itemData directly.
					var questionsanswers = await ms.GetPollAnswers(user.ID, Preferences.Get("TicketId", ""));

					// The poll popup opens only when the ticket has a question and at least one
					// answer came back; otherwise the ticket is marked read and the detail page
					// opens.
					if (itemData.Ticket.PollQuestion != null && questionsanswers.Count() > 0)
					{
						// BeginInvokeOnMainThread only queues the delegate, so awaiting this task
						// ends once it is queued, not when navigation finishes.
						Task task = new Task(() => Device.BeginInvokeOnMainThread(async () =>
						{
							await Navigation.PushPopupAsync(new TicketQuestionPollPage(), true);
						}
						));
						task.Start();
						await task;
					}
					else
					{

						Task task = new Task(() => Device.BeginInvokeOnMainThread(async () =>
						{
							// Every stored TaskItem for this ticket gets ReadReceipt "1" before
							// synmessages runs.
							foreach (var item in ms.realm.All<TaskItem>().ToList().Where(c => c.TicketId == Preferences.Get("TicketId", "")))
							{
								item.ReadReceipt = "1";
							}
							ms.synmessages();

							ArchivedConversationPage.Reset = false;
							MessageReplyPopupViewModel.Id = "";
							Ticket_detailsViewModels.Id = Preferences.Get("TicketId", "");
							// Strips the "Type:" label added above, falling back to "T" when the
							// key is absent.
							VendorTicketPopupPage.Open(this, Preferences.Get("Type", "T").Replace("Type:", ""), Preferences.Get("TicketId", ""), true);
							await Navigation.PushAsync(new TicketDetailPopupPage(Preferences.Get("TicketId", ""), "tk"));
						}
						));
						task.Start();
						await task;
					}
				}
			}
		}

		async void ListView_SwipeEnded(object sender, Syncfusion.ListView.XForms.SwipeEndedEventArgs e)
		{
			// Handles tab 1 only and has no swipe-distance threshold; MessageType "S" marks a
			// conversation, and any other type is treated as a ticket.
			var itemData = e.ItemData as MessengerDTO;
			if (MessageListViewModel.indextab == 1)
			{
				if (itemData.MessageType == "S")
				{
					// Both positions are taken before any change, so the earlier selection and the
					// swiped row can be written back later.
					var index = MessageListViewModel.Items2.IndexOf(MessageListViewModel.Selecteditems);
					var index2 = MessageListViewModel.Items2.IndexOf(itemData);

					Preferences.Set("smartlicence", itemData.Messenger.SmartLicID);
					Preferences.Set("smartlicenceuserother", itemData.Messenger.Id);
					Preferences.Set("smartlicenceusername", itemData.Messenger.Name);
					itemData.count = 1;
					MessageListViewModel.Selecteditems.count = itemData.count;

					itemData.IsSelected = true;
					Conversations = new List<MessengerDTO>();
					using (ApplicationDbContext context = new ApplicationDbContext())
					{
						// Because && binds tighter than ||, this matches rows where either
						// SystemUserIDtwo or SystemUserIDone equals the swiped item's
						// SystemUserIDtwo, each within the same SmartLicID.
						Conversations.AddRange(context.Database.Query<MessengerDTO>().Where(c => c.SystemUserIDtwo == itemData.SystemUserIDtwo && c.SmartLicID == itemData.SmartLicID || c.SystemUserIDone == itemData.SystemUserIDtwo && c.SmartLicID == itemData.SmartLicID));
					}

					// Only plain messages with no ticket id are marked read here.
					foreach (var item in Conversations.Where(c => c.Ticketid == null))
					{
						item.messengerRead = true;
					}
					// syn is set only around setmsgdb and synmessages and is cleared afterwards.
					ms.syn = true;
					ms.setmsgdb(Conversations);
					ms.synmessages();
					ms.syn = false;

					Task task = new Task(() => Device.BeginInvokeOnMainThread(async () =>
					{
						ArchivedConversationPage.Reset = false;
						await Navigation.PushAsync(new MessengerPopUpPage());
						// IndexOf returns -1 when the previous selection is not in Items2, and in
						// that case the write-back is skipped.
						if (index >= 0)
							MessageListViewModel.Items2[index] = MessageListViewModel.Selecteditems2;
						MessageListViewModel.Items2[index2] = itemData;
						MessageListViewModel.Selecteditems = MessageListViewModel.Selecteditems2;
					}
					));
					task.Start();
					await task;
				}
				else
				{
					// For tickets, both indexes are read inside the main-thread delegate, after
					// the popup state has been set.
					Task task = new Task(() => Device.BeginInvokeOnMainThread(async () =>
					{
						var index = MessageListViewModel.Items2.IndexOf(MessageListViewModel.Selecteditems);
						var index2 = MessageListViewModel.Items2.IndexOf(itemData);

						ArchivedConversationPage.Reset = false;
						ConversationTicketPopupViewModel.Id = itemData.Ticket.Id;
						MasterMessagePopupPage.Open(this, itemData.Ticket.Type, itemData.Ticket.Id);

						if (index >= 0)
							MessageListViewModel.Items2[index] = MessageListViewModel.Selecteditems2;
						MessageListViewModel.Items2[index2] = itemData;
						MessageListViewModel.Selecteditems = MessageListViewModel.Selecteditems2;
						
					}

					));

					task.Start();
					await task;
				}
			}
		}

		void ListView1_SwipeStarted(object sender, Syncfusion.ListView.XForms.SwipeStartedEventArgs e)
		{
			// Flags the row as selected as soon as a swipe starts, before SwipeEnded decides
			// whether to act on it.
			var index = MessageListViewModel.Items.IndexOf(e.ItemData as SessionMessage);
			MessageListViewModel.Items[index].IsSelected = true;
		}

		void ListView_SwipeStarted(object sender, Syncfusion.ListView.XForms.SwipeStartedEventArgs e)
		{
			var index = MessageListViewModel.Items2.IndexOf(e.ItemData as MessengerDTO);
			MessageListViewModel.Items2[index].IsSelected = true;
		}

		void ListView1_SelectionChanged(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
		{
			if (MessageListViewModel.Items != null)
			{
				if (MessageListViewModel.Selecteditems != null)
				{
					// Writes the selected item back into its own slot, replacing that row with the
					// same instance.
					var index = MessageListViewModel.Items.IndexOf(MessageListViewModel.Selecteditems);
					MessageListViewModel.Items[index] = MessageListViewModel.Selecteditems;
				}
			}
		}
		#endregion

		#region Click desvio
      /// <summary>
      /// Applies the selected item's InternalFlag to every "001-T" form ticket. Does nothing
      /// while Selecteditems is null, as OnAppearing leaves it. postReview is not awaited.
      /// </summary>
      void SaveALL(object sender, EventArgs e)
      {
         // The item filter runs twice, once to test for matches and once to iterate over them.
         if (MessageListViewModel.Selecteditems != null && MessageListViewModel.Items.Where(c => c.TicketId != null && c.Ticket.FormType == "001-T").ToList().Count() > 0)
         {
            foreach (var item in MessageListViewModel.Items.Where(c => c.TicketId != null && c.Ticket.FormType == "001-T").ToList())
            {
               item.InternalFlag = MessageListViewModel.Selecteditems.InternalFlag;
               item.readerscountinternal = true;
            }
            ms.syn = true;
            ms.postReview();
         }
      }

      /// <summary>
      /// Clears the flag to "0" and read state on every "001-T" ticket regardless of selection,
      /// then posts the change without awaiting it.
      /// </summary>
      void DeleteALL(object sender, EventArgs e)
      {
         if (MessageListViewModel.Items.Where(c => c.TicketId != null && c.Ticket.FormType == "001-T").ToList().Count() > 0)
         {
            foreach (var item in MessageListViewModel.Items.Where(c => c.TicketId != null && c.Ticket.FormType == "001-T").ToList())
            {
               item.InternalFlag = "0";
               item.readerscountinternal = false;
            }
            ms.syn = true;
            ms.postReview();
         }
      }
      #endregion

      #region  OnBackButton eventos
      void OnBackButtonPressed(object sender, EventArgs e)
      {
         // Handler for the on-screen back control; it pops this page on the main thread.
         Device.BeginInvokeOnMainThread(async () => await this.Navigation.PopAsync());
      }
      #endregion

      #region  OnBackButton eventos
      protected override bool OnBackButtonPressed()
      {
         base.OnBackButtonPressed();
         // Returning true marks the hardware back press as handled, so the page pops itself here
         // instead of relying on default navigation.
         Device.BeginInvokeOnMainThread(async () => await this.Navigation.PopAsync());
         return true;
      }
      #endregion
   }
}
