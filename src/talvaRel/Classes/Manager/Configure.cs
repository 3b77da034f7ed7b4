/*
 * Opens a configuration dialog for one manager of a system and writes its edits back to storage.
 * CfgManager finds the system's manager whose lowercased type equals the given name, adds a new
 * one with a fresh GUID when none exists, and then dispatches on that name. For input, the
 * system's extern variables are loaded into DTOs and edited in form_ManagerInput. On OK they are
 * merged into the Variable table with one SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using talvaRel.BLL;
using talvaRel.Model;
using talvaRel.UX.Forms;

namespace talvaRel.Classes.Manager
{
    public static class Configure
    {
        public static void CfgManager( dtoFunction system, string manager )
        {
            dtoManager currentManager = null;
            // The stored type is lowercased but the argument is not, so callers must pass a
            // lowercase name. A mixed-case name misses here and also reaches the default branch of
            // the switch below.
            currentManager = system.Managers.Where( m => m.ManagerTypeType.ToLower() == manager ).FirstOrDefault();

            if (currentManager == null)
            {
                currentManager = new dtoManager() { ManagerTypeType = manager, ElementGuid = Guid.NewGuid().ToString() };
                // The new manager is added to the in-memory system before any dialog opens, so it
                // stays there even if the user cancels.
                system.Managers.Add( currentManager );
            }

            switch (manager)
            {
                case "input":
                    // The previous cursor is saved and put back once the modal dialog returns.
                    Cursor cur = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    CfgInput( system, currentManager );
                    Cursor.Current = cur;
                    break;
                case "opentrade":
                    CfgOpenTrade( system, currentManager );
                    break;
                default:
                    Globals.Message.Log( "Unknown Manager:" + manager );
                    break;
            }
        }

        public static void CfgInput( dtoFunction system, dtoManager manager )
        {
            // prime the objects data
            List<dtoVariable> varList = new List<dtoVariable>();
            using (var dalv = new PlatformDAL<Variable>())
            {
                // Only extern variables of this system are loaded. The DAL is disposed before the
                // dialog shows, so the form edits detached DTOs.
                varList = dalv.Table.Where( v => v.VarType == "extern" && v.SystemGuid == system.SystemGuid ).ToList()
                .ConvertAll<dtoVariable>( x => new dtoVariable().Set( x ) );
            }
            form_ManagerInput form = new form_ManagerInput( system, manager, varList );
            DialogResult dr = form.ShowDialog();
            // Cancelling discards every edit and writes nothing.
            if (dr == DialogResult.OK)
            {
                using (var dal = new PlatformDAL<Variable>())
                {
                    foreach (var dtovar in varList)
                    {
                        // Rows are matched on name plus system GUID, so a DTO whose name was
                        // changed finds no row and is inserted as a new variable.
                        var existing = dal.Table.Where( v => v.Name == dtovar.Name && v.SystemGuid == dtovar.SystemGuid ).FirstOrDefault();
                        if (existing == null)
                        {
                            // an input added and deleted in the same pass is never stored
                            if (dtovar.DeleteFromModel)
                                continue;
                            existing = new Variable().Set( dtovar, false );
                            dal.Table.Add( existing );
                        }
                        else
                        {
                            if (dtovar.DeleteFromModel)
                            {
                                // Removals, inserts and field updates are only staged in this
                                // loop, and all of them take effect at the single SaveChanges
                                // after it.
                                dal.Table.Remove( existing );
                            }
                            else
                            {
                                if (dtovar.Name != existing.Name)
                                    existing.Name = dtovar.Name;
                                if (dtovar.Value != existing.Value)
                                    existing.Value = dtovar.Value;
                                if (dtovar.DefaultValue != existing.DefaultValue)
                                    existing.DefaultValue = dtovar.DefaultValue;
                                if (dtovar.DataType != existing.DataType)
                                    existing.DataType = dtovar.DataType;
                                if (dtovar.DisplayOrder != existing.DisplayOrder)
                                    existing.DisplayOrder = dtovar.DisplayOrder;
                                if (dtovar.ParmCategory != existing.Category)
                                    existing.Category = dtovar.ParmCategory;
                                // The flags are stored as lowercase strings, so the bool is
                                // compared and written as "true" or "false".
                                if (dtovar.bOnInputList.ToString().ToLower() != existing.bOnInputList.ToLower())
                                    existing.bOnInputList = dtovar.bOnInputList.ToString().ToLower();
                                if (dtovar.bOnOpenTradeList.ToString().ToLower() != existing.bOnOpenTradeList.ToLower())
                                    existing.bOnOpenTradeList = dtovar.bOnOpenTradeList.ToString().ToLower();
                            }
                        }

                    }
                    dal.SaveChanges();
                }
            }

        }

        public static void CfgOpenTrade( dtoFunction system, dtoManager manager )
        {
            List<dtoVariable> varList = new List<dtoVariable>();
            using (var dalv = new PlatformDAL<Variable>())
            {
                // Loads the same extern variable set as CfgInput into a local list.
                varList = dalv.Table.Where( v => v.VarType == "extern" && v.SystemGuid == system.SystemGuid ).ToList()
             .ConvertAll<dtoVariable>( x => new dtoVariable().Set( x ) );
            }
        }
    }
}
