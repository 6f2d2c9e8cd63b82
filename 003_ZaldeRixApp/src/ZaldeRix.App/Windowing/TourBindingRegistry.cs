/*
 * Registers named tour targets and conditions with a TourBindings instance, using names from the
 * string table. Each registration is a factory that reads and checks its arguments once, then
 * returns a closure. The closure looks up forms, controls, settings or the current project each
 * time it runs, so it reflects the state at that moment. The count condition is the one that
 * queries the database, through repositories on a default SQLite connection. Its result is cached
 * per condition for one second.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList;
using ZaldeRix.App.Tours;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Tours;
using ZaldeRix.Data;
using ZaldeRix.Data.Repositories;
using Localization;

namespace ZaldeRix.App.Windowing
{
    // Registers the tour's named targets and condition gates.
    internal static class TourBindingRegistry
    {
        /// <summary>
        /// Padding passed to TourTargets when building a target rectangle from a control or a bar
        /// item link.
        /// </summary>
        private const int FlattenPadding = 4;

        public static void RegisterTargets(TourBindings bindings)
        {
            bindings.RegisterTarget(StringTable.GetString316(), args =>
            {
                // String arguments 0 and 1 are read first, then the argument count is checked
                // against 2.
                string formName = TourBindings.GetStringArgument(args, 0, StringTable.GetString469());
                string controlName = TourBindings.GetStringArgument(args, 1, StringTable.GetString470());
                TourBindings.RequireArgumentCount(args, 2);
                // The lookup runs inside the closure, so a form opened after registration is still
                // found.
                return () => TourTargets.OfControl(TourTargets.FindDocControl(formName, controlName), FlattenPadding);
            });
            bindings.RegisterTarget(StringTable.GetString317(), args =>
            {
                string formName = TourBindings.GetStringArgument(args, 0, StringTable.GetString466());
                string itemName = TourBindings.GetStringArgument(args, 1, StringTable.GetString471());
                TourBindings.RequireArgumentCount(args, 2);
                return () => TourTargets.OfBarItemLink(TourTargets.FindBarItemLink(TourTargets.FindOpenForm(formName), itemName), FlattenPadding);
            });
            RegisterConditions(bindings);
        }

        private static void RegisterConditions(TourBindings bindings)
        {
            bindings.RegisterCondition(StringTable.GetString318(), args =>
            {
                string documentName = TourBindings.GetStringArgument(args, 0, StringTable.GetString469());
                TourBindings.RequireArgumentCount(args, 1);
                return () => TourTargets.FindDocument(documentName) != null;
            });
            bindings.RegisterCondition(StringTable.GetString319(), args =>
            {
                TourBindings.RequireArgumentCount(args, 0);
                return () =>
                {
                    AppSettings appSettings = Program.CurrentSettings();
                    // When no settings are loaded, the condition counts as met.
                    return appSettings == null || appSettings.SingleInstanceEnabled;
                };
            });
            bindings.RegisterCondition(StringTable.GetString320(), args =>
            {
                TourBindings.RequireArgumentCount(args, 0);
                return () => Program.CurrentProject() != null;
            });
            // Count probes are memoized for one second.
            bindings.RegisterCondition(StringTable.GetString321(), args =>
            {
                string probeName = TourBindings.GetStringArgument(args, 0, StringTable.GetString472());
                long threshold = TourBindings.GetLongArgument(args, 1, StringTable.GetString473());
                TourBindings.RequireArgumentCount(args, 2);
                // The probe is resolved while the factory runs, so an unknown name throws
                // ArgumentException then, not when the condition is evaluated.
                Func<int> probe = ResolveCountProbe(probeName);
                // Each registered condition gets its own cache. Checks within one second of a read
                // reuse that count instead of querying again.
                TourProbeCache<int> cache = new TourProbeCache<int>(probe, TimeSpan.FromSeconds(1), () => DateTime.UtcNow);
                // Example: threshold 1 with no projects stored gives 0 >= 1, which is false.
                return () => cache.Value >= threshold;
            });
            bindings.RegisterCondition(StringTable.GetString322(), args =>
            {
                string formName = TourBindings.GetStringArgument(args, 0, StringTable.GetString474());
                string controlName = TourBindings.GetStringArgument(args, 1, StringTable.GetString470());
                TourBindings.RequireArgumentCount(args, 2);
                return () => IsChecked(TourTargets.FindFormOrDocControl(formName, controlName));
            });
            bindings.RegisterCondition(StringTable.GetString323(), args =>
            {
                string formName = TourBindings.GetStringArgument(args, 0, StringTable.GetString474());
                string controlName = TourBindings.GetStringArgument(args, 1, StringTable.GetString470());
                TourBindings.RequireArgumentCount(args, 2);
                return () => TourTargets.IsShown(TourTargets.FindFormOrDocControl(formName, controlName));
            });
            bindings.RegisterCondition(StringTable.GetString324(), args =>
            {
                string formName = TourBindings.GetStringArgument(args, 0, StringTable.GetString474());
                string controlName = TourBindings.GetStringArgument(args, 1, StringTable.GetString475());
                TourBindings.RequireArgumentCount(args, 2);
                return () => HasSelection(TourTargets.FindFormOrDocControl(formName, controlName));
            });
            bindings.RegisterCondition(StringTable.GetString325(), args =>
            {
                TourBindings.RequireArgumentCount(args, 0);
                // The project must have a non-empty path naming an existing directory.
                // CurrentProject is called again for each part of the check.
                return () => Program.CurrentProject() != null && !string.IsNullOrEmpty(Program.CurrentProject().Path) && System.IO.Directory.Exists(Program.CurrentProject().Path);
            });
        }

        private static Func<int> ResolveCountProbe(string probeName)
        {
            if (probeName == StringTable.GetString326())
            {
                return CountProjects;
            }
            if (probeName == StringTable.GetString327())
            {
                return CountGroups;
            }
            if (probeName == StringTable.GetString328())
            {
                return CountPromptHistory;
            }
            throw new ArgumentException(StringTable.GetString329() + probeName + StringTable.GetString330());
        }

        private static bool IsChecked(Control control)
        {
            // Handles three control kinds. Any other control, or null, gives false, because each
            // 'as' cast then yields null.
            CheckEdit checkEdit = control as CheckEdit;
            if (checkEdit != null)
            {
                return checkEdit.Checked;
            }
            CheckBox checkBox = control as CheckBox;
            if (checkBox != null)
            {
                return checkBox.Checked;
            }
            RadioButton radioButton = control as RadioButton;
            return radioButton != null && radioButton.Checked;
        }

        private static bool HasSelection(Control control)
        {
            GridControl grid = control as GridControl;
            if (grid != null)
            {
                ColumnView view = grid.MainView as ColumnView;
                // A grid counts as having a selection only when its main view is a column view
                // with rows and a valid focused row handle.
                return view != null && view.RowCount > 0 && view.FocusedRowHandle != GridControl.InvalidRowHandle;
            }
            TreeList treeList = control as TreeList;
            if (treeList != null)
            {
                return treeList.FocusedNode != null;
            }
            ListBoxControl listBox = control as ListBoxControl;
            // SelectedIndex is -1 when nothing is selected; a null or unrecognised control gives
            // false.
            return listBox != null && listBox.SelectedIndex >= 0;
        }

        private static int CountProjects()
        {
            // Each count opens a new repository on the default connection and loads every row just
            // to count them.
            return new ProjectRepository(SqliteConnectionFactory.CreateDefault()).GetAll().Count;
        }

        private static int CountGroups()
        {
            return new GroupRepository(SqliteConnectionFactory.CreateDefault()).GetAll().Count;
        }

        private static int CountPromptHistory()
        {
            Project currentProject = Program.CurrentProject();
            // With no project open the count is 0, so any threshold above zero fails.
            if (currentProject == null)
            {
                return 0;
            }
            // Counts the results of searching the current project's history with an empty search
            // string.
            return new PromptHistoryRepository(SqliteConnectionFactory.CreateDefault()).Search(currentProject.Id, string.Empty).Count;
        }
    }
}
