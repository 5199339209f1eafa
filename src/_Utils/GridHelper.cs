/*
 * Adds a leading read-only "RowNumber" column to Telerik grids and keeps it filled, in two
 * independent ways. AddRowNumbers draws numbers from each row's index at paint time and writes the
 * same values after binding. EnableAutoRowNumbering counts only visible data rows in view order
 * and renumbers after binding, sorting and filtering; painting then just shows the stored value.
 * Both reuse an existing column of that name and unsubscribe before subscribing, so calling them
 * again adds no duplicate handlers.
 */
using System.Drawing;
using System.Linq;
using Telerik.WinControls.UI;

namespace Classic._Utils
{
    public static class GridHelper
    {
        public static void AddRowNumbers(RadGridView grid)
        {
            // اضافه کردن ستون شماره‌گذاری اگر وجود ندارد
            if (!grid.Columns.Contains("RowNumber"))
            {
                var rowNumberColumn = new GridViewTextBoxColumn("RowNumber")
                {
                    HeaderText = "ردیف",
                    ReadOnly = true,
                    Width = 60,
                    TextAlignment = ContentAlignment.MiddleCenter
                };
                grid.Columns.Insert(0, rowNumberColumn);
            }

            // هندل فرمت سلول‌ها (برای نمایش اعداد)
            grid.ViewCellFormatting -= Grid_ViewCellFormatting;
            grid.ViewCellFormatting += Grid_ViewCellFormatting;

            // وقتی داده‌ها بایند می‌شوند، ردیف‌ها شماره‌گذاری شوند
            grid.DataBindingComplete -= Grid_DataBindingComplete;
            grid.DataBindingComplete += Grid_DataBindingComplete;

            // نمایش مجدد (در صورت نیاز)
            grid.TableElement.Update(GridUINotifyAction.DataChanged);
        }

        // -------------------------------
        // فرمت‌دهی سلول ردیف
        // -------------------------------
        private static void Grid_ViewCellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (e.CellElement.ColumnInfo.Name == "RowNumber" && e.CellElement.RowInfo is GridViewDataRowInfo)
            {
                // Index is zero-based, so the first row shows 1. The text comes from the row's
                // position, not from the cell value.
                e.CellElement.Text = (e.CellElement.RowInfo.Index + 1).ToString();
                e.CellElement.TextAlignment = ContentAlignment.MiddleCenter;
            }
        }

        // -------------------------------
        // بروزرسانی شماره ردیف‌ها پس از بارگذاری داده‌ها
        // -------------------------------
        private static void Grid_DataBindingComplete(object sender, GridViewBindingCompleteEventArgs e)
        {
            if (!(sender is RadGridView grid)) return;

            // Walks grid.Rows, so the numbers follow the bound data order, not the current sort or
            // filter.
            foreach (GridViewRowInfo row in grid.Rows)
            {
                row.Cells["RowNumber"].Value = row.Index + 1;
            }
        }
        
        
        public static void EnableAutoRowNumbering(RadGridView grid)
        {
            if (grid == null) return;

            if (!grid.Columns.Contains("RowNumber"))
            {
                var rowNumberColumn = new GridViewTextBoxColumn("RowNumber")
                {
                    HeaderText = "ردیف",
                    ReadOnly = true,
                    Width = 60,
                    TextAlignment = ContentAlignment.MiddleCenter,
                    HeaderTextAlignment = ContentAlignment.MiddleCenter
                };
                grid.Columns.Insert(0, rowNumberColumn);
            }

            grid.ViewCellFormatting -= GridHelper_Grid_ViewCellFormatting;
            grid.ViewCellFormatting += GridHelper_Grid_ViewCellFormatting;

            grid.FilterChanged -= GridHelper_Grid_FilterChanged;
            grid.FilterChanged += GridHelper_Grid_FilterChanged;

            grid.SortChanged -= GridHelper_Grid_SortChanged;
            grid.SortChanged += GridHelper_Grid_SortChanged;

            grid.DataBindingComplete -= GridHelper_Grid_DataBindingComplete;
            grid.DataBindingComplete += GridHelper_Grid_DataBindingComplete;

            // Numbers rows that are already bound, because DataBindingComplete does not fire again
            // for data loaded earlier.
            UpdateRowNumbers(grid);
        }

        private static void GridHelper_Grid_ViewCellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (e.CellElement.ColumnInfo.Name == "RowNumber" && e.CellElement.RowInfo is GridViewDataRowInfo)
            {
                // Shows whatever UpdateRowNumbers stored, or nothing for a row that has not been
                // numbered yet.
                e.CellElement.Text = e.CellElement.Value?.ToString() ?? string.Empty;
                e.CellElement.TextAlignment = ContentAlignment.MiddleCenter;
            }
        }

        private static void GridHelper_Grid_FilterChanged(object sender, GridViewCollectionChangedEventArgs e)
        {
            if (!(sender is RadGridView grid)) return;
            UpdateRowNumbers(grid);
        }

        private static void GridHelper_Grid_SortChanged(object sender, GridViewCollectionChangedEventArgs e)
        {
            if (!(sender is RadGridView grid)) return;
            UpdateRowNumbers(grid);
        }

        private static void GridHelper_Grid_DataBindingComplete(object sender, GridViewBindingCompleteEventArgs e)
        {
            if (!(sender is RadGridView grid)) return;
            UpdateRowNumbers(grid);
        }

        /// <summary>
        /// ChildRows holds the rows as currently shown after sorting and filtering, and only
        /// visible data rows are counted: rows A, B, C with B filtered out become 1 and 2. Can be
        /// called directly after changes that raise none of the hooked events.
        /// </summary>
        public static void UpdateRowNumbers(RadGridView grid)
        {
            if (grid == null) return;

            int counter = 1;
            foreach (var row in grid.ChildRows.OfType<GridViewDataRowInfo>().Where(r => r.IsVisible))
            {
                row.Cells["RowNumber"].Value = counter++;
            }

            // Refreshes the view so the new values are painted.
            grid.TableElement.Update(GridUINotifyAction.DataChanged);
        }
    }
}
