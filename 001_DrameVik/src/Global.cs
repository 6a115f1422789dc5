using System;
using System.Collections.Generic;
using DrameVik.Models;
using DrameVik.ViewModels;

namespace DrameVik {
	/// <summary>
	/// Session-wide settings reached through the static Default instance. Its constructor runs
	/// once, when Default is created, so the time-zone fields reflect the device zone at that
	/// moment.
	/// </summary>
	public class Global {
		public static readonly Global Default = new Global();

		public bool isbusyAction = false; //Esta ocupado ejecutando una accion

		public SesionModel Sesion { get; set; }
		public String DateFormat { get; set; } = "dd MMM yyyy";
		public bool AlertMessageInSync { get; set; } = true;
		public bool EnableGridInventory { get; set; } = true;

		bool _canReloadSamples = true;
		public bool GpsSwitchPermanent = true; //Cambia el switch de gps dependiendo si en el día hay una visita dentro de ruta o no. True = false = switch bloqueado
		public bool GpsSwitchSignificantChanges = false; //Activa el switch de cambios significativos de gps
		public bool GpsFirsTime = true; //Varable que sirve para identificar si la primera vez que se carga el switch de gps
		public bool CanReloadSamples { //La utilizo para hacer que se pueda o no volver a llamar sample/Load. Al inicio esta en true en el loginviewmodel se espera que toda la información se haya cargado on tru lugar seguro antes de bajar muestras
			get {
				if (_canReloadSamples == true) {
					return true;
				}
				else {
					return false;
				}
			}
		}
		public string EventListTitle = "";
		public List<ModuleRulesModel> Rules { get; set; }
		public bool ForceTimeZone { get; set; }
		public TimeZoneInfo LocalZone { get; set; }
		public int TimeZoneDiff { get; set; }
		public int? LocalZoneHour { get; set; }
		public bool FirstTime { get; set; }
		public GeoData GeoData { get; set; }
		public String CustomerType { get; set; }
		public bool FirmaVisible { get; set; }

		public string Custimg = "";
		public string CustromerTypeCenso { get; set; }
		public string NameCenso { get; set; }
		public string customerIdCenso { get; set; }
		public bool Censo { get; set; }

		public EventModelSession EventSession { get; set; }
		public string SleepSessionType { get; set; }
		public bool PostLoginAction { get; set; } = false;
		public bool DeepLinkRetrieved { get; set; } = false;
		public string DeepLinkVirtualEventId { get; set; }
		public bool ComeFromCalendar { get; set; } = false;
		public bool RefreshToCalendar { get; set; } = false;
		public string ReloadSyncOption = "";
		public bool SearchEventsFirstTime { get; set; }
		public List<CrmConfigModel> CrmConfigModel { get; set; }
		public bool ForceRefreshDates { get; set; }

		public Global() {
			// Throws if the device does not know this IANA id, which makes creating Default fail.
			TimeZoneInfo MexicoZone = TimeZoneInfo.FindSystemTimeZoneById("America/Mexico_City");
			TimeZoneInfo LocalDeviceZone = TimeZoneInfo.Local;

			// Only standard names are compared, so a device zone named differently sets
			// ForceTimeZone even when its offset matches.
			ForceTimeZone = (MexicoZone.StandardName == LocalDeviceZone.StandardName) ? false : true;

			DateTime MexicoDateTime = TimeZoneInfo.ConvertTime(DateTime.Now, MexicoZone);
			DateTime LocalDeviceDateTime = TimeZoneInfo.ConvertTime(DateTime.Now, LocalDeviceZone);

			if (MexicoZone.IsDaylightSavingTime(DateTime.Now)) {
				// Mexico City is taken as -5 in daylight time, -6 otherwise, against the device's
				// base offset in whole hours. Example: base UTC-8 in standard time gives -6 - (-8)
				// = 2; a +5:30 zone counts as 5.
				TimeZoneDiff = (-5 - LocalDeviceZone.BaseUtcOffset.Hours);
			}
			else {
				TimeZoneDiff = (-6 - LocalDeviceZone.BaseUtcOffset.Hours);
			}

			LocalZone = LocalDeviceZone;
			// LocalZoneHour is set only when ForceTimeZone is true and stays null otherwise.
			if (ForceTimeZone) {
				if (LocalZone.IsDaylightSavingTime(DateTime.Now)) {
					LocalZoneHour = LocalZone.GetUtcOffset(DateTime.Now).Hours;
				}
				else {
					LocalZoneHour = LocalZone.BaseUtcOffset.Hours;
				}
			}

			FirstTime = false;
			ForceRefreshDates = false;
		}
	}
}
