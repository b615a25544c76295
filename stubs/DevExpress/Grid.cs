// Stand-in for DevExpress XtraGrid: a DataGridView bound to the DataTable, with the view, column and row calls SyriTor makes.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class GridLevelNode
    {
        public GridLevelNode() { Nodes = new List<GridLevelNode>(); }
        public string RelationName { get; set; }
        public List<GridLevelNode> Nodes { get; private set; }
    }

    /// <summary>The grid itself: a read-only, whole-row-select DataGridView showing the MainView's columns.</summary>
    public class GridControl : DataGridView
    {
        private BaseView mainView;

        public GridControl()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            ReadOnly = true;
            MultiSelect = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            LevelTree = new GridLevelNode();
            ViewCollection = new List<BaseView>();
            LookAndFeel = new UserLookAndFeel();
        }

        public UserLookAndFeel LookAndFeel { get; private set; }
        public GridLevelNode LevelTree { get; private set; }
        public List<BaseView> ViewCollection { get; private set; }

        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                mainView = value;
                if (value != null) value.GridControl = this;
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowFilterPanelMode { Default, Never }

    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl gridControl;

        public string Name { get; set; }

        public GridControl GridControl
        {
            get { return gridControl; }
            set { gridControl = value; Attach(); }
        }

        /// <summary>Puts the view's columns and settings on its grid.</summary>
        internal abstract void Attach();

        public void BeginUpdate() { if (gridControl != null) gridControl.SuspendLayout(); }
        public void EndUpdate() { if (gridControl != null) gridControl.ResumeLayout(); }

        public void BeginInit() { }
        public void EndInit() { Attach(); }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridViewAppearances
    {
        internal GridViewAppearances(Action changed)
        {
            Row = new AppearanceObject(a => changed());
            Empty = new AppearanceObject(a => changed());
            GroupPanel = new AppearanceObject();
            ColumnFilterButton = new AppearanceObject();
        }

        public AppearanceObject Row { get; private set; }
        public AppearanceObject Empty { get; private set; }
        public AppearanceObject GroupPanel { get; private set; }
        public AppearanceObject ColumnFilterButton { get; private set; }
    }

    public class GridOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
    }

    public class GridOptionsDetail
    {
        public bool ShowDetailTabs { get; set; } = true;
        public bool SmartDetailExpand { get; set; } = true;
    }

    public class GridOptionsFilter
    {
        public bool AllowColumnMRUFilterList { get; set; } = true;
        public bool AllowFilterEditor { get; set; } = true;
        public bool AllowFilterIncrementalSearch { get; set; } = true;
        public bool AllowMRUFilterList { get; set; } = true;
        public bool AllowMultiSelectInCheckedFilterPopup { get; set; } = true;
        public bool ShowAllTableValuesInCheckedFilterPopup { get; set; } = true;
    }

    public class GridOptionsFind
    {
        public bool ShowClearButton { get; set; } = true;
        public bool ShowCloseButton { get; set; } = true;
        public bool ShowFindButton { get; set; } = true;
    }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
    }

    public class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
    }

    public class GridOptionsView
    {
        public bool ShowDetailButtons { get; set; } = true;
        public bool ShowGroupExpandCollapseButtons { get; set; } = true;
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public DefaultBoolean ShowHorizontalLines { get; set; } = DefaultBoolean.Default;
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
    }

    /// <summary>The rows of the grid's data: row handles are the DataGridView row indexes.</summary>
    public class GridView : BaseView
    {
        public GridView()
        {
            Columns = new GridColumnCollection(this);
            Appearance = new GridViewAppearances(Attach);
            OptionsCustomization = new GridOptionsCustomization();
            OptionsDetail = new GridOptionsDetail();
            OptionsFilter = new GridOptionsFilter();
            OptionsFind = new GridOptionsFind();
            OptionsMenu = new GridOptionsMenu();
            OptionsSelection = new GridOptionsSelection();
            OptionsView = new GridOptionsView();
        }

        public GridColumnCollection Columns { get; private set; }
        public GridViewAppearances Appearance { get; private set; }
        public GridOptionsCustomization OptionsCustomization { get; private set; }
        public GridOptionsDetail OptionsDetail { get; private set; }
        public GridOptionsFilter OptionsFilter { get; private set; }
        public GridOptionsFind OptionsFind { get; private set; }
        public GridOptionsMenu OptionsMenu { get; private set; }
        public GridOptionsSelection OptionsSelection { get; private set; }
        public GridOptionsView OptionsView { get; private set; }

        public int RowCount { get { return GridControl == null ? 0 : GridControl.Rows.Count; } }

        public DataRow GetDataRow(int rowHandle)
        {
            if (GridControl == null || rowHandle < 0 || rowHandle >= GridControl.Rows.Count) return null;
            DataRowView view = GridControl.Rows[rowHandle].DataBoundItem as DataRowView;
            return view == null ? null : view.Row;
        }

        /// <summary>The selected row handles, ascending; the focused row when nothing else is selected.</summary>
        public int[] GetSelectedRows()
        {
            if (GridControl == null) return new int[0];
            int[] rows = GridControl.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();
            if (rows.Length == 0 && GridControl.CurrentRow != null) rows = new[] { GridControl.CurrentRow.Index };
            return rows;
        }

        /// <summary>Deletes the selected rows from the data source.</summary>
        public void DeleteSelectedRows()
        {
            int[] rows = GetSelectedRows();
            for (int i = rows.Length - 1; i >= 0; i--)
            {
                DataRowView view = GridControl.Rows[rows[i]].DataBoundItem as DataRowView;
                if (view != null) view.Delete();
            }
        }

        internal override void Attach()
        {
            GridControl grid = GridControl;
            if (grid == null) return;
            foreach (GridColumn column in Columns)
            {
                if (column.Column.DataGridView == null) grid.Columns.Add(column.Column);
            }
            if (!Appearance.Row.BackColor.IsEmpty) grid.DefaultCellStyle.BackColor = Appearance.Row.BackColor;
            // Rows grow with their font, as in DevExpress; Mono draws no text taller than its cell.
            if (Appearance.Row.Font != null) { grid.DefaultCellStyle.Font = Appearance.Row.Font; grid.RowTemplate.Height = Appearance.Row.Font.Height + 6; }
            if (!Appearance.Empty.BackColor.IsEmpty) grid.BackgroundColor = Appearance.Empty.BackColor;
            grid.RowHeadersVisible = OptionsView.ShowIndicator;
            grid.AllowUserToOrderColumns = OptionsCustomization.AllowColumnMoving;
            if (OptionsView.ShowHorizontalLines == DefaultBoolean.False) grid.CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical;
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowShowHide { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool ShowInExpressionEditor { get; set; } = true;
    }

    public class OptionsColumnFilter
    {
        public bool AllowAutoFilter { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
    }

    /// <summary>A view column: a DataGridView text column bound to FieldName.</summary>
    public class GridColumn
    {
        internal readonly DataGridViewTextBoxColumn Column = new DataGridViewTextBoxColumn { Visible = false };
        private int visibleIndex = -1;

        public GridColumn()
        {
            OptionsColumn = new OptionsColumn();
            OptionsFilter = new OptionsColumnFilter();
        }

        public string Name { get; set; }
        public OptionsColumn OptionsColumn { get; private set; }
        public OptionsColumnFilter OptionsFilter { get; private set; }

        public string Caption { get { return Column.HeaderText; } set { Column.HeaderText = value; } }

        public string FieldName
        {
            get { return Column.DataPropertyName; }
            set { Column.DataPropertyName = value; Column.Name = value; }
        }

        public bool Visible { get { return Column.Visible; } set { Column.Visible = value; } }

        public int VisibleIndex
        {
            get { return visibleIndex; }
            set
            {
                visibleIndex = value;
                Column.Visible = value >= 0;
                if (Column.DataGridView != null && value >= 0 && value < Column.DataGridView.Columns.Count) Column.DisplayIndex = value;
            }
        }
    }

    /// <summary>The view's columns; columns["FieldName"] finds one by its field.</summary>
    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly BaseView view;

        internal GridColumnCollection(BaseView view) { this.view = view; }

        public GridColumn this[string fieldName]
        {
            get { return this.FirstOrDefault(c => c.FieldName == fieldName); }
        }

        public void AddRange(GridColumn[] columns)
        {
            foreach (GridColumn column in columns) Add(column);
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            base.InsertItem(index, item);
            view.Attach();
        }
    }
}
