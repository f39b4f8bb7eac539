// Stand-in for the outside DataGridViewNumericUpDownElements library, which no package registry
// serves: a numeric grid column whose cells are plain text cells that show their number with the
// column's decimals and keep an entered number within the column's range. Only the members that
// the program calls are here.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DataGridViewNumericUpDownElements
{
    public class DataGridViewNumericUpDownColumn : DataGridViewColumn
    {
        public DataGridViewNumericUpDownColumn() : base(new DataGridViewNumericUpDownCell()) { }

        public int DecimalPlaces { get; set; }
        public decimal Increment { get; set; } = 1;
        public decimal Minimum { get; set; } = 0;
        public decimal Maximum { get; set; } = 100;
    }

    public class DataGridViewNumericUpDownCell : DataGridViewTextBoxCell
    {
        private DataGridViewNumericUpDownColumn Column { get { return OwningColumn as DataGridViewNumericUpDownColumn; } }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
            TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            decimal number;
            if (Column != null && value != null && decimal.TryParse(value.ToString(), out number))
                return number.ToString("F" + Column.DecimalPlaces);
            return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
            TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            string text = formattedValue == null ? "" : formattedValue.ToString().Trim();
            decimal number;
            if (text.Length == 0) return null;
            if (Column != null && decimal.TryParse(text, out number))
                return Math.Round(Math.Max(Column.Minimum, Math.Min(Column.Maximum, number)), Column.DecimalPlaces);
            return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
        }
    }
}
