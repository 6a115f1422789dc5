/*
 * Registers the core Ninject bindings: view models bound to themselves, one analytics service, and
 * the data repositories, each mapped from an interface to a concrete class. View models keep
 * Ninject's default transient scope, so every resolution builds a new instance. Services and
 * repositories are singletons shared by everything the kernel creates. Ninject calls Load when the
 * module is loaded into a kernel.
 */
using DrameVik.Repositories;
using DrameVik.Services;
using DrameVik.ViewModels;
using Ninject.Modules;

namespace DrameVik.Modules {
	public class CoreModule : NinjectModule {
		/// <summary>
		/// Bindings are only declared here; no instance is created until something resolves the
		/// type.
		/// </summary>
		public override void Load() {
			// ViewModels
			Bind<MenuViewModel>().ToSelf();
			// These are self bindings with no scope. Two view models of the same type resolved at
			// different times are separate objects with separate state.
			Bind<EventsPageModel>().ToSelf();
			Bind<EventListViewModel>().ToSelf();
			Bind<CustomersPageModel>().ToSelf();
			Bind<SamplesPageModel>().ToSelf();
			Bind<CustomerHomeViewModel>().ToSelf();
			Bind<EventIdDetalViewModel>().ToSelf();
			Bind<EventPreviewViewModel>().ToSelf();
			Bind<EventEditViewModel>().ToSelf();
			Bind<LocationsViewModel>().ToSelf();
			Bind<ProfileViewModel>().ToSelf();
			Bind<EventNoteViewModel>().ToSelf();
			Bind<LoginViewModel>().ToSelf();
			Bind<SignInViewModel>().ToSelf();
			Bind<EventInventoryViewModel>().ToSelf();
			Bind<EventNonVisitedViewModel>().ToSelf();
			Bind<EventDetailsViewModel>().ToSelf();
			Bind<EventDisplayImageViewModel>().ToSelf();
			Bind<PasswordRecoveryViewModel>().ToSelf();
			Bind<EventCalendarViewModel>().ToSelf();
			Bind<EventScheduleViewModel>().ToSelf();
			Bind<EventNotesListViewModel>().ToSelf();
			Bind<EventRxListViewModel>().ToSelf();
			Bind<CustomerDetailViewModel>().ToSelf();
			Bind<CustomerEditViewModel>().ToSelf();
			Bind<CustomerRelationshipsViewModel>().ToSelf();
			Bind<CustomerRxViewModel>().ToSelf();
			Bind<DashboardViewModel>().ToSelf();
			Bind<ActivityViewModel>().ToSelf();
			Bind<ValidationListViewModel>().ToSelf();

			// Services
			Bind<IAnalyticsService>().To<AppCenterAnalyticsService>().InSingletonScope();

			// repositories
			Bind<IEventRepository>().To<RealmEventRepository>().InSingletonScope();
			// Singleton scope lasts as long as the kernel, so any state a repository keeps is seen
			// by every view model it is injected into.
			Bind<ICustomerRepository>().To<RealCustomerRepository>().InSingletonScope();
			Bind<IDefaultRepository>().To<RealmDefaultRepository>().InSingletonScope();
			Bind<ISampleRepository>().To<RealmSampleRepository>().InSingletonScope();
			Bind<IEventInventoryRepository>().To<RealmEventInventoryRepository>().InSingletonScope();
			Bind<IExtraActivityRepository>().To<RealmExtraActivityRepository>().InSingletonScope();
			Bind<IValidationRepository>().To<RealmValidationRespository>().InSingletonScope();
			Bind<IPromoHelperRepository>().To<RealmPromoHelperRepository>().InSingletonScope();
			Bind<IPromoMaterialRepository>().To<RealmPromoMaterialRepository>().InSingletonScope();
			Bind<IStatisctisRepository>().To<RealmStatisticRepository>().InSingletonScope();
			Bind<ICustomerRelationRepository>().To<RealmCustomerRelationRepository>().InSingletonScope();
			Bind<IEntitySyncLogRepository>().To<RealmEntitySyncLogRepository>().InSingletonScope();
			Bind<ISurveyRepository>().To<RealmSurveyRepository>().InSingletonScope();
			Bind<ITodoRepository>().To<RealmToDoRepository>().InSingletonScope();
			Bind<ICustomerCheckInOutRepository>().To<RealmCustomerCheckInOut>().InSingletonScope();
			Bind<IVirtualCallRepository>().To<RealmVirtualCallRepository>().InSingletonScope();
			Bind<ICustomerRxRepository>().To<RealmCustomerRxRepository>().InSingletonScope();

		}
	}
}
