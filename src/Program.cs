/*
 * Starts the importer as a wizard window that hosts the column mapping page over one shared import
 * context.
 */
using System;
using System.Windows.Forms;

namespace _1099BImporter
{
	internal static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new Wizard.UI.WizardSheet(new ColumnMappingPage(new TaxImportContext())));
		}
	}
}
