// Stand-in for the Xceed DataGrid for WPF (assembly Xceed.Wpf.DataGrid): only what the program's XAML and code use,
// built on WPF's own DataGrid. Its licence stays in force: the program's licence key is a withheld placeholder and
// this stand-in knows no valid key, so it accepts none. Setting Licenser.LicenseKey throws a LicenseException (the
// grid stays unlicensed), and a DataGridControl can't be made while unlicensed.
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition(Xceed.Wpf.DataGrid.Markup.XamlNamespace.Uri, "Xceed.Wpf.DataGrid")]

namespace Xceed.Wpf.DataGrid
{
    /// <summary>The licence of the grid. No key is known to be valid, so it stays unlicensed.</summary>
    public static class Licenser
    {
        /// <summary>Setting any key throws: no key is valid.</summary>
        public static string LicenseKey
        {
            set => throw new LicenseException(typeof(DataGridControl), null,
                "Xceed DataGrid (stand-in): the licence key is not valid; the grid stays unlicensed.");
        }
    }

    /// <summary>The grid: a WPF DataGrid whose rows are <see cref="DataRow"/>s; it makes a column per property.</summary>
    public class DataGridControl : System.Windows.Controls.DataGrid
    {
        /// <summary>No licence key is ever accepted, so the grid is unlicensed and can't be made.</summary>
        public DataGridControl()
        {
            throw new LicenseException(typeof(DataGridControl), null, "Xceed DataGrid (stand-in): no valid licence key has been set.");
        }

        public bool ReadOnly
        {
            get => IsReadOnly;
            set => IsReadOnly = value;
        }

        /// <summary>True while a row is being edited or added.</summary>
        public bool IsBeingEdited => ((IEditableCollectionView)Items).IsEditingItem || ((IEditableCollectionView)Items).IsAddingNew;

        /// <summary>Ends the current edit and writes it to the item.</summary>
        public void EndEdit() => CommitEdit(DataGridEditingUnit.Row, true);

        protected override DependencyObject GetContainerForItemOverride() => new DataRow();
    }

    /// <summary>A row of <see cref="DataGridControl"/>; styles can target it.</summary>
    public class DataRow : DataGridRow
    {
    }
}

namespace Xceed.Wpf.DataGrid.Markup
{
    /// <summary>The XAML namespace of the grid's types (UC_DetailInstellingenFasering has a using of this namespace).</summary>
    public static class XamlNamespace
    {
        public const string Uri = "http://schemas.xceed.com/wpf/xaml/datagrid";
    }
}

namespace Xceed.Wpf.DataGrid.ValidationRules
{
    /// <summary>A rule that checks a cell's value.</summary>
    public abstract class CellValidationRule
    {
        public abstract ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo, CellValidationContext cellValidationContext);
    }

    /// <summary>The cell a <see cref="CellValidationRule"/> checks.</summary>
    public class CellValidationContext
    {
    }
}
