/*
 * Declares typed DataTable and DataRow classes, nested in DataSet subclasses, for subject,
 * country, transport and product price data. Each table constructor names the table and adds its
 * columns with fixed CLR types. The NewRowFromBuilder and GetRowType overrides make DataTable
 * create the nested row class, so rows the table creates, through NewRow or Rows.Add, can be cast
 * to it, which the indexers rely on. Row properties read and write columns by name and unbox the
 * value, so reading a column that holds DBNull throws InvalidCastException; the Is…Null methods
 * are the check to make first.
 */
namespace Zendavio.LorsaVan.PhoboWebService {
    using System;
    using System.Data;

    // Typed tables the service returns; each table is named after the row element the service sends.

    public partial class Subjects : DataSet {
        public partial class SubjectDataTable : DataTable, System.Collections.IEnumerable {
            /// <summary>
            /// These column names must match the strings the row properties index by; a column
            /// missing under that name makes the property throw ArgumentException at run time.
            /// </summary>
            public SubjectDataTable() : base("Subject") {
                // No column sets AllowDBNull to false or a default value, so each column, the IDs
                // included, starts as DBNull in a new row.
                Columns.Add("subID", typeof(int));
                Columns.Add("subPersonKind", typeof(sbyte));
                Columns.Add("suhID", typeof(int));
                Columns.Add("suhIDInv", typeof(int));
                Columns.Add("suhcntID", typeof(int));
                Columns.Add("suhinvcntID", typeof(int));
                // The thirteen string columns come after the six numeric ones, so the column
                // positions run from 0 to 18.
                foreach (string lName in new string[] { "suhName", "suhName2", "suhStreet", "suhCity", "suhZIP", "suhPhone",
                    "suhinvName", "suhinvName2", "suhinvStreet", "suhinvCity", "suhinvZIP", "suhinvVATNumber", "suhinvDIC" })
                    Columns.Add(lName, typeof(string));
            }
            /// <summary>
            /// Both are shortcuts over Rows; an index outside 0..Count-1 throws from Rows, and the
            /// cast holds for rows this table created.
            /// </summary>
            public int Count { get { return Rows.Count; } }
            public SubjectRow this[int index] { get { return (SubjectRow)Rows[index]; } }
            /// <summary>
            /// Implementing IEnumerable lets foreach run over the table directly; the items come
            /// typed as object, so a SubjectRow loop variable casts each one.
            /// </summary>
            public System.Collections.IEnumerator GetEnumerator() { return Rows.GetEnumerator(); }
            /// <summary>
            /// DataTable uses this type for the row arrays it builds, e.g. from Select.
            /// </summary>
            protected override Type GetRowType() { return typeof(SubjectRow); }
            /// <summary>
            /// Each row the table creates comes through this factory, so it is a SubjectRow with
            /// this table's columns.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SubjectRow(builder); }
            /// <summary>
            /// Clone and Copy obtain the new table through CreateInstance, so the copy is again a
            /// SubjectDataTable.
            /// </summary>
            protected override DataTable CreateInstance() { return new SubjectDataTable(); }
        }

        public partial class SubjectRow : DataRow {
            /// <summary>
            /// Internal, so code outside the assembly gets rows from NewRow and not from the
            /// constructor.
            /// </summary>
            internal SubjectRow(DataRowBuilder rb) : base(rb) { }
            /// <summary>
            /// An unboxing cast: a DBNull in subID throws InvalidCastException; subID and
            /// subPersonKind have no Is…Null method.
            /// </summary>
            public int subID { get { return (int)this["subID"]; } set { this["subID"] = value; } }
            /// <summary>
            /// Unboxing straight to sbyte works because the sbyte column type makes the stored
            /// value an sbyte.
            /// </summary>
            public sbyte subPersonKind { get { return (sbyte)this["subPersonKind"]; } set { this["subPersonKind"] = value; } }
            public int suhID { get { return (int)this["suhID"]; } set { this["suhID"] = value; } }
            public int suhIDInv { get { return (int)this["suhIDInv"]; } set { this["suhIDInv"] = value; } }
            public int suhcntID { get { return (int)this["suhcntID"]; } set { this["suhcntID"] = value; } }
            public int suhinvcntID { get { return (int)this["suhinvcntID"]; } set { this["suhinvcntID"] = value; } }
            /// <summary>
            /// String getters cast as well, so a DBNull field throws instead of returning null;
            /// test with the matching Is…Null method first.
            /// </summary>
            public string suhName { get { return (string)this["suhName"]; } set { this["suhName"] = value; } }
            public string suhName2 { get { return (string)this["suhName2"]; } set { this["suhName2"] = value; } }
            public string suhStreet { get { return (string)this["suhStreet"]; } set { this["suhStreet"] = value; } }
            public string suhCity { get { return (string)this["suhCity"]; } set { this["suhCity"] = value; } }
            public string suhZIP { get { return (string)this["suhZIP"]; } set { this["suhZIP"] = value; } }
            public string suhPhone { get { return (string)this["suhPhone"]; } set { this["suhPhone"] = value; } }
            public string suhinvName { get { return (string)this["suhinvName"]; } set { this["suhinvName"] = value; } }
            public string suhinvName2 { get { return (string)this["suhinvName2"]; } set { this["suhinvName2"] = value; } }
            public string suhinvStreet { get { return (string)this["suhinvStreet"]; } set { this["suhinvStreet"] = value; } }
            public string suhinvCity { get { return (string)this["suhinvCity"]; } set { this["suhinvCity"] = value; } }
            public string suhinvZIP { get { return (string)this["suhinvZIP"]; } set { this["suhinvZIP"] = value; } }
            public string suhinvVATNumber { get { return (string)this["suhinvVATNumber"]; } set { this["suhinvVATNumber"] = value; } }
            public string suhinvDIC { get { return (string)this["suhinvDIC"]; } set { this["suhinvDIC"] = value; } }
            /// <summary>
            /// True also for a column left unset after NewRow, since no column has a default value.
            /// </summary>
            public bool IssuhIDNull() { return IsNull("suhID"); }
            public bool IssuhIDInvNull() { return IsNull("suhIDInv"); }
            public bool IssuhcntIDNull() { return IsNull("suhcntID"); }
            public bool IssuhinvcntIDNull() { return IsNull("suhinvcntID"); }
            public bool IssuhNameNull() { return IsNull("suhName"); }
            public bool IssuhName2Null() { return IsNull("suhName2"); }
            public bool IssuhStreetNull() { return IsNull("suhStreet"); }
            public bool IssuhCityNull() { return IsNull("suhCity"); }
            public bool IssuhZIPNull() { return IsNull("suhZIP"); }
            public bool IssuhPhoneNull() { return IsNull("suhPhone"); }
            public bool IssuhinvNameNull() { return IsNull("suhinvName"); }
            public bool IssuhinvName2Null() { return IsNull("suhinvName2"); }
            public bool IssuhinvStreetNull() { return IsNull("suhinvStreet"); }
            public bool IssuhinvCityNull() { return IsNull("suhinvCity"); }
            public bool IssuhinvZIPNull() { return IsNull("suhinvZIP"); }
            public bool IssuhinvVATNumberNull() { return IsNull("suhinvVATNumber"); }
            public bool IssuhinvDICNull() { return IsNull("suhinvDIC"); }
            /// <summary>
            /// Only these three columns have a setter to DBNull; the others can still be set to
            /// DBNull through the row indexer.
            /// </summary>
            public void SetsuhIDInvNull() { this["suhIDInv"] = DBNull.Value; }
            public void SetsuhcntIDNull() { this["suhcntID"] = DBNull.Value; }
            public void SetsuhinvcntIDNull() { this["suhinvcntID"] = DBNull.Value; }
        }
    }

    public partial class Countries : DataSet {
        public partial class CountryDataTable : DataTable, System.Collections.IEnumerable {
            /// <summary>
            /// Holds an ID and a text column, with the same typed access pattern as the subject
            /// table.
            /// </summary>
            public CountryDataTable() : base("Country") {
                Columns.Add("cntID", typeof(int));
                Columns.Add("cntText", typeof(string));
            }
            public int Count { get { return Rows.Count; } }
            public CountryRow this[int index] { get { return (CountryRow)Rows[index]; } }
            public System.Collections.IEnumerator GetEnumerator() { return Rows.GetEnumerator(); }
            protected override Type GetRowType() { return typeof(CountryRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CountryRow(builder); }
            protected override DataTable CreateInstance() { return new CountryDataTable(); }
        }

        public partial class CountryRow : DataRow {
            internal CountryRow(DataRowBuilder rb) : base(rb) { }
            public int cntID { get { return (int)this["cntID"]; } set { this["cntID"] = value; } }
            public string cntText { get { return (string)this["cntText"]; } set { this["cntText"] = value; } }
        }
    }

    public partial class Transports : DataSet {
        public partial class TransportDataTable : DataTable, System.Collections.IEnumerable {
            public TransportDataTable() : base("Transport") {
                Columns.Add("traID", typeof(int));
                Columns.Add("proCOD", typeof(int));
                Columns.Add("proDescription", typeof(string));
                Columns.Add("proDescriptionLong", typeof(string));
                Columns.Add("traDeliveryDays", typeof(int));
                Columns.Add("prsID", typeof(int));
                Columns.Add("pswPrice", typeof(decimal));
                Columns.Add("pswPriceMult", typeof(int));
                // An int column, not bool; the row property returns the stored int as it is.
                Columns.Add("traCanFree", typeof(int));
            }
            public int Count { get { return Rows.Count; } }
            public TransportRow this[int index] { get { return (TransportRow)Rows[index]; } }
            public System.Collections.IEnumerator GetEnumerator() { return Rows.GetEnumerator(); }
            protected override Type GetRowType() { return typeof(TransportRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TransportRow(builder); }
            protected override DataTable CreateInstance() { return new TransportDataTable(); }
        }

        public partial class TransportRow : DataRow {
            internal TransportRow(DataRowBuilder rb) : base(rb) { }
            public int traID { get { return (int)this["traID"]; } set { this["traID"] = value; } }
            public int proCOD { get { return (int)this["proCOD"]; } set { this["proCOD"] = value; } }
            public string proDescription { get { return (string)this["proDescription"]; } set { this["proDescription"] = value; } }
            public string proDescriptionLong { get { return (string)this["proDescriptionLong"]; } set { this["proDescriptionLong"] = value; } }
            public int traDeliveryDays { get { return (int)this["traDeliveryDays"]; } set { this["traDeliveryDays"] = value; } }
            public int prsID { get { return (int)this["prsID"]; } set { this["prsID"] = value; } }
            public decimal pswPrice { get { return (decimal)this["pswPrice"]; } set { this["pswPrice"] = value; } }
            public int pswPriceMult { get { return (int)this["pswPriceMult"]; } set { this["pswPriceMult"] = value; } }
            public int traCanFree { get { return (int)this["traCanFree"]; } set { this["traCanFree"] = value; } }
            /// <summary>
            /// Only prsID has a null test; the other transport getters throw InvalidCastException
            /// when their field holds DBNull.
            /// </summary>
            public bool IsprsIDNull() { return IsNull("prsID"); }
        }
    }

    public partial class ProductPrices : DataSet {
        public partial class ProductPriceDataTable : DataTable {
            /// <summary>
            /// This table has no row class, indexer or IEnumerable, so its rows are plain DataRow
            /// objects read by name, e.g. row["pswPrice"] as a boxed decimal.
            /// </summary>
            public ProductPriceDataTable() : base("ProductPrice") {
                Columns.Add("proID", typeof(int));
                Columns.Add("pswPrice", typeof(decimal));
                Columns.Add("crcShortName", typeof(string));
            }
            /// <summary>
            /// Clone and Copy still produce a ProductPriceDataTable through this override.
            /// </summary>
            protected override DataTable CreateInstance() { return new ProductPriceDataTable(); }
        }
    }
}
