/* Trigger script of the Phobo database: run by DBConnection.UpgradeDatabase whenever
   I_Version.verTriggerVersion is below enSQLVer.sqlVersion. The schema has no triggers yet;
   the script records the version it brings the database to. */
UPDATE I_Version SET verTriggerVersion = 2040;
