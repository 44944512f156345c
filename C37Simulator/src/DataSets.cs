/*
 * Declares three typed DataSets. Each one creates exactly one typed DataTable and adds it to
 * Tables, so the same table is reached through Tables and through the underscore property. The
 * column order set in each table constructor is also the argument order of its Add...Row helper.
 * The CreateInstance overrides keep the typed table class when a table is copied.
 */
namespace C37Simulator
{
    using System.Data;

    // Typed DataSets behind the three grids of C37Sim; ProtokolWorker builds the frames from their
    // tables. Each DataSet holds one table named like the DataSet (the BindingSource DataMember).
    // The value columns are float, as ProtokolWorker unboxes them; Id and Normal are not read.

    public class Phasor : DataSet
    {
        public Phasor()
        {
            // The property is assigned before the table is added, and its setter is private, so it
            // always refers to the single table in Tables.
            _Phasor = new PhasorDataTable();
            Tables.Add(_Phasor);
        }

        public PhasorDataTable _Phasor { get; private set; }

        public class PhasorDataTable : DataTable
        {
            public PhasorDataTable() : base("Phasor")
            {
                Columns.Add("Name", typeof(string));
                // The defaults apply to rows the grid adds without values: a new phasor row starts
                // with both values 0, factor 1 and Typ "V"; Id has no default and stays DBNull.
                Columns.Add("Value_1", typeof(float)).DefaultValue = 0f;
                Columns.Add("Value_2", typeof(float)).DefaultValue = 0f;
                Columns.Add("Factor", typeof(float)).DefaultValue = 1f;
                Columns.Add("Typ", typeof(string)).DefaultValue = "V";
                Columns.Add("Id", typeof(uint));
            }

            public DataRow AddPhasorRow(string Name, float Value_1, float Value_2, float Factor, string Typ, uint Id)
            {
                // Rows.Add(params object[]) maps values to columns by position, so the parameters
                // must follow the Columns.Add order above; passing more values than there are
                // columns throws ArgumentException.
                return Rows.Add(Name, Value_1, Value_2, Factor, Typ, Id);
            }

            // Copy() creates its copy through this, so the copy is a PhasorDataTable too.
            protected override DataTable CreateInstance()
            {
                return new PhasorDataTable();
            }
        }
    }

    public class Analog : DataSet
    {
        public Analog()
        {
            _Analog = new AnalogDataTable();
            Tables.Add(_Analog);
        }

        public AnalogDataTable _Analog { get; private set; }

        public class AnalogDataTable : DataTable
        {
            public AnalogDataTable() : base("Analog")
            {
                Columns.Add("Name", typeof(string));
                Columns.Add("Value", typeof(float)).DefaultValue = 0f;
                // Unlike the phasor table, a new analog row's Factor defaults to 0, and its Typ to
                // "S".
                Columns.Add("Factor", typeof(float)).DefaultValue = 0f;
                Columns.Add("Typ", typeof(string)).DefaultValue = "S";
                Columns.Add("Id", typeof(uint));
            }

            public DataRow AddAnalogRow(string Name, float Value, float Factor, string Typ, uint Id)
            {
                return Rows.Add(Name, Value, Factor, Typ, Id);
            }

            protected override DataTable CreateInstance()
            {
                return new AnalogDataTable();
            }
        }
    }

    public class Digital : DataSet
    {
        public Digital()
        {
            _Digital = new DigitalDataTable();
            Tables.Add(_Digital);
        }

        public DigitalDataTable _Digital { get; private set; }

        public class DigitalDataTable : DataTable
        {
            public DigitalDataTable() : base("Digital")
            {
                // The digital table has no factor, type or Id column; its three columns match
                // AddDigitalRow's three values in order.
                Columns.Add("Name", typeof(string));
                Columns.Add("On", typeof(bool)).DefaultValue = false;
                Columns.Add("Normal", typeof(bool)).DefaultValue = false;
            }

            public DataRow AddDigitalRow(string Name, bool On, bool Normal)
            {
                return Rows.Add(Name, On, Normal);
            }

            protected override DataTable CreateInstance()
            {
                return new DigitalDataTable();
            }
        }
    }
}
