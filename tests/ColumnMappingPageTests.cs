/*
 * Tests the column mapping page by driving its controls inside a shown wizard form, then reading
 * back both the controls and the shared import context. The constructor builds a fresh context,
 * page and sheet for each test, and Dispose closes the sheet, so no state carries between tests.
 * Controls are found by name across the whole form, which ties the tests to those names. Mappings
 * are picked through the combo box, and typed columns are read from the context after the page is
 * asked to validate its children.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Wizard.UI;
using Xunit;

namespace _1099BImporter.Tests
{
	/// <summary>
	/// Drives the page in the wizard form, joined as Program joins them, with the form shown.
	/// </summary>
	public class ColumnMappingPageTests : IDisposable
	{
		private readonly TaxImportContext _context = new TaxImportContext();
		private readonly ColumnMappingPage _page;
		private readonly WizardSheet _sheet;

		public ColumnMappingPageTests()
		{
			_page = new ColumnMappingPage(_context);
			_sheet = new WizardSheet(_page);
			// Showing the form runs OnLoad, which raises SetActive on the page; the tests expect
			// that to fill the combo box and set the buttons.
			_sheet.Show();
		}

		public void Dispose()
		{
			_sheet.Dispose();
		}

		private T Find<T>(string name) where T : Control
		{
			// The search covers nested controls; indexing the first match throws if no control has
			// that name, and a control of another type fails the cast.
			return (T)_sheet.Controls.Find(name, true)[0];
		}

		private void Select(string mapping)
		{
			ComboBox comboBox = Find<ComboBox>("comboBox1");
			// IndexOf gives -1 for a mapping that is not listed, and that clears the selection.
			comboBox.SelectedIndex = comboBox.Items.IndexOf(mapping);
		}

		private bool Type(string box, string text)
		{
			Find<TextBox>(box).Text = text;
			// ValidateChildren returns false when any child's validation is cancelled, which lets
			// the tests spot rejected text.
			return _page.ValidateChildren();
		}

		private void AssertBox(string box, string text, bool enabled)
		{
			Assert.Equal(text, Find<TextBox>(box).Text);
			Assert.Equal(enabled, Find<TextBox>(box).Enabled);
		}

		private void AssertDateLabels(string bought, string sold)
		{
			Assert.Equal(bought, Find<Label>("dateBoughtLabel").Text);
			Assert.Equal(sold, Find<Label>("dateSoldLabel").Text);
		}

		[Fact]
		public void StartShowsTheMappingsWithBackAloneAndTheBoxesDisabled()
		{
			Assert.Equal(new object[] { "Common Mapping 1", "Common Mapping 2", "Common Mapping 3", "Custom" },
				Find<ComboBox>("comboBox1").Items.Cast<object>());
			Assert.True(Find<Button>("backButton").Enabled);
			Assert.False(Find<Button>("nextButton").Enabled);
			AssertBox("descriptionTextBox", "", false);
			AssertBox("costTextBox", "", false);
			Assert.False(Find<CheckBox>("gainskeeperCheckBox").Enabled);
		}

		[Fact]
		public void BrokerPresetStoresItsColumnsAndShowsThemDisabled()
		{
			Select("Common Mapping 3");

			// The expected values follow the context's property order, so this preset puts
			// quantity in column 2 and transaction type in column 1.
			Assert.Equal(new[] { 2, 0, 3, 6, 8, 5, 1 }, new[] { _context.QtyIndex, _context.DescriptionIndex,
				_context.DateBoughtIndex, _context.DateSoldIndex, _context.ProceedsIndex, _context.CostIndex, _context.TransactionTypeIndex });
			Assert.True(_context.IsGainsKeeper);
			AssertBox("quantityTextBox", "2", false);
			AssertBox("dateSoldTextBox", "6", false);
			AssertBox("transactionTextBox", "1", false);
			Assert.True(Find<CheckBox>("gainskeeperCheckBox").Checked);
			AssertDateLabels("Date Open Column:", "Date Closed Column:");
			Assert.True(Find<Button>("nextButton").Enabled);

			Select("Common Mapping 1");

			// Switching presets must overwrite every index, including setting the transaction type
			// back to -1 and emptying its box.
			Assert.Equal(new[] { 0, 1, 3, 4, 5, 6, -1 }, new[] { _context.QtyIndex, _context.DescriptionIndex,
				_context.DateBoughtIndex, _context.DateSoldIndex, _context.ProceedsIndex, _context.CostIndex, _context.TransactionTypeIndex });
			Assert.False(_context.IsGainsKeeper);
			AssertBox("transactionTextBox", "", false);
			Assert.False(Find<CheckBox>("gainskeeperCheckBox").Checked);
			AssertDateLabels("Date Bought Column:", "Date Sold Column:");

			// The wizard raises SetActive again when the user comes back to the page.
			typeof(InternalWizardPage).GetMethod("RaiseSetActive", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_page, null);

			// A second activation must not add the mappings twice or turn Next off while a preset
			// is still selected.
			Assert.Equal(4, Find<ComboBox>("comboBox1").Items.Count);
			Assert.True(Find<Button>("nextButton").Enabled);
		}

		[Fact]
		public void CustomStoresTypedColumnsOnValidation()
		{
			Select("Custom");

			// Custom opens with these starting columns in editable boxes.
			AssertBox("descriptionTextBox", "0", true);
			AssertBox("quantityTextBox", "1", true);
			AssertBox("dateBoughtTextBox", "2", true);
			AssertBox("dateSoldTextBox", "4", true);
			AssertBox("proceedsTextBox", "5", true);
			AssertBox("costTextBox", "3", true);

			Assert.True(Type("costTextBox", "7"));
			Assert.Equal(7, _context.CostIndex);

			// Non-numeric text fails validation, empties the box and marks the column absent with
			// -1.
			Assert.False(Type("costTextBox", "abc"));
			AssertBox("costTextBox", "", true);
			Assert.Equal(-1, _context.CostIndex);

			// An empty box passes validation but still stores -1.
			Assert.True(Type("quantityTextBox", ""));
			Assert.Equal(-1, _context.QtyIndex);
		}

		[Fact]
		public void OpenCloseCheckboxRelabelsDatesAndSetsIsGainsKeeper()
		{
			// Going through the first preset leaves the transaction box empty, which the checks
			// after ticking the box rely on.
			Select("Common Mapping 1");
			Select("Custom");
			CheckBox checkBox = Find<CheckBox>("gainskeeperCheckBox");

			checkBox.Checked = true;

			AssertDateLabels("Date Open Column:", "Date Closed Column:");
			AssertBox("transactionTextBox", "", true);
			Assert.True(_context.IsGainsKeeper);
			Assert.True(Type("transactionTextBox", "9"));
			Assert.Equal(9, _context.TransactionTypeIndex);

			// Unticking restores the bought and sold labels and disables the transaction box
			// again.
			checkBox.Checked = false;

			AssertDateLabels("Date Bought Column:", "Date Sold Column:");
			Assert.False(Find<TextBox>("transactionTextBox").Enabled);
			Assert.False(_context.IsGainsKeeper);
		}
	}
}
