/*
 * Holds a flat set of named string constants in the 36-character hyphenated GUID format, with no
 * code that reads, stores or changes them. Other code refers to them by name, for example
 * Rules.CALL_WEEK, and compares or looks up the values itself. The names fall into groups, such as
 * MANDATORY_ and CUSTOMER_EDIT_, and sets that share the five suffixes PHAR, INST, DIST, NPRE and
 * DCTR. Several names share one value, so a value seen at run time cannot always be mapped back to
 * a single name.
 */
namespace DrameVik
{
    /// <summary>
    /// The class is not declared static, but every member is const and is reached through the type
    /// name. C# copies const values into each assembly that uses them at compile time, so changing
    /// a value here needs those assemblies rebuilt.
    /// </summary>
    public class Rules
	{
		//CONSTANTS
		public const string CYCLE_MODEL = "127e2b1d-1198-4f62-99f3-a5c73588ac3d";
		/// <summary>
		/// All values are lowercase. The == operator on strings is ordinal and case-sensitive, so
		/// it would not match the same GUID written in uppercase, while comparing parsed Guid
		/// values would.
		/// </summary>
		public const string CALL_WEEK = "6b84c92c-ead6-4e51-977b-a737ca6b2a54";
		public const string FUTURE_DATES = "adf4bdcb-700f-4da3-8054-afd505525333"; 
		public const string PAST_DATES = "7e545ace-4d9a-448a-917e-1bacb3e44b31";
		public const string MANDATORY_PROMOTION = "eeae8b4d-04a2-467c-a21a-f01552e0841a";
		public const string MANDATORY_SAMPLES = "5698878e-5510-4d16-805e-f4366abde8f0";
		public const string MANDATORY_MATERIALS = "d88bae08-2f2f-4dfa-aa3e-e2c5f75f9fab";
		/// <summary>
		/// The trailing underscore is part of the name, and there is no REVISITS_RESTRICTION
		/// without it.
		/// </summary>
		public const string REVISITS_RESTRICTION_ = "462beecb-bc2d-45a3-b29b-6ebe56557391";
		public const string REVISITS_PLAN_DAY = "9d0cc732-7960-45cc-852a-f27e686268ef";
		public const string REVISITS_RESET = "baba12f7-9933-4c29-865e-79250f9c8f8b";
		public const string EVENT_RESCHEDULING = "5f03da3f-e90b-4cca-8182-96d5997ea1df";
		public const string MANDATORY_ACOM_BY = "cfbee3df-46ed-4d4c-a6b7-121f8a843fbd";
		public const string INVENTORY_REQ = "f46f6147-4302-4fa8-9d48-904ac463efff";
		public const string CUST_NAME_SORT = "0f6335fe-889a-43b3-a6b0-a65bb90e8093";  
		public const string INACTIVATE_CUSTOMER = "9002499e-be81-4234-b7e8-60a8f7a5fa3d";
		public const string MANDATORY_COMMENT = "9078b8f4-aa0a-4f14-a79b-1a185f7a3408";
		public const string MANDATORY_OBJETIVE = "72d8e1bf-de27-4bde-8779-b600ca156936";
		public const string MANDATORY_DURATION = "e3908cf0-1bc6-4a02-9874-c9419c5332fc";
		public const string MANDATORY_NOTE = "3ba24be6-8192-4a0f-8696-e584937d31ed";
		public const string SAMPLE_MIN_QUANTITY = "a551485b-0349-4aa8-9ea4-bae20fc5667f";
		public const string SAMPLE_MAX_QUANTITY = "ae85c0c8-9e75-4852-aabd-c74b8e84241a";
		public const string SAMPLE_SIGNATURE_REQ = "5c087e58-a4a7-459e-aeb1-e6223e0c857e";
		/// <summary>
		/// Shares its value with EVENT_CONTACT_POINT_DCTR below, so both names match the same
		/// string.
		/// </summary>
		public const string EVENT_CONTACT_POINT = "2977fb51-83f7-4272-bc79-ec17704d45d3";
		public const string CYCLE_REQUIREMENT = "8940469c-ef44-463f-97d4-4c62187f5e6c";
		public const string NEW_CUSTOMER = "6e1982cd-c524-45c8-80b9-877fa9085bad";
		public const string DATETIME_RX = "e487e025-7b78-4243-880b-4626362929ec";   
		/// <summary>
		/// The suffixes PHAR, INST, DIST, NPRE and DCTR recur in the CUST_CONTACT_POINT_,
		/// EVENT_CONTACT_POINT_, ACTIVITY_DETAIL_, PHOTO_ICON_ and CUSTOMER_TYPE_SECTION_ groups,
		/// each with its own values. Code that picks a constant by suffix needs one branch per
		/// suffix in each group.
		/// </summary>
		public const string CUST_CONTACT_POINT_PHAR = "4a04ea29-8a1d-43d8-bbcf-9926849a3384";
		public const string CUST_CONTACT_POINT_INST = "215a1739-92b5-4782-b71c-a470868dd4dc";
		public const string CUST_CONTACT_POINT_DIST = "734e2590-d579-4ad2-9a6d-8fd951096d26";
		public const string CUST_CONTACT_POINT_NPRE = "9cb4feb5-5bcd-4d85-bd9c-2c3029bf289b";
		public const string CUST_CONTACT_POINT_DCTR = "e659a958-8216-44da-867e-413babb001f8";
		public const string EVENT_CONTACT_POINT_PHAR = "260dd695-791f-4d39-9b36-bb3fd15ea654";
		public const string EVENT_CONTACT_POINT_INST = "b1ecae91-206f-419a-b3f2-4463efdd9391";
		public const string EVENT_CONTACT_POINT_DIST = "cae3e171-4c02-45ae-97b1-408eee66518a";
		public const string EVENT_CONTACT_POINT_NPRE = "57c20892-8ac6-4306-b8e4-042a732c9f42";
		/// <summary>
		/// Equal to EVENT_CONTACT_POINT, so the two cannot both be case labels in one switch,
		/// because C# rejects duplicate case labels. A match on this string also cannot tell the
		/// two names apart.
		/// </summary>
		public const string EVENT_CONTACT_POINT_DCTR = "2977fb51-83f7-4272-bc79-ec17704d45d3"; 
		public const string ACTIVATE_VAP = "875bce7f-840f-4407-b370-f4585d548a7c";
		public const string SEARCH_AUTOFILL = "5fc5c968-6744-415c-9878-af6920854e85";
		/// <summary>
		/// Several underscore-suffixed names here repeat earlier ones; this one has the same value
		/// as MANDATORY_SAMPLES.
		/// </summary>
		public const string MANDATORY_SAMPLES_ = "5698878e-5510-4d16-805e-f4366abde8f0";
		/// <summary>
		/// Unlike the other suffixed repeats, this value differs from SAMPLE_MIN_QUANTITY, so
		/// swapping the two names changes which string is compared.
		/// </summary>
		public const string SAMPLE_MIN_QUANTITY_ = "7f1ea877-f87e-466d-8a23-c2558f160b03";
        public const string BLOK_SAMPLE_REGISTER = "fd5fc76b-4c83-4c5d-a3ca-5b811b6e47fc";
        /// <summary>
        /// Same value as SAMPLE_MAX_QUANTITY.
        /// </summary>
        public const string SAMPLE_MAX_QUANTITY_ = "ae85c0c8-9e75-4852-aabd-c74b8e84241a";
		/// <summary>
		/// Same value as MANDATORY_MATERIALS.
		/// </summary>
		public const string MANDATORY_MATERIALS_ = "d88bae08-2f2f-4dfa-aa3e-e2c5f75f9fab";
        /// <summary>
        /// Has no unsuffixed counterpart in this class.
        /// </summary>
        public const string MANDATORY_PHOTO_ = "fba4044c-397c-40e3-93a1-069443e2ca76";
		public const string INVENTORY_DETAIL_ACTIVITY = "f83c2227-3681-4fd7-a0e5-6f49d5464b03";
        public const string PROMOTIONAL_PLAN_PRODUCT_ORDER = "d860d64e-2304-4400-b490-f72b5058c099";
        public const string PRODUCT_BY_CUSTOMER = "09c352c7-b270-4198-82af-3129fc6b3ee4";  
		public const string ACTIVITY_DETAIL_DCTR = "a0695dfd-585f-4dee-81c0-307a646d4786";
		public const string ACTIVITY_DETAIL_DIST = "b3d04b47-9747-4f7f-9bac-477b3bebf968";
		public const string ACTIVITY_DETAIL_INST = "01de4cdf-37b9-45b3-8fe4-3da6745c6e9f";
		public const string ACTIVITY_DETAIL_NPRE = "67f18d4e-ef24-4673-8ad4-751b5e364700";
		public const string ACTIVITY_DETAIL_PHAR = "7d5b2705-a85d-46d9-a855-bcd8d2b6a21d";
		public const string PHOTO_ICON_DCTR = "4e088ff6-00b7-49d1-8036-1988e0afe3df";
		public const string PHOTO_ICON_DIST = "b09b0d47-cc58-489f-8362-7e9127b5bd10";
		public const string PHOTO_ICON_INST = "1cf7c7d2-732c-4eef-8513-50d7752ca5b4";
		public const string PHOTO_ICON_NPRE = "8a6ceb12-ac67-49f0-b51f-2ce4764d5366";
		public const string PHOTO_ICON_PHAR = "e351192f-224c-406a-9431-435e14f0de67";
		/// <summary>
		/// Besides the five common suffixes, this group has a sixth member,
		/// CUSTOMER_TYPE_SECTION_IOS.
		/// </summary>
		public const string CUSTOMER_TYPE_SECTION_DCTR = "b5c75a49-5655-4beb-bed8-b3722073df7c";
		public const string CUSTOMER_TYPE_SECTION_DIST = "a34851ef-1b0d-48ae-82b0-86e7449e3c38";
		public const string CUSTOMER_TYPE_SECTION_INST = "0b9061e7-a2de-4f23-a8e3-2d177d5464ea";
		public const string CUSTOMER_TYPE_SECTION_NPRE = "75cb8553-a258-475b-ac33-ae5fa0ab0cad";
		public const string CUSTOMER_TYPE_SECTION_PHAR = "b9dd4aa7-2401-4dbb-840e-b37c11ba7537"; 
		public const string CUSTOMER_TYPE_SECTION_IOS = "2f18d6b6-3d57-49ff-8acf-5ad7416f540e";
        public const string MANDATORY_BRANCH = "63969499-69cf-42ba-acf8-fb00e0e5382d";
		public const string MANDATORY_FIELDS_ADDRESS = "c863741b-988a-4cb9-ae6c-3eba16afb7a4";
		public const string MANDATORY_CUST_NAME_4 = "5cde65e5-cc82-4f0f-9cd4-f4fa1feb2366";
        public const string MANDATORY_CUST_SPECIALTY = "21d081a0-0cd3-47c0-9b11-851db33c6ee7";
        public const string MANDATORY_CUST_LICENSE = "775a0a20-c138-456c-8c30-f5fe33b8e9d0";
        public const string CITY_ZONE = "f1d60bed-ef06-47aa-add2-38a7815e31d5";
		/// <summary>
		/// Named in mixed case, unlike its neighbours. C# identifiers are case-sensitive, so it
		/// must be written exactly as Reglacedul.
		/// </summary>
		public const string Reglacedul = "e18924a0-4ba2-4e24-b7eb-fb3a3574c194";
		public const string MANDATORY_FIELDS_INAC = "9fe02fa7-8ff6-45d5-95d9-94ae514f4fee";
        public const string GEOLOCATION_ACTIVITY = "de303d0c-6320-410b-bf8a-fd5883e95c88";
        /// <summary>
        /// The CUSTOMER_EDIT_ block runs to CUSTOMER_EDIT_LASTNAME1, and each entry has its own
        /// value. The declaration order of const members has no effect, so entries can sit anywhere
        /// in the block.
        /// </summary>
        public const string CUSTOMER_EDIT_SPECIALTY = "a0c600e8-1c88-4d7d-b805-040d8964b01a";
        public const string CUSTOMER_EDIT_EMAIL = "14994bae-4482-4b88-9d3f-0e30e9bedeef";
        public const string CUSTOMER_EDIT_STYLE = "7d8366c8-cd4a-4667-a348-14faa2c64374";
        public const string CUSTOMER_EDIT_PARAMETERS = "99a36253-27b4-43f9-9e69-1fd7fd413492";
        public const string CUSTOMER_EDIT_BIRTH = "011288e5-27f7-4357-a8b5-20f30484ca09";
        public const string CUSTOMER_EDIT_STRATEGYPROM = "75275019-7abe-4602-8b30-29c2bd767de7";
        public const string CUSTOMER_EDIT_NAME = "399f1d14-271b-4a2d-8aa9-2d5542e5d287";
        public const string CUSTOMER_EDIT_PHONE = "45f55c6a-3bf5-4f0f-b0f7-3dac791633ad";
        public const string CUSTOMER_EDIT_FREC = "56c5f62a-8c01-4ff4-a121-4522da6d12a0";
        public const string CUSTOMER_EDIT_PLAN = "ace80117-75b4-4581-87a5-497208f71c15";
        public const string CUSTOMER_EDIT_GENDER = "7547bc05-0b84-4e3a-baa7-5e34de739743";
        public const string CUSTOMER_EDIT_ADDRESS = "d1a9e3d6-c45f-429a-aaa3-5e8bf36dacad";
        public const string CUSTOMER_EDIT_MIDDLE = "9f6adbd0-8213-4dab-bdce-66ee7484b6e6";
        public const string CUSTOMER_EDIT_CEDULA = "df1af26d-eed1-4c01-8db6-98936213c402";
        public const string CUSTOMER_EDIT_LASTNAME2 = "dbd2517d-febe-4ebb-b9db-bd912676585b";
        public const string CUSTOMER_EDIT_SUBSPECIALTY = "8f88bc8b-673a-4c93-9d89-c288b9fd152c";
        public const string CUSTOMER_EDIT_MARKETING = "f8a63fb8-96e5-4588-a3d9-c66a02ee2000"; 
        public const string CUSTOMER_EDIT_LASTNAME1 = "2d56d035-d394-43e7-89ec-d64469c929e6";
		public const string CUSTOMER_EDITING = "04201ce1-394d-4be2-9ca6-0576bf9137d9";
        public const string CUSTOMER_NEW = "cc90d913-efc9-4a39-bea0-b2e1bcfa13b6";
		/// <summary>
		/// Per-type editing names exist for NPRE, INST, DIST and PHAR, with no DCTR counterpart,
		/// unlike the five-suffix groups above.
		/// </summary>
		public const string NPRE_EDITING = "e630d57b-3fc4-4bca-b6b3-1216d9a24ab9";
        public const string INST_EDITING = "e0baa3f8-dea5-4b4a-8b34-c658ea3a93d4";
        public const string DIST_EDITING = "9750d191-a56d-4e6d-aed0-ed5434919db3";
        public const string PHAR_EDITING = "eaf4d22b-8cfb-4ba1-bcc4-f223e100ead7";   
        public const string MANDATORY_PARAMETER = "78fabc54-f057-4e3e-b5a9-dc6cf8fab6a4";
		public const string EVENT_EXPRESS = "3dea656d-49ac-4153-9d39-49fdf0530e73";
		public const string SYNC_QUOTE = "49a1dd55-3902-4c54-82c3-cf6ed4596ad2";
		public const string SCHEDULE_ASK = "013fd694-0f41-4c81-9f22-37dd2f9c64e3";
		/// <summary>
		/// SCHEDULE_MINUTES, PLAN_SCHEDULE_MINUTES, SAMPLES_RECEIPT_DAY_NUMBER and the CALENDAR_
		/// hour names hold GUID strings, not numbers, so none of them can be parsed as a count of
		/// minutes, days or hours.
		/// </summary>
		public const string SCHEDULE_MINUTES = "14f2e70e-5bda-4377-b64b-6d50af1acab2";
		public const string PLAN_SCHEDULE_ASK = "aa0c7624-aeb6-45a1-83bf-93990a5198ec";
		public const string PLAN_SCHEDULE_MINUTES = "eee91442-9ff9-4106-a5f4-de7b35037a76";
		public const string EVENT_NOTE_EDIT = "d2df9799-8def-4469-a16b-bbe6ad9aadd0";
        public const string CUSTOMER_REACTIVATE = "967fcbe6-9ba3-461d-9e91-d6e1cc3fe3c0";
        public const string CC_SCHEDULE = "57884a25-99e1-4cf0-ad91-81ca7b083f6b";
		public const string TEXT_INPUT_UPPERCASE = "d24408ca-62d3-424f-b98f-e6e664517877";
		public const string LOCATION_PERMISSIONS = "f2cbc358-a12f-4c97-915a-1af7bccfe965";
        public const string EVENT_REGISTER_DATE = "17a57d48-5939-4bdf-a1e3-db258af8c428";
		public const string CHECK_IN_EVENT = "0cac2fb7-3ff6-4371-831a-275a7d04ed8c";
		public const string EVENT_IN_PROGRESS = "182e5f34-ad45-4a3d-a4a3-8b40332e6f82";
		public const string SAMPLES_RECEIPT_DAY_NUMBER = "b6bde11d-dbd7-48e1-b814-888a680aa8c5";
        public const string PROMO_DIFFERENT = "53d72b8c-66e7-49be-958d-e6659790dceb";
        public const string CHECK_IN_CUSTOMER= "597aad79-64dc-4ab6-9d00-981098450615";
		public const string CALENDAR_START_HOUR = "905a2fe6-7042-451e-9099-1d0f73514988";
		public const string CALENDAR_END_HOUR = "80a3bd89-aa1f-4ed2-9653-44f76ea0da52";
		public const string CALENDAR_WEEK_VIEW = "c6de2ab9-7182-4acf-bc55-ce725a1c4a77";
        public const string LATAM_CODE = "e63ba275-0d7b-4220-a29d-ceba5b3b81b7";
        public const string SYNC_API_ONLINE = "b271c6b9-4bda-48d3-aef2-ad7b0449bbd7";
		public const string GLOBAL_VIRTUAL_CALL = "08a1baef-ae47-4cc5-852f-0c1d23423a9d";
        public const string VALIDATION_RULE_VISIBILITY_TYPE = "73661fc9-ed2b-46f0-8ec6-82179fa2629c";

        public const string VIRTUAL_EVENT_OBJECTIVE = "09a624f5-701e-420f-80b3-42e8d5dca6ec";
        public const string VIRTUAL_EVENT_COMMENT = "7a1034e7-ca49-4581-a6a4-a897675037c2";
        public const string MATERIAL_AVAILABLE = "48274cdd-e613-44e2-8b27-5067a63a2f07";
        public const string CLOSE_PROSSES = "fb78239d-a59b-42ea-bd3a-90a073d0e471";
        /// <summary>
        /// The _max and _min suffixes are lowercase, unlike the rest of the name, and must be
        /// written that way.
        /// </summary>
        public const string BIRTH_DATE_VALIDATE_max = "d4cd0f69-2023-4fa4-9f81-fef3bfa96549";
        public const string BIRTH_DATE_VALIDATE_min = "955a6913-d704-4803-899a-4d0460ed7b8b";
        public const string SMART_SEARCH = "892cdf81-5d72-431e-b465-cad04cd9e36e";
        public const string NEW_CUSTOMER_WITHOUT_ADDRESS = "cf15c41f-e583-4be3-ab49-d4ef07cfd6e1";
        public const string CALL_MESSAGE_TYPE = "9a8a68fc-b988-4407-8289-6ebc25d72173";
        public const string REAGENDAR_FECHA = "0406a678-b517-4054-a845-08fb2388e694";
        /// <summary>
        /// The compiler requires unique names but does not check values, as the shared values above
        /// show, so a new entry can repeat an existing GUID without any error.
        /// </summary>
        public const string CENSO_LISTA = "7fd56c86-b59b-49bf-97ff-96bc3d224e60";
    }
}
