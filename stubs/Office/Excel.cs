// Stands in for Excel's object model (Microsoft.Office.Interop.Excel), which can't be had here:
// one workbook kept in memory, with the members that the add-in and the example host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Reflection;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlMousePointer
    {
        xlDefault = -4143,
        xlWait = 2
    }

    public class Application
    {
        /// <summary>
        /// Excel starts with no workbook open; this stub starts with one sheet, Sheet1, already
        /// active.
        /// </summary>
        public Application()
        {
            Sheets = new Sheets(this);
            Sheets.Add();
        }

        public Sheets Worksheets => Sheets;

        public Sheets Sheets { get; }

        public dynamic ActiveSheet { get; set; }

        public bool Interactive { get; set; } = true;

        public XlMousePointer Cursor { get; set; } = XlMousePointer.xlDefault;
    }

    /// <summary>The workbook's sheets; Add makes the new sheet the active one, as Excel does.</summary>
    public class Sheets : IEnumerable
    {
        private readonly Application _application;
        private readonly List<Worksheet> _sheets = new List<Worksheet>();

        public Sheets(Application application)
        {
            _application = application;
        }

        public object Add()
        {
            lock (_sheets)
            {
                var sheet = new Worksheet(_application, "Sheet" + (_sheets.Count + 1));
                // New sheets go last here; Excel puts a sheet added without a position before the
                // active sheet.
                _sheets.Add(sheet);
                _application.ActiveSheet = sheet;
                return sheet;
            }
        }

        public IEnumerator GetEnumerator()
        {
            lock (_sheets)
            {
                return _sheets.ToList().GetEnumerator();
            }
        }
    }

    public class Worksheet
    {
        public Worksheet(Application application, string name)
        {
            Application = application;
            Name = name;
        }

        /// <summary>
        /// Any name is accepted here; Excel rejects duplicates, names over 31 characters, and
        /// characters such as / or ?.
        /// </summary>
        public string Name { get; set; }

        public Application Application { get; }

        public CustomProperties CustomProperties { get; } = new CustomProperties();

        public Range Cells { get; } = new Range();
    }

    public class CustomProperties : IEnumerable
    {
        private readonly List<CustomProperty> _properties = new List<CustomProperty>();

        /// <summary>Excel keeps the value as text.</summary>
        public CustomProperty Add(string name, object value)
        {
            var property = new CustomProperty(this, name, value?.ToString());
            _properties.Add(property);
            return property;
        }

        internal void Remove(CustomProperty property)
        {
            _properties.Remove(property);
        }

        public IEnumerator GetEnumerator()
        {
            return _properties.ToList().GetEnumerator();
        }
    }

    /// <summary>Answers late-bound member names whatever their case, as Excel's COM objects do.</summary>
    public class CustomProperty : DynamicObject
    {
        private readonly CustomProperties _parent;

        public CustomProperty(CustomProperties parent, string name, string value)
        {
            _parent = parent;
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public string Value { get; }

        public void Delete()
        {
            _parent.Remove(this);
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            var property = GetType().GetProperty(binder.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            result = property?.GetValue(this);
            return property != null;
        }
    }

    /// <summary>A sheet's cells, by 1-based row and column.</summary>
    public class Range
    {
        private readonly Dictionary<Tuple<int, int>, object> _cells = new Dictionary<Tuple<int, int>, object>();

        /// <summary>
        /// Excel's Cells[row, column] gives a Range and rejects indexes outside the sheet; here any
        /// integers work and give the stored value, or null.
        /// </summary>
        public object this[int row, int column]
        {
            get
            {
                lock (_cells)
                {
                    return _cells.TryGetValue(Tuple.Create(row, column), out var value) ? value : null;
                }
            }
            set
            {
                lock (_cells)
                {
                    _cells[Tuple.Create(row, column)] = value;
                }
            }
        }

        /// <summary>The last row and column that hold a value.</summary>
        public int RowCount => Keys().Select(k => k.Item1).DefaultIfEmpty().Max();

        public int ColumnCount => Keys().Select(k => k.Item2).DefaultIfEmpty().Max();

        public void Clear()
        {
            lock (_cells)
            {
                _cells.Clear();
            }
        }

        private List<Tuple<int, int>> Keys()
        {
            lock (_cells)
            {
                return _cells.Keys.ToList();
            }
        }
    }
}
