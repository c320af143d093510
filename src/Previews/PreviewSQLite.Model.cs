/*
 * Browses a SQLite database file. OnPreviewAsync creates a SqLiteData on the path and copies its
 * table names into the bound TableNames list. Once the view exists, the first table is opened
 * through OpenTableCommand, which rebuilds the view's table columns and Items for whatever table
 * name it receives. The SqLiteData is held for the life of the model and disposed with it.
 */
#nullable enable
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using AnalyzeUI.Common.Models;
using AnalyzeUI.Localization;
using AnalyzeUI.Preview.Binder;
using AnalyzeUI.Preview.Helpers;
using LUE.Binder;
using LUE.Controls.DataTable;
using LUE.Localization;

namespace AnalyzeUI.Preview.Previews
{
    public class PreviewSQLite_Model : PreviewViewModel
    {
        /// <summary>
        /// Stays null until OnPreviewAsync runs; until then the open-table command leaves an empty
        /// table.
        /// </summary>
        private SqLiteData? sqLiteData;

        /// <summary>
        /// GetValue with a factory supplies this collection, and OnPreviewAsync only ever appends
        /// to it.
        /// </summary>
        public ObservableCollection<string> TableNames => this.GetValue(() => new ObservableCollection<string>());

        public SqLiteList? Items
        {
            get => this.GetValue<SqLiteList?>(null);
            private set => this.SetValue(value);
        }

        public Command<string> OpenTableCommand => this.GetCommand<string>(tableName =>
                                                                           {
                                                                               if (tableName is null)
                                                                               {
                                                                                   return;
                                                                               }

                                                                               var table = ((PreviewSQLite) this.View).Table;
                                                                               // The old rows and columns are cleared first, so the
                                                                               // previous table's data never stays under a new
                                                                               // selection, even when nothing new is loaded.
                                                                               this.Items = null;
                                                                               table.Columns.Clear();
                                                                               if (this.sqLiteData is null)
                                                                               {
                                                                                   return;
                                                                               }

                                                                               var columns = this.sqLiteData.GetColumns(tableName);
                                                                               foreach (var columnStr in columns)
                                                                               {
                                                                                   // Adds one column for each name from GetColumns, in
                                                                                   // the order given, each with sorting turned off.
                                                                                   table.Columns.Add(new SqLiteColumn
                                                                                                     {
                                                                                                         StringHeader    = columnStr,
                                                                                                         CanUserSort     = false
                                                                                                     });
                                                                               }

                                                                               // Items is set only after all the columns exist, so
                                                                               // the rows bind against the complete column set.
                                                                               this.Items = this.sqLiteData.GetList(tableName);
                                                                           });

        public override async Task OnPreviewAsync(PreviewData newData)
        {
            this.sqLiteData = new SqLiteData(newData.FilePath);
            foreach (var tableName in this.sqLiteData.TableNames)
            {
                // Each name is queued on its own through InvokeAsync at Background priority, and
                // each add is awaited before the next one starts.
                await this.InvokeAsync(() => { this.TableNames.Add(tableName); }, DispatcherPriority.Background).ConfigureAwait(false);
            }
        }

        protected override async Task OnViewCreatedAsync()
        {
            await base.OnViewCreatedAsync().ConfigureAwait(false);
            if (this.sqLiteData is not null)
            {
                // For a database with no tables, FirstOrDefault gives null and the command returns
                // at once, leaving the grid empty.
                await this.InvokeAsync(() => this.OpenTableCommand.Execute(this.sqLiteData.TableNames.FirstOrDefault()), DispatcherPriority.Background).ConfigureAwait(false);
            }
        }

        protected override void DisposeOverride()
        {
            base.DisposeOverride();
            // sqLiteData is null when no preview ran, hence the null-conditional call.
            this.sqLiteData?.Dispose();
        }
    }
}
