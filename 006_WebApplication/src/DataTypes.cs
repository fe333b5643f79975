// System.Data is referenced under the alias sysdata (its OleDb types give way to the Jet stand-in);
// the DataSet types WebApp.cs names come from it.
extern alias sysdata;
global using DataSet = sysdata::System.Data.DataSet;
global using DataRowView = sysdata::System.Data.DataRowView;
