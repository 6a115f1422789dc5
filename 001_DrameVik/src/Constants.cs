/*
 * Gathers the fixed codes, catalog keys, display labels, server endpoint templates and tuning
 * numbers as static members of one class, so they are read as Constants.Name without an instance.
 * Every value is a plain string or number, so two codes match only if the comparison the reader
 * uses says so, and several differently named fields hold the same text. Three kinds of
 * declaration are mixed: const fields are copied into the compiled code that uses them, static
 * readonly fields are fixed once the type is initialized, and the URL and tuning fields are
 * ordinary statics that any code can reassign at run time. Most endpoint templates carry
 * composite-format slots such as {0} that must be filled, for example with string.Format, before
 * the string is a usable address.
 */
namespace DrameVik
{
    /// <summary>
    /// Holds only const and static members, so an instance carries no state of its own and all
    /// readers share the same values.
    /// </summary>
    public class Constants
    {

        /// <summary>
        /// Four-letter codes for the five customer kinds. They are also the first four characters
        /// of every type-specific validation code below, e.g. DCTR_CODE + "NEWCUST" equals
        /// VAL_ALTACLIENTE_DCTR, but those codes are written as separate literals, so changing a
        /// code here does not change them.
        /// </summary>
        public const string DCTR_CODE = "DCTR";
        public const string PHAR_CODE = "PHAR";
        public const string INST_CODE = "INST";
        public const string NPRE_CODE = "NPRE";
        public const string DIST_CODE = "DIST";

        /// <summary>
        /// Upper-case Spanish labels numbered 1 to 5. PARAM3_DESC contains an accented Ó, so an
        /// ordinal comparison against an unaccented or lower-case spelling of the same word returns
        /// false.
        /// </summary>
        public const string PARAM1_DESC = "LIDER DE OPINION";
        public const string PARAM2_DESC = "NUMERO DE PACIENTES AL DIA";
        public const string PARAM3_DESC = "PRESCRIPCIÓN";
        public const string PARAM4_DESC = "ESPECIALIDAD";
        public const string PARAM5_DESC = "TURNOS";
        /// <summary>
        /// Kept as text in GUID layout rather than as a Guid, so any comparison is a string
        /// comparison unless the reader parses it first; letter case then matters.
        /// </summary>
        public const string SYS_RULE_ID_CUSTPLAN = "127e2b1d-1198-4f62-99f3-a5c73588ac3d";

        /// <summary>
        /// Catalog keys, lower-case snake_case. The == operator and string.Equals compare ordinally
        /// and case-sensitively, so "Gender" would not match CAT_GENERO.
        /// </summary>
        public const string CAT_FRECUENCIA = "customer_call_goal";
        public const string CAT_CATEGORIA = "current_category";
        public const string CAT_AUDIENCIA = "customer_audiences";
        public const string CAT_ESPECIALIDAD = "customer_specialties";
        public const string CAT_SUBESPECIALIDAD = "customer_subspecialties";
        public const string CAT_MARKETING = "cust_mark_value";
        public const string CAT_PREFIJO = "doctor_prefix";
        public const string CAT_ESTILOSOCIAL = "social_style";
        public const string CAT_GENERO = "gender";
        public const string CAT_TIPOFARMACIA = "pharmacy_type";
        public const string CAT_SUBTIPOFARMACIA = "pharmacy_subtype";
        public const string CAT_TIPOHOSPITAL = "institution_type";
        public const string CAT_SUBTIPOHOSPITAL = "institution_subtype";
        public const string CAT_TIPODISTRIBUIDOR = "distributor_type";
        public const string CAT_SUBTIPODISTRIBUIDOR = "distributor_subtype";
        public const string CAT_TIPOTELEFONO = "phone_type";
        public const string CAT_TIPODIRECCION = "address_type";
        /// <summary>
        /// Three call-plan keys for week, day and hour; CAT_DAY below is a separate key,
        /// "plan_day", and does not equal CAT_CALLDAY.
        /// </summary>
        public const string CAT_CALLWEEK = "call_plan_week";
        public const string CAT_CALLDAY = "call_plan_day";
        public const string CAT_CALLHOUR = "call_plan_hour";
        public const string CAT_DAY = "plan_day";
        public const string CAT_MOTIVOINACTIVO = "validation_motive";

        /// <summary>
        /// These two keys use mixed case, unlike the snake_case keys above, so they must be matched
        /// with exactly this capitalization under an ordinal comparison.
        /// </summary>
        public const string CAT_TIPOAFDR = "ExtraActivity_Type";
        public const string CAT_SUBTIPOAFDR = "ExtraActivity_subtype";

        /// <summary>
        /// Geographic catalog codes are upper-case short codes rather than snake_case keys; CAT_CP
        /// has two letters, the others four.
        /// </summary>
        public const string CAT_STTE = "STTE";//ESTADO
        public const string CAT_CITY = "CITY";//CIUDAD
        public const string CAT_MUNC = "MUNC";//DELEGACION o MUNICIPIO 
        public const string CAT_ZONE = "ZONE";//COLONIA
        public const string CAT_CP = "CP";//CODIGO POSTAL
        public const string CAT_BRCK = "BRCK";//LADA de México


        /// <summary>
        /// Lower-case descriptions for the five customer kinds. Being static readonly rather than
        /// const, they cannot be used as switch case labels, attribute arguments or default
        /// parameter values; the PHAR and DIST texts contain a slash.
        /// </summary>
        public static readonly string DCTR_DESC = "médico";
        public static readonly string PHAR_DESC = "farmacia/pdv";
        public static readonly string INST_DESC = "hospital";
        public static readonly string NPRE_DESC = "contacto";
        public static readonly string DIST_DESC = "m/d";

        /// <summary>
        /// Event type codes. The event filter codes further down are not always "EV" plus one of
        /// these: VP gives EVVP, VAP gives EVVAP and EXPR gives EVEXPR, but the virtual filter is
        /// EVVR, not EVVIRT.
        /// </summary>
        public const string EVENT_TYPE_VIS = "VP";
        public const string EVENT_TYPE_ADD = "VAP";
        public const string EVENT_TYPE_EXPRESS = "EXPR";
        public const string EVENT_TYPE_VIRTUAL = "VIRT";

        /// <summary>
        /// Event status codes. EVENT_STATUS_PEND holds the same text as STATUS_PENDIENTE, so a
        /// stored "PEND" compares equal to both.
        /// </summary>
        public const string EVENT_STATUS_NVIS = "NVIS";
        public const string EVENT_STATUS_DONE = "DONE";
        public const string EVENT_STATUS_PEND = "PEND";
        public const string EVENT_STATUS_PROG = "PROG";
        public const string EVENT_ENVIAR_EMAIL = "ENVEMA";
        public const string EVENT_STATUS_CLOSED = "CLSD";
        public const string EVENT_STATUS_VIRTUAL_FINISHED = "VFNS";

        /// <summary>
        /// Const four-letter register type; as a const, its value is copied into each compiled
        /// caller.
        /// </summary>
        public const string EVENT_REGISTER_TYPE = "VISI";

        /// <summary>
        /// Holds the same text as STATUS_ACT, so either name matches a stored "ACTV".
        /// </summary>
        public const string ACTV_CODE = "ACTV";

        /// <summary>
        /// Customer status codes. STATUS_MODF and STATUS_AUTO hold the same text as
        /// STATUS_MODIFICADO and STATUS_AUTOMATICO, and "AUTO" is also the value of VAL_APPLY_AUTO.
        /// </summary>
        public const string STATUS_INAC = "INAC";
        public const string STATUS_NEW = "NEW";
        public const string STATUS_ACT = "ACTV";
        public const string STATUS_REACT = "REAC";
        public const string STATUS_MODF = "MODF";
        public const string STATUS_AUTO = "AUTO";

        /// <summary>
        /// New-customer validation codes, each built as the customer type code followed by
        /// "NEWCUST".
        /// </summary>
        public const string VAL_ALTACLIENTE_DCTR = "DCTRNEWCUST";
        public const string VAL_ALTACLIENTE_INST = "INSTNEWCUST";
        public const string VAL_ALTACLIENTE_PHAR = "PHARNEWCUST";
        public const string VAL_ALTACLIENTE_NPRE = "NPRENEWCUST";
        public const string VAL_ALTACLIENTE_DIST = "DISTNEWCUST";

        /// <summary>
        /// Request status codes, all four characters long; PEND, MODF and AUTO repeat values
        /// declared above under other names.
        /// </summary>
        public const string STATUS_PENDIENTE = "PEND";
        public const string STATUS_RECHAZADO = "RJCT";
        public const string STATUS_APROBADO = "ACPT";
        public const string STATUS_RECIBIDO = "RECE";
        public const string STATUS_ENVIADO = "SENT";
        public const string STATUS_MODIFICADO = "MODF";
        public const string STATUS_AUTOMATICO = "AUTO";
        public const string STATUS_ADMINISTRADOR = "ADMN";

        /// <summary>
        /// A further four-letter status kept apart from the group above.
        /// </summary>
        public const string STATUS_NO_COMPLETADA = "NCOM";

        /// <summary>
        /// Message priority codes, four characters each; the medium one keeps its name as declared.
        /// </summary>
        public const string MESSAGE_PRIORITY_HIGH = "HIGH";
        public const string MESSAGE_PRIORITU_MEDIUM = "MEDM";

        /// <summary>
        /// A four-letter message marker, kept separate from the priority codes.
        /// </summary>
        public const string MESSAGE_DELETED = "DELE";

        /// <summary>
        /// Endpoint templates are plain static strings, not readonly, so any code can swap a host
        /// at run time and every later read sees the change. The {0} slot sits inside the path
        /// segment: string.Format(UrlPullSync, 1) gives ".../KangarooSync1/api/Sync/PullSync".
        /// </summary>
        public static string UrlPullSync = "https://www.dramevik.example/KangarooSync{0}/api/Sync/PullSync";
        public static string UrlPushSync = "https://www.dramevik.example/KangarooSync{0}/api/Sync/PushSync";
        public static string UrlPullSyncServer2 = "";
        public static string UrlPushSyncServer2 = "";
        /// <summary>
        /// Shipment, promo and census pull templates follow the same single-slot pattern as the
        /// sync templates above.
        /// </summary>
        public static string UrlPullShipment = "https://www.dramevik.example/KangarooSync{0}/api/Shipment/PullSampleData";
        public static string UrlPullPromoHelper = "https://www.dramevik.example/KangarooSync{0}/api/PromoHelper/PullSync";
        public static string UrlPullPromoMaterialShipment = "https://www.dramevik.example/KangarooSync{0}/api/MaterialShipment/PullMaterialData";
        public static string UrlPullCryptoCenso = "https://www.dramevik.example/KangarooSync{0}/api/CryptoCensus/PostEnvio";
        public static string UrlPullregistrarCenso = "https://www.dramevik.example/KangarooSync{0}/api/CryptoCensus/PostInsCeso";
        public static string UrlListCenso = "https://www.dramevik.example/KangarooSync{0}/api/CryptoCensus/Censo/GetCeso";
        /// <summary>
        /// User account templates; each needs one argument to fill {0} before use.
        /// </summary>
        public static string UrlEmailRecovery = "https://www.dramevik.example/KangarooSync{0}/api/User/PostPass";
        public static string UrlPostUserValidation = "https://www.dramevik.example/KangarooSync{0}/api/User/PostValidation";
        public static string UrlPostUserSyncStatus = "https://www.dramevik.example/KangarooSync{0}/api/Sync/PostSyncStatus";
        /// <summary>
        /// Takes two arguments that land in the query part of the fragment after '#'. string.Format
        /// throws FormatException if fewer than two are passed, and it inserts the values as given
        /// without URL-encoding them.
        /// </summary>
        public static string UrlVirtualCall = "https://vc.dramevik.example/#/join?sessionId={0}&agentId={1}";
        /// <summary>
        /// Promo index and detail templates, each with one {0} slot in the path.
        /// </summary>
        public static string UrlPullIndexPromoHelper = "https://www.dramevik.example/KangarooSync{0}/api/PromoHelper/PullIndex";
        public static string UrlPullPromoHelperDetailById = "https://www.dramevik.example/KangarooSync{0}/api/PromoHelper/PullById";
        /// <summary>
        /// Rx templates share the one-slot layout of the other server endpoints.
        /// </summary>
        public static string UrlPullCustomerRxTotal = "https://www.dramevik.example/KangarooSync{0}/api/Rx/PullTotal";
        public static string UrlPullCustomerRxMarketProduct = "https://www.dramevik.example/KangarooSync{0}/api/Rx/PullMarketProduct";
        public static string UrlPullCustomerRxMarketShare = "https://www.dramevik.example/KangarooSync{0}/api/Rx/PullMarketShare";

        /// <summary>
        /// A mutable double with no unit stated in this class; reassigning it changes the value for
        /// every later reader.
        /// </summary>
        public static double AllowedDistanceBetweenPoints = 0.03;

        /// <summary>
        /// Synchronization operation codes, four characters each; the customer operations in this
        /// group all start with C.
        /// </summary>
        public static readonly string SYNC_ALTA_CLIENTE = "CNEW";
        public static readonly string SYNC_EDICION_CLIENTE = "CEDI";
        public static readonly string SYNC_GPS_CLIENTE = "CGPS";
        public static readonly string SYNC_INACTIVAR_CLIENTE = "CINA";
        public static readonly string SYNC_REACTIVAR_CLIENTE = "CREA";

        /// <summary>
        /// Differs from SYNC_VISITA_REAGENDADA only in its first letter: CRSC here, ERSC for the
        /// event.
        /// </summary>
        public static readonly string SYNC_PLAN_REAGENDADO = "CRSC";

        /// <summary>
        /// Event operation codes, all starting with E.
        /// </summary>
        public static readonly string SYNC_REGISTRO_VISITA = "EDON";
        public static readonly string SYNC_REGISTRO_NO_VISITADO = "ENVI";
        public static readonly string SYNC_VISITA_EN_PROGRESO = "EPRO";
        public static readonly string SYNC_VISITA_CHECK_IN = "ECHI";
        public static readonly string SYNC_VISITA_REAGENDADA = "ERSC";
        public static readonly string SYNC_VISITA_CAMBIO_VP_VC = "ECVR";
        public static readonly string SYNC_REGISTRO_VISITA_VIRTUAL = "EKVR";

        /// <summary>
        /// Acceptance codes for the two shipment kinds, SSAC and SMAC.
        /// </summary>
        public static readonly string SYNC_ACEPTAR_MUESTRAS = "SSAC";
        public static readonly string SYNC_ACEPTAR_MATERIAL = "SMAC";

        /// <summary>
        /// Single operation codes for reading a message and saving user values.
        /// </summary>
        public static readonly string SYNC_LEER_MENSAJE = "MESR";

        public static readonly string SYNC_GUARDAR_VALORES_USUARIO = "USRP";

        /// <summary>
        /// The activity operation code; its name keeps its own spelling.
        /// </summary>
        public static readonly string SYNC_NUEVA_ACTVIDAD = "OTAC";

        /// <summary>
        /// Note codes for customers and events follow the same first-letter split as above: CNOT
        /// and ENOT.
        /// </summary>
        public static readonly string SYNC_NOTA_CLIENTE = "CNOT";
        public static readonly string SYNC_NOTA_VISITA_ADICIONAL = "ENOT";

        /// <summary>
        /// Further customer operation codes, each a distinct four-letter string beginning with C.
        /// </summary>
        public static readonly string SYNC_LOG_CONTACTO_CLIENTE = "CLOG";

        public static readonly string SYNC_CUSTOMER_RELATIONSHIP = "CREL";

        public static readonly string SYNC_CUSTOMER_MAP = "CMAP";

        public static readonly string SYNC_CUSTOMER_IN_OUT = "CIOU";

        public static readonly string SYNC_CUSTOMER_SURVEY = "CSUR";

        /// <summary>
        /// Operation code for to-do module answers, TDAN.
        /// </summary>
        public static readonly string SYNC_TODO_MODULE_ANSWER = "TDAN";

        /// <summary>
        /// Status trigger codes, each four characters starting with O.
        /// </summary>
        public static readonly string ST_ON_SLEEP = "OSLP";
        public static readonly string ST_ON_RESUME = "ORES";
        public static readonly string ST_ON_LOGIN = "OLGN";
        public static readonly string ST_ON_CHECK_SERVER = "OCHS";
        public static readonly string ST_ON_SYNC_STATISTICS = "OSST";

        /// <summary>
        /// Inactivation validation codes: the customer type code followed by "INACCUST".
        /// </summary>
        public static readonly string VAL_BAJACLIENTE_DCTR = "DCTRINACCUST";
        public static readonly string VAL_BAJACLIENTE_INST = "INSTINACCUST";
        public static readonly string VAL_BAJACLIENTE_PHAR = "PHARINACCUST";
        public static readonly string VAL_BAJACLIENTE_NPRE = "NPREINACCUST";
        public static readonly string VAL_BAJACLIENTE_DIST = "DISTINACCUST";

        /// <summary>
        /// A plain static int, so it can be retuned at run time but cannot hold a fractional value.
        /// </summary>
        public static int DistanceFilter = 5; //en metros
        /// <summary>
        /// Also a plain static int; values below one whole unit cannot be expressed.
        /// </summary>
        public static int AndroidGetLocationTime = 2; //segundos

        /// <summary>
        /// Name change codes: type code, "UPDN" and a digit. DCTR and NPRE have digits 1 to 4, INST
        /// has only 1, and PHAR and DIST get their second-name code further down.
        /// </summary>
        public static readonly string VAL_CAMBIONOMBRE_DCTR = "DCTRUPDN1";
        public static readonly string VAL_CAMBIOSEGUNDONOMBRE_DCTR = "DCTRUPDN2";
        public static readonly string VAL_CAMBIOAPPATERNO_DCTR = "DCTRUPDN3";
        public static readonly string VAL_CAMBIOAPMATERNO_DCTR = "DCTRUPDN4";
        public static readonly string VAL_CAMBIONOMBRE_INST = "INSTUPDN1";
        public static readonly string VAL_CAMBIONOMBRE_PHAR = "PHARUPDN1";
        public static readonly string VAL_CAMBIONOMBRE_NPRE = "NPREUPDN1";
        public static readonly string VAL_CAMBIOSEGUNDONOMBRE_NPRE = "NPREUPDN2";
        public static readonly string VAL_CAMBIOAPPATERNO_NPRE = "NPREUPDN3";
        public static readonly string VAL_CAMBIOAPMATERNO_NPRE = "NPREUPDN4";
        public static readonly string VAL_CAMBIONOMBRE_DIST = "DISTUPDN1";
        /// <summary>
        /// Licence change codes exist only for DCTR and NPRE: LIC, LIC2 and LIC3.
        /// </summary>
        public static readonly string VAL_CAMBIOCEDULA_DCTR = "DCTRUPDLIC";
        public static readonly string VAL_CAMBIOCEDULA_NPRE = "NPREUPDLIC";
        public static readonly string VAL_CAMBIOCEDULA2_DCTR = "DCTRUPDLIC2";
        public static readonly string VAL_CAMBIOCEDULA2_NPRE = "NPREUPDLIC2";
        public static readonly string VAL_CAMBIOCEDULA3_DCTR = "DCTRUPDLIC3";
        public static readonly string VAL_CAMBIOCEDULA3_NPRE = "NPREUPDLIC3";
        /// <summary>
        /// Frequency change codes exist for all five customer kinds.
        /// </summary>
        public static readonly string VAL_CAMBIOFRECUENCIA_DCTR = "DCTRUPDFREC";
        public static readonly string VAL_CAMBIOFRECUENCIA_INST = "INSTUPDFREC";
        public static readonly string VAL_CAMBIOFRECUENCIA_PHAR = "PHARUPDFREC";
        public static readonly string VAL_CAMBIOFRECUENCIA_NPRE = "NPREUPDFREC";
        public static readonly string VAL_CAMBIOFRECUENCIA_DIST = "DISTUPDFREC";
        /// <summary>
        /// Address change codes for all five kinds, each the type code followed by "UPDADD".
        /// </summary>
        public static readonly string VAL_CAMBIODIRECCION_DCTR = "DCTRUPDADD";
        public static readonly string VAL_CAMBIODIRECCION_PHAR = "PHARUPDADD";
        public static readonly string VAL_CAMBIODIRECCION_INST = "INSTUPDADD";
        public static readonly string VAL_CAMBIODIRECCION_NPRE = "NPREUPDADD";
        public static readonly string VAL_CAMBIODIRECCION_DIST = "DISTUPDADD";
        /// <summary>
        /// Parameter change codes for all five kinds, each the type code followed by "UPDPAR".
        /// </summary>
        public static readonly string VAL_CAMBIOPARAMETRO_DCTR = "DCTRUPDPAR";
        public static readonly string VAL_CAMBIOPARAMETRO_PHAR = "PHARUPDPAR";
        public static readonly string VAL_CAMBIOPARAMETRO_INST = "INSTUPDPAR";
        public static readonly string VAL_CAMBIOPARAMETRO_NPRE = "NPREUPDPAR";
        public static readonly string VAL_CAMBIOPARAMETRO_DIST = "DISTUPDPAR";
        /// <summary>
        /// Audience change codes for all five kinds, each the type code followed by "UPDAUD".
        /// </summary>
        public static readonly string VAL_CAMBIOAUDIENCIA_DCTR = "DCTRUPDAUD";
        public static readonly string VAL_CAMBIOAUDIENCIA_PHAR = "PHARUPDAUD";
        public static readonly string VAL_CAMBIOAUDIENCIA_INST = "INSTUPDAUD";
        public static readonly string VAL_CAMBIOAUDIENCIA_NPRE = "NPREUPDAUD";
        public static readonly string VAL_CAMBIOAUDIENCIA_DIST = "DISTUPDAUD";
        /// <summary>
        /// Marketing change codes for all five kinds, each the type code followed by "UPDMRK".
        /// </summary>
        public static readonly string VAL_CAMBIOMARKETING_DCTR = "DCTRUPDMRK";
        public static readonly string VAL_CAMBIOMARKETING_INST = "INSTUPDMRK";
        public static readonly string VAL_CAMBIOMARKETING_PHAR = "PHARUPDMRK";
        public static readonly string VAL_CAMBIOMARKETING_NPRE = "NPREUPDMRK";
        public static readonly string VAL_CAMBIOMARKETING_DIST = "DISTUPDMRK";
        /// <summary>
        /// Call plan change codes end in "UPDAUTMPLN"; the inactivation counterparts further down
        /// end in "INACAUTMPLN".
        /// </summary>
        public static readonly string VAL_CAMBIOPLANLLAMADA_DCTR = "DCTRUPDAUTMPLN";
        public static readonly string VAL_CAMBIOPLANLLAMADA_PHAR = "PHARUPDAUTMPLN";
        public static readonly string VAL_CAMBIOPLANLLAMADA_INST = "INSTUPDAUTMPLN";
        public static readonly string VAL_CAMBIOPLANLLAMADA_NPRE = "NPREUPDAUTMPLN";
        public static readonly string VAL_CAMBIOPLANLLAMADA_DIST = "DISTUPDAUTMPLN";
        /// <summary>
        /// Specialty, subspecialty, style and birth date change codes exist only for NPRE and DCTR.
        /// </summary>
        public static readonly string VAL_CAMBIOESPECIALIDAD_NPRE = "NPREUPDESP";
        public static readonly string VAL_CAMBIOESPECIALIDAD_DCTR = "DCTRUPDESP";
        public static readonly string VAL_CAMBIOSUBESPECIALIDAD_NPRE = "NPREUPDSUBESP";
        public static readonly string VAL_CAMBIOSUBESPECIALIDAD_DCTR = "DCTRUPDSUBESP";
        public static readonly string VAL_CAMBIOESTILO_NPRE = "NPREUPDESTILO";
        public static readonly string VAL_CAMBIOESTILO_DCTR = "DCTRUPDESTILO";
        public static readonly string VAL_CAMBIOFECHANAC_NPRE = "NPREUPDBIRTH";
        public static readonly string VAL_CAMBIOFECHANAC_DCTR = "DCTRUPDBIRTH";
        /// <summary>
        /// Mail change codes exist for all five kinds.
        /// </summary>
        public static readonly string VAL_CAMBIOSMMAIL_DCTR = "DCTRUPDMAIL";
        public static readonly string VAL_CAMBIOSMMAIL_NPRE = "NPREUPDMAIL";
        public static readonly string VAL_CAMBIOSMMAIL_INST = "INSTUPDMAIL";
        public static readonly string VAL_CAMBIOSMMAIL_PHAR = "PHARUPDMAIL";
        public static readonly string VAL_CAMBIOSMMAIL_DIST = "DISTUPDMAIL";
        /// <summary>
        /// RFC change codes exist only for INST, PHAR and DIST.
        /// </summary>
        public static readonly string VAL_CAMBIORFC_INST = "INSTUPDRFC";
        public static readonly string VAL_CAMBIORFC_PHAR = "PHARUPDRFC";
        public static readonly string VAL_CAMBIORFC_DIST = "DISTUPDRFC";

        /// <summary>
        /// Parameter add and inactivation codes: type code plus "NEWPAR" or "INACPAR".
        /// </summary>
        public static readonly string VAL_ALTAPARAMETRO_DCTR = "DCTRNEWPAR";
        public static readonly string VAL_ALTAPARAMETRO_PHAR = "PHARNEWPAR";
        public static readonly string VAL_ALTAPARAMETRO_INST = "INSTNEWPAR";
        public static readonly string VAL_ALTAPARAMETRO_NPRE = "NPRENEWPAR";
        public static readonly string VAL_ALTAPARAMETRO_DIST = "DISTNEWPAR";

        public static readonly string VAL_BAJAPARAMETRO_DCTR = "DCTRINACPAR";
        public static readonly string VAL_BAJAPARAMETRO_PHAR = "PHARINACPAR";
        public static readonly string VAL_BAJAPARAMETRO_INST = "INSTINACPAR";
        public static readonly string VAL_BAJAPARAMETRO_NPRE = "NPREINACPAR";
        public static readonly string VAL_BAJAPARAMETRO_DIST = "DISTINACPAR";

        /// <summary>
        /// Although grouped as additions, these values end in "UPDNEW", not "NEWCUST" or "NEWPAR".
        /// </summary>
        public static readonly string VAL_ALTAPLANEACION_DCTR = "DCTRUPDNEW";
        public static readonly string VAL_ALTAPLANEACION_PHAR = "PHARUPDNEW";
        public static readonly string VAL_ALTAPLANEACION_INST = "INSTUPDNEW";
        public static readonly string VAL_ALTAPLANEACION_NPRE = "NPREUPDNEW";
        public static readonly string VAL_ALTAPLANEACION_DIST = "DISTUPDNEW";

        /// <summary>
        /// Inactivation codes for the automatic plan, pairing with the "UPDAUTMPLN" codes above.
        /// </summary>
        public static readonly string VAL_BAJAPLANEACION_DCTR = "DCTRINACAUTMPLN";
        public static readonly string VAL_BAJAPLANEACION_PHAR = "PHARINACAUTMPLN";
        public static readonly string VAL_BAJAPLANEACION_INST = "INSTINACAUTMPLN";
        public static readonly string VAL_BAJAPLANEACION_NPRE = "NPREINACAUTMPLN";
        public static readonly string VAL_BAJAPLANEACION_DIST = "DISTINACAUTMPLN";

        /// <summary>
        /// Business name change codes, only for PHAR and DIST.
        /// </summary>
        public static readonly string VAL_CAMBIORAZONSOCIAL_PHAR = "PHARUPDRSOC";
        public static readonly string VAL_CAMBIORAZONSOCIAL_DIST = "DISTUPDRSOC";

        /// <summary>
        /// Two apply modes, STRD and AUTO; the second has the same text as STATUS_AUTO.
        /// </summary>
        public static readonly string VAL_APPLY_STANDARD = "STRD";
        public static readonly string VAL_APPLY_AUTO = "AUTO";

        /// <summary>
        /// Second-name change codes for PHAR and DIST, declared apart from the other name codes.
        /// </summary>
        public static readonly string VAL_CAMBIOSEGUNDONOMBRE_PHAR = "PHARUPDN2";
        public static readonly string VAL_CAMBIOSEGUNDONOMBRE_DIST = "DISTUPDN2";

        /// <summary>
        /// Type and subtype change codes use "UPTY" and "UPSUBTY", without the D found in most
        /// change codes, so they do not contain "UPD".
        /// </summary>
        public static readonly string VAL_CAMBIOTIPO_PHAR = "PHARUPTY";
        public static readonly string VAL_CAMBIOTIPO_DIST = "DISTUPTY";
        public static readonly string VAL_CAMBIOTIPO_INST = "INSTUPTY";

        public static readonly string VAL_CAMBIOSUBTIPO_PHAR = "PHARUPSUBTY";
        public static readonly string VAL_CAMBIOSUBTIPO_DIST = "DISTUPSUBTY";
        public static readonly string VAL_CAMBIOSUBTIPO_INST = "INSTUPSUBTY";

        /// <summary>
        /// Company and URL change codes likewise use "UP" without the D, for PHAR, DIST and INST.
        /// </summary>
        public static readonly string VAL_CAMBIOCOMPANY_PHAR = "PHARUPCOM";
        public static readonly string VAL_CAMBIOCOMPANY_DIST = "DISTUPCOM";
        public static readonly string VAL_CAMBIOCOMPANY_INST = "INSTUPCOM";

        public static readonly string VAL_CAMBIOURL_PHAR = "PHARUPURL";
        public static readonly string VAL_CAMBIOURL_DIST = "DISTUPURL";
        public static readonly string VAL_CAMBIOURL_INST = "INSTUPURL";

        /// <summary>
        /// Flag change codes: type code, "UPFLG" and a number from 1 to 10 for each of the five
        /// kinds. "DCTRUPFLG1" is a prefix of "DCTRUPFLG10", so a StartsWith check for flag 1 also
        /// matches flag 10; only an exact comparison separates them.
        /// </summary>
        public static readonly string VAL_CAMBIOFLAG1_DCTR = "DCTRUPFLG1";
        public static readonly string VAL_CAMBIOFLAG2_DCTR = "DCTRUPFLG2";
        public static readonly string VAL_CAMBIOFLAG3_DCTR = "DCTRUPFLG3";
        public static readonly string VAL_CAMBIOFLAG4_DCTR = "DCTRUPFLG4";
        public static readonly string VAL_CAMBIOFLAG5_DCTR = "DCTRUPFLG5";
        public static readonly string VAL_CAMBIOFLAG6_DCTR = "DCTRUPFLG6";
        public static readonly string VAL_CAMBIOFLAG7_DCTR = "DCTRUPFLG7";
        public static readonly string VAL_CAMBIOFLAG8_DCTR = "DCTRUPFLG8";
        public static readonly string VAL_CAMBIOFLAG9_DCTR = "DCTRUPFLG9";
        public static readonly string VAL_CAMBIOFLAG10_DCTR = "DCTRUPFLG10";
        public static readonly string VAL_CAMBIOFLAG1_INST = "INSTUPFLG1";
        public static readonly string VAL_CAMBIOFLAG2_INST = "INSTUPFLG2";
        public static readonly string VAL_CAMBIOFLAG3_INST = "INSTUPFLG3";
        public static readonly string VAL_CAMBIOFLAG4_INST = "INSTUPFLG4";
        public static readonly string VAL_CAMBIOFLAG5_INST = "INSTUPFLG5";
        public static readonly string VAL_CAMBIOFLAG6_INST = "INSTUPFLG6";
        public static readonly string VAL_CAMBIOFLAG7_INST = "INSTUPFLG7";
        public static readonly string VAL_CAMBIOFLAG8_INST = "INSTUPFLG8";
        public static readonly string VAL_CAMBIOFLAG9_INST = "INSTUPFLG9";
        public static readonly string VAL_CAMBIOFLAG10_INST = "INSTUPFLG10";
        public static readonly string VAL_CAMBIOFLAG1_PHAR = "PHARUPFLG1";
        public static readonly string VAL_CAMBIOFLAG2_PHAR = "PHARUPFLG2";
        public static readonly string VAL_CAMBIOFLAG3_PHAR = "PHARUPFLG3";
        public static readonly string VAL_CAMBIOFLAG4_PHAR = "PHARUPFLG4";
        public static readonly string VAL_CAMBIOFLAG5_PHAR = "PHARUPFLG5";
        public static readonly string VAL_CAMBIOFLAG6_PHAR = "PHARUPFLG6";
        public static readonly string VAL_CAMBIOFLAG7_PHAR = "PHARUPFLG7";
        public static readonly string VAL_CAMBIOFLAG8_PHAR = "PHARUPFLG8";
        public static readonly string VAL_CAMBIOFLAG9_PHAR = "PHARUPFLG9";
        public static readonly string VAL_CAMBIOFLAG10_PHAR = "PHARUPFLG10";
        public static readonly string VAL_CAMBIOFLAG1_DIST = "DISTUPFLG1";
        public static readonly string VAL_CAMBIOFLAG2_DIST = "DISTUPFLG2";
        public static readonly string VAL_CAMBIOFLAG3_DIST = "DISTUPFLG3";
        public static readonly string VAL_CAMBIOFLAG4_DIST = "DISTUPFLG4";
        public static readonly string VAL_CAMBIOFLAG5_DIST = "DISTUPFLG5";
        public static readonly string VAL_CAMBIOFLAG6_DIST = "DISTUPFLG6";
        public static readonly string VAL_CAMBIOFLAG7_DIST = "DISTUPFLG7";
        public static readonly string VAL_CAMBIOFLAG8_DIST = "DISTUPFLG8";
        public static readonly string VAL_CAMBIOFLAG9_DIST = "DISTUPFLG9";
        public static readonly string VAL_CAMBIOFLAG10_DIST = "DISTUPFLG10";
        public static readonly string VAL_CAMBIOFLAG1_NPRE = "NPREUPFLG1";
        public static readonly string VAL_CAMBIOFLAG2_NPRE = "NPREUPFLG2";
        public static readonly string VAL_CAMBIOFLAG3_NPRE = "NPREUPFLG3";
        public static readonly string VAL_CAMBIOFLAG4_NPRE = "NPREUPFLG4";
        public static readonly string VAL_CAMBIOFLAG5_NPRE = "NPREUPFLG5";
        public static readonly string VAL_CAMBIOFLAG6_NPRE = "NPREUPFLG6";
        public static readonly string VAL_CAMBIOFLAG7_NPRE = "NPREUPFLG7";
        public static readonly string VAL_CAMBIOFLAG8_NPRE = "NPREUPFLG8";
        public static readonly string VAL_CAMBIOFLAG9_NPRE = "NPREUPFLG9";
        public static readonly string VAL_CAMBIOFLAG10_NPRE = "NPREUPFLG10";

        public static readonly string CUSTOMER_GRAL = "GRAL";//SUBTIPO DE CLIENTE GENERAL

        /// <summary>
        /// Posting templates, mutable like the pull templates above and filled the same way through
        /// {0}.
        /// </summary>
        public static string UrlPostEvent = "https://www.dramevik.example/KangarooSync{0}/api/Events/PostEvent";
        public static string UrlPostCustomer = "https://www.dramevik.example/KangarooSync{0}/api/Customers/PostCustomer";
        public static string UrlPostEventStatus = "https://www.dramevik.example/KangarooSync{0}/api/Events/PostEventStatus";
        public static string UrlPostSample = "https://www.dramevik.example/KangarooSync{0}/api/Shipment/PostSample";
        public static string UrlPostMaterial = "https://www.dramevik.example/KangarooSync{0}/api/Shipment/PostMaterial"; 
        public static string UrlPostUser = "https://www.dramevik.example/KangarooSync{0}/api/User/PostUser";
        public static string UrlPostReadMessage = "https://www.dramevik.example/KangarooSync{0}/api/User/PostReadMessage";
        public static string UrlPostActivity = "https://www.dramevik.example/KangarooSync{0}/api/Activity/PostActivity";
        public static string UrlPostGps = "https://www.dramevik.example/KangarooSync{0}/api/Gps/Post";
        public static string UrlPostCustomerNote = "https://www.dramevik.example/KangarooSync{0}/api/Customer/PostNote";
        public static string UrlPostEventNoteClarification = "https://www.dramevik.example/KangarooSync{0}/api/Events/PostEventClarificationNote";
        /// <summary>
        /// Takes two arguments for two path segments and ends with a slash, so a name appended
        /// after formatting becomes a third segment.
        /// </summary>
        public static string UrlCrmImage = "https://www.dramevik.example/DrameVik/{0}/{1}/";
        public static string UrlPostCustomerContactLog = "https://www.dramevik.example/KangarooSync{0}/api/Customers/PostCCLog";
        public static string UrlPostCustomerRelation = "https://www.dramevik.example/KangarooSync{0}/api/Customers/PostRelation";
        public static string UrlGetSearchCustomer = "https://www.dramevik.example/KangarooSync{0}/api/Customers/Search";
        public static string UrlGetSearchCustomerOnline = "https://www.dramevik.example/KangarooSync{0}/api/Customers/SearchOnline";
        public static string UrlGetCustomerById = "https://www.dramevik.example/KangarooSync{0}/api/Customers/GetById";
        public static string UrlPostCustomerPoliticalMap = "https://www.dramevik.example/KangarooSync{0}/api/Customers/PostCMap";
        public static string UrlPostCustomerInOut = "https://www.dramevik.example/KangarooSync{0}/api/Customers/PostInOut";
        public static string UrlPostSurvey = "https://www.dramevik.example/KangarooSync{0}/api/Customers/PostSurvey";
        public static string UrlPostToDoModule = "https://www.dramevik.example/KangarooSync{0}/api/Customers/PostToDo";
        /// <summary>
        /// Has no format slot and a fixed 0 in the path, so string.Format returns it unchanged
        /// whatever argument is passed.
        /// </summary>
        public static string UrlPostBeginSync = "https://www.dramevik.example/KangarooSync0/api/User/PostBeginSync";
        /// <summary>
        /// Statistics templates need two arguments: {0} in the path and {1} as the TerritoryId
        /// query value, which string.Format inserts without encoding; one argument alone throws
        /// FormatException.
        /// </summary>
        public static string UrlGetStatistic1 = "https://www.dramevik.example/KangarooSync{0}/api/Statistics/GetEventKPI?TerritoryId={1}";
        public static string UrlGetcoberturaByCategoria = "https://www.dramevik.example/KangarooSync{0}/api/Statistics/GetCobCategory?TerritoryId={1}";
        public static string UrlGetCoberturaClientes = "https://www.dramevik.example/KangarooSync{0}/api/Statistics/GetCobCustomer?TerritoryId={1}";
        /// <summary>
        /// The event virtual call endpoint, with a single {0} slot like most templates here.
        /// </summary>
        public static string UrlPostEventVirtualCall = "https://www.dramevik.example/KangarooSync{0}/api/EventVirtual/Postvc";

        /// <summary>
        /// Screen component kind codes; CRM_BUTTON has three letters, the rest four.
        /// </summary>
        public static readonly string CRM_FIELD = "FILD";
        public static readonly string CRM_SECTION = "SECT";
        public static readonly string CRM_FILTER_FIELD = "FILT";
        public static readonly string CRM_BUTTON = "BTN";
        public static readonly string CRM_EVENT = "EVNT";
        /// <summary>
        /// The last-inventory label code, kept with the component kinds above.
        /// </summary>
        public static readonly string CRM_LAST_INVENTORY_LBL = "LINVLBL";

        /// <summary>
        /// The label type code, three letters.
        /// </summary>
        public static readonly string CRM_TYPE_LBL = "LBL";

        /// <summary>
        /// Customer detail section codes, all starting with "CS" except the top-level CUST.
        /// </summary>
        public static readonly string CRM_CUSTOMER_DETAIL_SECTION = "CUST";
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES = "CSGRAL";
        public static readonly string CRM_CUSTOMER_DETAIL_PARAMETROS = "CSPARM";
        public static readonly string CRM_CUSTOMER_DETAIL_RC = "CSRCI";
        public static readonly string CRM_CUSTOMER_DETAIL_DIRECCIONES = "CSADDR";
        public static readonly string CRM_CUSTOMER_DETAIL_TELEFONOS = "CSPHON";
        public static readonly string CRM_CUSTOMER_DETAIL_PLAN = "CSPLAN";
        public static readonly string CRM_CUSTOMER_DETAIL_HORARIOS = "CSHOUR";
        public static readonly string CRM_CUSTOMER_DETAIL_FLAGS = "CSFLAG";
        public static readonly string CRM_CUSTOMER_DETAIL_DIRPRINCIPAL = "CSADR";
        public static readonly string CRM_CUSTOMER_DETAIL_NOTES = "CSNOTE";

        /// <summary>
        /// Customer detail field codes, mostly "Cust" followed by a short name; Fullname and the
        /// CLicen codes do not start with "Cust".
        /// </summary>
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_ID = "CustId";
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_Status = "CustStatus";
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_Cat = "CustCat";
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_Subespecialidad = "CustSubSp";
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_Social = "CustSocial";
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_Marketing = "CustMark";
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_FechaNac = "CustBirth";
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_Genero = "CustGend";
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_Licencia1 = "CustLicens";
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_Licencia2 = "CLicen2";
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_Licencia3 = "CLicen3";
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_fullname = "Fullname";
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_Name1 = "CustName1";
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_Name2 = "CustName2";
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_Name3 = "CustName3";
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_Name4 = "CustName4";
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_Especialidad = "CustSpec";
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_Email = "CustEmail";
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_RazonSocial = "CustRSoc";
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_Tipo = "CustType";
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_Subtipo = "CustSubTy";
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_Compania = "CustComp";
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_Rfc = "CustRfc";
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_Url = "CustUrl";
        // The same fields under the names CustomerDetailViewModel reads them by (their codes).
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustId = CRM_CUSTOMER_DETAIL_DATOSGENERALES_ID;
        /// <summary>
        /// These copies are static readonly fields initialized from fields declared above them.
        /// Static field initializers run in textual order, so moving this block above its sources
        /// would leave the copies null. CustStatus and CustStat both copy Status, CustSp yields
        /// "CustSpec", and Name3, Name4 and fullname have no copy.
        /// </summary>
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustStatus = CRM_CUSTOMER_DETAIL_DATOSGENERALES_Status;
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustStat = CRM_CUSTOMER_DETAIL_DATOSGENERALES_Status;
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustCat = CRM_CUSTOMER_DETAIL_DATOSGENERALES_Cat;
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustSp = CRM_CUSTOMER_DETAIL_DATOSGENERALES_Especialidad;
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustSubSp = CRM_CUSTOMER_DETAIL_DATOSGENERALES_Subespecialidad;
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustSocial = CRM_CUSTOMER_DETAIL_DATOSGENERALES_Social;
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustMark = CRM_CUSTOMER_DETAIL_DATOSGENERALES_Marketing;
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustBirth = CRM_CUSTOMER_DETAIL_DATOSGENERALES_FechaNac;
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustGend = CRM_CUSTOMER_DETAIL_DATOSGENERALES_Genero;
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustLicens = CRM_CUSTOMER_DETAIL_DATOSGENERALES_Licencia1;
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_CLicen2 = CRM_CUSTOMER_DETAIL_DATOSGENERALES_Licencia2;
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_CLicen3 = CRM_CUSTOMER_DETAIL_DATOSGENERALES_Licencia3;
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustEmail = CRM_CUSTOMER_DETAIL_DATOSGENERALES_Email;
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustName1 = CRM_CUSTOMER_DETAIL_DATOSGENERALES_Name1;
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustName2 = CRM_CUSTOMER_DETAIL_DATOSGENERALES_Name2;
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustRSoc = CRM_CUSTOMER_DETAIL_DATOSGENERALES_RazonSocial;
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustType = CRM_CUSTOMER_DETAIL_DATOSGENERALES_Tipo;
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustSubTy = CRM_CUSTOMER_DETAIL_DATOSGENERALES_Subtipo;
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustComp = CRM_CUSTOMER_DETAIL_DATOSGENERALES_Compania;
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustRfc = CRM_CUSTOMER_DETAIL_DATOSGENERALES_Rfc;
        public static readonly string CRM_CUSTOMER_DETAIL_DATOSGENERALES_CustUrl = CRM_CUSTOMER_DETAIL_DATOSGENERALES_Url;
        /// <summary>
        /// The all-types selector, ALL.
        /// </summary>
        public static readonly string CUSTOMER_TYPE_ALL = "ALL";
        /// <summary>
        /// The button label key for event registration.
        /// </summary>
        public static readonly string CRM_EVENT_REGISTER_LblBoton = "LblBoton";

        /// <summary>
        /// Field codes inside the RC section of customer detail.
        /// </summary>
        public static readonly string CRM_CUSTOMER_DETAIL_RC_Frecuencia = "CPFREC";
        public static readonly string CRM_CUSTOMER_DETAIL_RC_PromoSpecialty = "CPROMSP";

        /// <summary>
        /// Event register section codes. "EVSMP2" and "EVPRO2" extend "EVSMP" and "EVPRO", so
        /// prefix checks on the shorter codes also match the longer ones.
        /// </summary>
        public static readonly string CRM_EVENT_REGISTER_SECTION = "EVREG";
        public static readonly string CRM_EXPRESS_EVENT_REGISTER_SECTION = "EXREG";
        public static readonly string CRM_EVENT_REGISTER_INFO = "EVINF";
        public static readonly string CRM_EVENT_REGISTER_PROMO = "EVPRO";
        public static readonly string CRM_EVENT_REGISTER_SAMPLES = "EVSMP";
        public static readonly string CRM_EVENT_REGISTER_SAMPLES_MANUAL = "EVSMP2";
        public static readonly string CRM_EVENT_REGISTER_PROMO2 = "EVPRO2";
        public static readonly string CRM_EVENT_REGISTER_VIRTUAL_CALL = "EVVIR";
        public static readonly string CRM_EVENT_REGISTER_MATERIAL = "EVMAT";
        public static readonly string CRM_EVENT_REGISTER_SIGNATURE = "EVSGN";
        public static readonly string CRM_EVENT_REGISTER_NOTES = "EVNOT";
        public static readonly string CRM_EVENT_REGISTER_EVENVEMAIL = "EVREG";
        /// <summary>
        /// Same text as CRM_INVENTORY_SECTION, so either name matches a stored "EVINV".
        /// </summary>
        public static readonly string CRM_EVENT_REGISTER_INVENT = "EVINV";
        public static readonly string CRM_EVENT_REGISTER_PHOTO = "EVPHT";

        /// <summary>
        /// Event register info field codes; the numbered pairs differ only in their final digit.
        /// </summary>
        public static readonly string CRM_EVENT_REGISTER_INFO_COM1 = "EvComm1";
        public static readonly string CRM_EVENT_REGISTER_INFO_COM2 = "EvComm2";
        public static readonly string CRM_EVENT_REGISTER_INFO_OBJ1 = "EvObj1";
        public static readonly string CRM_EVENT_REGISTER_INFO_OBJ2 = "EvObj2";
        public static readonly string CRM_EVENT_REGISTER_INFO_DATE = "EvRDate";
        public static readonly string CRM_EVENT_REGISTER_INFO_HOUR = "EvRHour";
        public static readonly string CRM_EVENT_REGISTER_INFO_ACO1 = "EvAcco1";
        public static readonly string CRM_EVENT_REGISTER_INFO_ACO2 = "EvAcco2";
        public static readonly string CRM_EVENT_REGISTER_INFO_DURATION = "EvDurat";
        public static readonly string CRM_EVENT_REGISTER_TYPE = "EvRegTy";
        public static readonly string CRM_EVENT_CONTACT_IN = "EvContIn";

        /// <summary>
        /// Extra field codes used with virtual registration, plus a third accompaniment field,
        /// EvAcco3.
        /// </summary>
        public static readonly string CRM_EVENT_REGISTER_INFO_MANUAL_DURATION = "EvDurVirt";
        public static readonly string CRM_EVENT_REGISTER_INFO_VIRT_COM = "EvCommVirt";
        public static readonly string CRM_EVENT_REGISTER_INFO_VIRT_OBJ = "EvObjVirt";
        public static readonly string CRM_EVENT_REGISTER_INFO_ACO3 = "EvAcco3";

        /// <summary>
        /// Event detail section code with its non-visit and clarification field codes.
        /// </summary>
        public static readonly string CRM_EVENT_DETAILS_SECTION = "EVDET";
        public static readonly string CRM_EVENT_DETAILS_INFO_NVIS1 = "EvNonV1";
        public static readonly string CRM_EVENT_DETAILS_INFO_NVISRAZON = "EvNVRaz";
        public static readonly string CRM_EVENT_DETAILS_INFO_NVISDate = "EvNonVD";
        public static readonly string CRM_EVENT_DETAILS_NOTES_CLARIFICATION = "EVNOTAC";

        /// <summary>
        /// "EvMulti" is a prefix of "EvMulti1", so a StartsWith check on the first matches both.
        /// </summary>
        public static readonly string CRM_EVENT_REGISTER_MULTIPLE = "EvMulti";
        public static readonly string CRM_EVENT_REGISTER_MULTIPLE_DCTR_CONTACT = "EvMulti1";
        public static readonly string CRM_EVENT_REGISTER_ACOMPANIADO = "EVACOP";

        /// <summary>
        /// Flag field keys "CExterno" plus 1 to 10; as with the flag change codes, "CExterno1" is a
        /// prefix of "CExterno10".
        /// </summary>
        public static readonly string CRM_CUSTOMER_DETAIL_FLAG1 = "CExterno1";
        public static readonly string CRM_CUSTOMER_DETAIL_FLAG2 = "CExterno2";
        public static readonly string CRM_CUSTOMER_DETAIL_FLAG3 = "CExterno3";
        public static readonly string CRM_CUSTOMER_DETAIL_FLAG4 = "CExterno4";
        public static readonly string CRM_CUSTOMER_DETAIL_FLAG5 = "CExterno5";
        public static readonly string CRM_CUSTOMER_DETAIL_FLAG6 = "CExterno6";
        public static readonly string CRM_CUSTOMER_DETAIL_FLAG7 = "CExterno7";
        public static readonly string CRM_CUSTOMER_DETAIL_FLAG8 = "CExterno8";
        public static readonly string CRM_CUSTOMER_DETAIL_FLAG9 = "CExterno9";
        public static readonly string CRM_CUSTOMER_DETAIL_FLAG10 = "CExterno10";


        /// <summary>
        /// Filter group codes for dates, types and specialties.
        /// </summary>
        public static readonly string CRM_EVENT_FILTER_DATES = "EVLTFFEC";
        public static readonly string CRM_EVENT_FILTER_TYPES = "EVLTFTY";
        public static readonly string CRM_EVENT_FILTER_SPECIALTIES = "EVLTFSP";

        /// <summary>
        /// Filter option codes. Several are "EV" plus an event status code: NVIS gives EVNVIS, PROG
        /// gives EVPROG, CLSD gives EVCLSD and VFNS gives EVVFNS.
        /// </summary>
        public static readonly string CRM_EVENT_FILTER_FECHAPLAN = "EVPLAN";
        public static readonly string CRM_EVENT_FILTER_FECHAREG = "EVREG";
        public static readonly string CRM_EVENT_FILTER_FECHANA = "EVNA";
        public static readonly string CRM_EVENT_FILTER_NOVISTADO = "EVNVIS";
        public static readonly string CRM_EVENT_FILTER_ENPROGESO = "EVPROG";
        public static readonly string CRM_EVENT_FILTER_EXPRESS = "EVEXPR";
        public static readonly string CRM_EVENT_FILTER_VAP = "EVVAP";
        public static readonly string CRM_EVENT_FILTER_VP = "EVVP";
        public static readonly string CRM_EVENT_FILTER_VIRTUAL = "EVVR";
        public static readonly string CRM_EVENT_FILTER_CLOSED = "EVCLSD";
        public static readonly string CRM_EVENT_FILTER_VIRTUAL_FINISHED = "EVVFNS";

        /// <summary>
        /// Further filter option codes, each "EV" followed by a short tag.
        /// </summary>
        public static readonly string CRM_EVENT_FILTER_SPECIALTY1 = "EVSPE";
        public static readonly string CRM_EVENT_FILTER_TARGET = "EVTGT";
        public static readonly string CRM_EVENT_FILTER_FREC = "EVFREC";
        public static readonly string CRM_EVENT_FILTER_MKT = "EVMKT";
        public static readonly string CRM_EVENT_FILTER_CATEGORY = "EVTCAT";
        public static readonly string CRM_EVENT_FILTER_RX = "EVTRX";
        public static readonly string CRM_EVENT_FILTER_FLAGS = "EVFLG";
        public static readonly string CRM_EVENT_FILTER_CONTACTO = "EVCONT";

        /// <summary>
        /// Inventory section code and the key for the no-inventory case.
        /// </summary>
        public static readonly string CRM_INVENTORY_SECTION = "EVINV";
        public static readonly string CRM_INVENTORY_WITHOUT = "WithoutI";

        /// <summary>
        /// Notification type codes.
        /// </summary>
        public static readonly string NOTIFY_EVENT_PROGRESS = "EVPROG";
        public static readonly string NOTIFY_STATUS_SEND = "NSEND";
        public static readonly string NOTIFY_SAMPLES_RECEIPT = "NSAMRECE";
        public static readonly string NOTIFY_EVENT_LAST_DAY = "NEVLAST";
        public static readonly string NOTIFY_EVENT_CURRENT_DAY = "NEVLAST";
        public static readonly string NOTIFY_EVENT_NEW_MESSAGES = "NNMESG";
        public static readonly string NOTIFY_EXTRA_ACTIVITY_STATUS = "NACACPT";
        public static readonly string NOTIFY_VALIDATION_STATUS = "NVALACPT";

        /// <summary>
        /// Notification codes for the 24-hour sync and to-do activities.
        /// </summary>
        public static readonly string NOTIFY_24_HOUR_SYNC = "N24SYNC";
        public static readonly string NOTIFY_TODO_ACTIVITIES = "NTDACT";

        /// <summary>
        /// Session keys for editing an event or a customer.
        /// </summary>
        public static readonly string SESION_EDIT_EVENT = "SEEVNT";
        public static readonly string SESION_EDIT_CUSTOMER = "SECUST";

        /// <summary>
        /// A const code, so its value is copied into each compiled caller and changing it requires
        /// recompiling those callers.
        /// </summary>
        public const string KANGAROO_VIRTUAL_CALL = "KGVC";

        //Indica la duración en milisegundos del Toast
        public static int ToastDuration = 2500;
    }
}
