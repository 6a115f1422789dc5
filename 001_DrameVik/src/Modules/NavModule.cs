/*
 * Builds the app's single navigation service inside a Ninject module. The service wraps the
 * Xamarin.Forms INavigation handed to the constructor and gets a view-model-to-page type pair for
 * each screen. The same instance is then published both through the static App.NavReference and as
 * the INavService singleton. The module must be constructed with the navigation object before
 * Ninject calls Load, since Load reads the stored field. Several view models mapped here, such as
 * EventCensoListViewModel, have no binding in CoreModule.
 */
using DrameVik.Services;
using DrameVik.ViewModels;
using DrameVik.Views;
using Ninject.Modules;
using Xamarin.Forms;

namespace DrameVik.Modules {
	public class NavModule : NinjectModule {
		/// <summary>
		/// Held from construction until Load, which is the only place it is read.
		/// </summary>
		private readonly INavigation _xfNav;

		/// <summary>
		/// Only stores the navigation object; no registration happens until the kernel loads the
		/// module.
		/// </summary>
		public NavModule(INavigation xamarinFormsNavigation) {
			this._xfNav = xamarinFormsNavigation;
		}

		/// <summary>
		/// Each run creates a new XamarinFormsNavService, and nothing is carried over from an
		/// earlier run.
		/// </summary>
		public override void Load() {
			var navService = new XamarinFormsNavService();
			// The wrapped INavigation is given by property rather than by constructor, so this
			// assignment is what connects the service to the Xamarin.Forms stack.
			navService.XamarinFormsNav = _xfNav;

			// Each call pairs a view-model type with the page type the service is told to show for
			// it. For example, EventsPageModel opens EventHomeBoardPage. Several view models are
			// paired with page classes whose names end in 2, such as EventList2Page.
			navService.RegisterViewMapping(typeof(EventsPageModel), typeof(EventHomeBoardPage));
			navService.RegisterViewMapping(typeof(EventListViewModel), typeof(EventList2Page));
			navService.RegisterViewMapping(typeof(CustomersPageModel), typeof(CustomerList2Page));
			navService.RegisterViewMapping(typeof(SamplesPageModel), typeof(SamplesPage2));
			navService.RegisterViewMapping(typeof(CustomerHomeViewModel), typeof(CustomerHomeBoardPage));
			navService.RegisterViewMapping(typeof(EventPreviewViewModel), typeof(EventPreview2Page));
			navService.RegisterViewMapping(typeof(EventIdDetalViewModel), typeof(EventidDetailPage));
			navService.RegisterViewMapping(typeof(EventEditViewModel), typeof(EventEditPage));
			navService.RegisterViewMapping(typeof(LocationsViewModel), typeof(LocationsPage));
			navService.RegisterViewMapping(typeof(ProfileViewModel), typeof(ProfilePage));
			navService.RegisterViewMapping(typeof(EventNoteViewModel), typeof(EventNotePage));
			navService.RegisterViewMapping(typeof(LoginViewModel), typeof(LoginPage));
			navService.RegisterViewMapping(typeof(SignInViewModel), typeof(SignInPage));
			navService.RegisterViewMapping(typeof(EventInventoryViewModel), typeof(EventInventoryPage));
			navService.RegisterViewMapping(typeof(EventNonVisitedViewModel), typeof(EventNonVisitedPage));
			navService.RegisterViewMapping(typeof(EventDetailsViewModel), typeof(EventDetailsPage));
			navService.RegisterViewMapping(typeof(EventDisplayImageViewModel), typeof(EventDisplayImagePage));
			navService.RegisterViewMapping(typeof(PasswordRecoveryViewModel), typeof(PasswordRecoveryPage));
			navService.RegisterViewMapping(typeof(EventCalendarViewModel), typeof(EventCalendarPage));
			navService.RegisterViewMapping(typeof(EventScheduleViewModel), typeof(EventSchedulePage));
			navService.RegisterViewMapping(typeof(EventNotesListViewModel), typeof(EventNotesListPage));
			// EventCensoListViewModel is mapped here although CoreModule has no binding for it.
			navService.RegisterViewMapping(typeof(EventCensoListViewModel), typeof(EventCensoListPage));
			navService.RegisterViewMapping(typeof(EventRxListViewModel), typeof(EventRxListPage));
			navService.RegisterViewMapping(typeof(CustomerDetailViewModel), typeof(CustomerDetailPage));
			navService.RegisterViewMapping(typeof(VapScheduleViewModel), typeof(VapSchedulePage));
			navService.RegisterViewMapping(typeof(CustomerHistoryABCViewModel), typeof(CustomerHistoryABCPage));
			navService.RegisterViewMapping(typeof(CustomerEditViewModel), typeof(CustomerEditPage));
			navService.RegisterViewMapping(typeof(CustomerRelationshipsViewModel), typeof(CustomerRelationshipsPage));
			// Two different view models lead to relationship screens:
			// CustomerRelationshipsViewModel opens CustomerRelationshipsPage and this one opens
			// CustomerRelationship2Page, so changing one mapping leaves the other untouched.
			navService.RegisterViewMapping(typeof(CustomerRelationMapViewModel), typeof(CustomerRelationship2Page));
			navService.RegisterViewMapping(typeof(EventHistoryViewModel), typeof(EventHistoryPage));
			navService.RegisterViewMapping(typeof(CustomerRxViewModel), typeof(CustomerRxPage));
			navService.RegisterViewMapping(typeof(DashboardViewModel), typeof(DashboardView));
			navService.RegisterViewMapping(typeof(ActivityViewModel), typeof(ActivityPage));
			navService.RegisterViewMapping(typeof(ActivityEditViewModel), typeof(ActivityEditPage));
			navService.RegisterViewMapping(typeof(ValidationListViewModel), typeof(ValidationListPage));
			navService.RegisterViewMapping(typeof(PromoHelperDetailViewModel), typeof(PromoHelperDetailPage));
			navService.RegisterViewMapping(typeof(HelpDeskListViewModel), typeof(HelpDeskListPage));
			navService.RegisterViewMapping(typeof(MaterialViewModel), typeof(MaterialPage));
			// The page types on this line and the next lack the Page suffix. The call takes the
			// types themselves, so their names carry no meaning to it.
			navService.RegisterViewMapping(typeof(MaterialHistoryListViewModel), typeof(MaterialHistoryList));
			navService.RegisterViewMapping(typeof(ShipmentHistoryListViewModel), typeof(ShipmentHistoryList));
			navService.RegisterViewMapping(typeof(ShipmentSampleListViewModel), typeof(ShipmentSampleListPage));
			navService.RegisterViewMapping(typeof(ShipmentSampleDetailViewModel), typeof(ShipmentSampleDetailPage));
			navService.RegisterViewMapping(typeof(ShipmentMaterialListViewModel), typeof(ShipmentMaterialListPage));
			navService.RegisterViewMapping(typeof(ShipmentMaterialDetailViewModel), typeof(ShipmentMaterialDetailPage));
			navService.RegisterViewMapping(typeof(CustomerStatusViewModel), typeof(CustomerStatusPage));
			navService.RegisterViewMapping(typeof(MessageListViewModel), typeof(MessageListPage));
			navService.RegisterViewMapping(typeof(MessageDetailViewModel), typeof(MessageDetailPage));
			navService.RegisterViewMapping(typeof(AboutViewModel), typeof(AboutPage));
			navService.RegisterViewMapping(typeof(StatisticsHomeViewModel), typeof(StatisticsHomePage));
			navService.RegisterViewMapping(typeof(CustomerReactivateViewModel), typeof(CustomerReactivatePage));
			navService.RegisterViewMapping(typeof(EventReagendarDiaViewModel), typeof(EventReagendarDia));
			navService.RegisterViewMapping(typeof(RegistrarCensoViewModel), typeof(RegistrarCensoPage));
			navService.RegisterViewMapping(typeof(LinksViewModel), typeof(LinksPage));
			navService.RegisterViewMapping(typeof(LinksDetailsViewModel), typeof(LinksDetailsPage));
			navService.RegisterViewMapping(typeof(SupportViewModel), typeof(SupportPage));
			navService.RegisterViewMapping(typeof(EventInventoryDetailViewModel), typeof(EventInventoryDetailPage));
			navService.RegisterViewMapping(typeof(EventInventoryListViewModel), typeof(EventInventoryListPage));
			navService.RegisterViewMapping(typeof(CustomerCalendarViewModel), typeof(CustomerCalendarPage));
			// A pop-up page is registered the same way as the full pages.
			navService.RegisterViewMapping(typeof(InventoryReadViewModel), typeof(InventoryReadPopUpPage));
			navService.RegisterViewMapping(typeof(PromoHelperPdfViewModel), typeof(PromoHelperPdfPage));
			navService.RegisterViewMapping(typeof(CustomerRelationEditViewModel), typeof(CustomerRelationEditPage));
			navService.RegisterViewMapping(typeof(CustomerMapEditViewModel), typeof(CustomerMapEditPage));
			navService.RegisterViewMapping(typeof(CrmLogViewModel), typeof(CrmLogPage));
			navService.RegisterViewMapping(typeof(SystemMessageDetailViewModel), typeof(SystemMessageDetailPage));
			navService.RegisterViewMapping(typeof(SurveyEditViewModel), typeof(SurveyEditPage));
			navService.RegisterViewMapping(typeof(SurveyListViewModel), typeof(SurveyListPage));
			navService.RegisterViewMapping(typeof(ToDoListViewModel), typeof(ToDoListPage));
			navService.RegisterViewMapping(typeof(ToDoPreviewViewModel), typeof(ToDoPreviewPage));
			navService.RegisterViewMapping(typeof(ToDoEditViewModel), typeof(ToDoEditPage));
			navService.RegisterViewMapping(typeof(ToDoDetailViewModel), typeof(ToDoDetailPage));
			navService.RegisterViewMapping(typeof(EventVirtualCallViewModel), typeof(EventVirtualCallPage));
			// A new screen gets its pair added to this list, inside Load, where the service
			// instance exists.
			navService.RegisterViewMapping(typeof(SurveyRegisteredListViewModel), typeof(SurveyRegisteredListPage));

			// Publishes the instance through a static member of App, so code outside the Ninject
			// kernel can navigate with the same object.
			App.NavReference = navService;
			// ToMethod returns the captured local instead of building a new service, so every
			// INavService resolution yields the object already stored in App.NavReference.
			// InSingletonScope adds caching on top of that.
			Bind<INavService>().ToMethod(x => navService).InSingletonScope();
		}
	}
}
