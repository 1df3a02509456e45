// Stand-in for ArcGIS Pro's geodatabase SDK. A file geodatabase is its .gdb folder, and a dataset
// is the file <name>.csv in it: a header row of field names, then one row a line.
using System.Globalization;

namespace ArcGIS.Core.Data
{
    public class FileGeodatabaseConnectionPath
    {
        public FileGeodatabaseConnectionPath(Uri path)
        {
            Path = path;
        }

        public Uri Path { get; }
    }

    public class Geodatabase : IDisposable
    {
        private readonly string _folder;

        public Geodatabase(FileGeodatabaseConnectionPath connectionPath)
        {
            _folder = connectionPath.Path.LocalPath;
        }

        /// <summary>Opens the dataset; a missing one throws.</summary>
        public T OpenDataset<T>(string name) where T : Table, new()
        {
            T dataset = new T();
            dataset.Load(DatasetFile(name));
            return dataset;
        }

        /// <summary>Reads the dataset's definition; a missing one throws.</summary>
        public T GetDefinition<T>(string name) where T : TableDefinition, new()
        {
            DatasetFile(name);
            return new T();
        }

        private string DatasetFile(string name)
        {
            string file = Path.Combine(_folder, name + ".csv");
            if (!File.Exists(file))
                throw new FileNotFoundException("The dataset " + name + " does not exist.", file);
            return file;
        }

        public void Dispose()
        {
        }
    }

    public class TableDefinition : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public class QueryFilter
    {
        /// <summary>A clause of the form field = value.</summary>
        public string WhereClause { get; set; } = "";
    }

    public class Table : IDisposable
    {
        private string[] _fields;
        private List<object[]> _rows;

        internal void Load(string file)
        {
            string[] lines = File.ReadAllLines(file).Where(l => l.Trim() != "").ToArray();
            _fields = lines[0].Split(',').Select(f => f.Trim()).ToArray();
            _rows = lines.Skip(1).Select(l => l.Split(',').Select(Cell).ToArray()).ToList();
        }

        /// <summary>A cell that parses as a number comes back as double.</summary>
        private static object Cell(string text)
        {
            text = text.Trim();
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double number) ? number : text;
        }

        /// <summary>The field's index, or -1 when there is no such field.</summary>
        internal static int FieldIndex(string[] fields, string fieldName)
        {
            return Array.FindIndex(fields, f => string.Equals(f, fieldName.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Gives the rows where the filter's field = value clause holds; no clause gives every row.</summary>
        public RowCursor Search(QueryFilter queryFilter, bool useRecyclingCursor)
        {
            IEnumerable<object[]> rows = _rows;
            string[] clause = queryFilter.WhereClause.Split('=');
            if (clause.Length == 2)
            {
                int field = FieldIndex(_fields, clause[0]);
                object value = Cell(clause[1].Trim().Trim('\''));
                rows = rows.Where(r => Equals(r[field], value));
            }
            return new RowCursor(rows.Select(r => new Row(_fields, r)).ToList());
        }

        public void Dispose()
        {
        }
    }

    public class FeatureClass : Table
    {
    }

    public class RowCursor : IDisposable
    {
        private readonly List<Row> _rows;
        private int _position = -1;

        internal RowCursor(List<Row> rows)
        {
            _rows = rows;
        }

        public Row Current
        {
            get { return _rows[_position]; }
        }

        public bool MoveNext()
        {
            return ++_position < _rows.Count;
        }

        public void Dispose()
        {
        }
    }

    public class Row : IDisposable
    {
        private readonly string[] _fields;
        private readonly object[] _values;

        internal Row(string[] fields, object[] values)
        {
            _fields = fields;
            _values = values;
        }

        /// <summary>The field's index, or -1 when the row has no such field.</summary>
        public int FindField(string fieldName)
        {
            return Table.FieldIndex(_fields, fieldName);
        }

        public object this[int index]
        {
            get { return _values[index]; }
        }

        public void Dispose()
        {
        }
    }
}
