// Names the callers use for models that exist under another name.
global using EventLogModel = DrameVik.Models.KEventLog;
global using ModuleRulesModel = DrameVik.Models.KModuleRules;
global using SessionEntity = DrameVik.Models.KSessionEntity;
global using CustomerContactLogModel = DrameVik.Models.KCustomerContactLog;
