// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.Events), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid.Events
{
    /// <summary>Arguments of FocusedRowChanged: the row now focused.</summary>
    public partial class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(BaseRow row)
        {
            Row = row;
        }

        public BaseRow Row { get; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    /// <summary>
    /// Arguments of CustomRecordCellEdit: the row whose editor is wanted; the handler sets
    /// Row.Properties.RowEdit.
    /// </summary>
    public partial class GetCustomRowCellEditEventArgs : EventArgs
    {
        public GetCustomRowCellEditEventArgs(BaseRow row)
        {
            Row = row;
        }

        public BaseRow Row { get; }
    }

    public delegate void GetCustomRowCellEditEventHandler(object sender, GetCustomRowCellEditEventArgs e);
}
