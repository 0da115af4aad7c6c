namespace _1099BImporter
{
	/// <summary>
	/// The shared state of the import. Indexes are zero-based column positions in the broker's
	/// report, and -1 means the column is absent.
	/// </summary>
	public class TaxImportContext
	{
		public int QtyIndex { get; set; }
		public int DescriptionIndex { get; set; }
		public int DateBoughtIndex { get; set; }
		public int DateSoldIndex { get; set; }
		public int ProceedsIndex { get; set; }
		public int CostIndex { get; set; }
		public int TransactionTypeIndex { get; set; }

		/// <summary>
		/// True when the report gives open/close dates instead of bought/sold dates.
		/// </summary>
		public bool IsGainsKeeper { get; set; }
	}
}
