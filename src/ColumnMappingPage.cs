/*
 * A wizard page where the user says which columns of an input file hold the stock description,
 * quantity, dates, cost, proceeds and transaction type. Each choice is written as an index into
 * the shared TaxImportContext, where -1 means unset. Picking a combo entry writes a preset set of
 * indexes, and UpdateDisplay then copies them into the text boxes. Only the Custom entry lets the
 * user edit the boxes. Each box's Validating handler then parses its text back into the matching
 * context index.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace _1099BImporter
{
	public class ColumnMappingPage : Wizard.UI.InternalWizardPage
	{
		/// <summary>
		/// Receives every index this page chooses and the IsGainsKeeper flag, so later readers see
		/// the user's final mapping.
		/// </summary>
		private readonly TaxImportContext _context;

		#region Init

		public ColumnMappingPage(TaxImportContext context)
		{
			_context = context;

			InitializeComponent();
		}

		#endregion Init

		#region Properties

		/// <summary>
		/// Runs each time the page is shown. Entries are added only while the list is empty, so
		/// coming back to this page neither duplicates them nor invalidates the earlier
		/// SelectedIndex.
		/// </summary>
		private void ColumnMappingPage_SetActive(object sender, CancelEventArgs e)
		{
			// A mapping chosen on an earlier visit keeps Next enabled.
			SetWizardButtons(comboBox1.SelectedIndex == -1 ? Wizard.UI.WizardButtons.Back : Wizard.UI.WizardButtons.Back | Wizard.UI.WizardButtons.Next);

			if (comboBox1.Items.Count == 0)
			{
				comboBox1.Items.AddRange(new object[] { "Common Mapping 1",
													"Common Mapping 2",
													"Common Mapping 3",
													"Custom" });
			}
		}

		#endregion Properties

		#region GUI Handlers

		/// <summary>
		/// The three presets set all seven indexes plus IsGainsKeeper. Custom seeds starting
		/// indexes but leaves IsGainsKeeper as it was. Any selection counts as a usable mapping, so
		/// Next is enabled afterwards.
		/// </summary>
		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			bool enableTextViews = false;

			switch (comboBox1.SelectedIndex)
			{
				case 0:
					//common mapping 1
					//TD Ameritrade
					_context.QtyIndex = 0;
					_context.DescriptionIndex = 1;
					_context.DateBoughtIndex = 3;
					_context.DateSoldIndex = 4;
					_context.ProceedsIndex = 5;
					_context.CostIndex = 6;
					// -1 leaves this preset without a transaction-type column, so its box shows
					// empty.
					_context.TransactionTypeIndex = -1;
					_context.IsGainsKeeper = false;
					break;

				case 1:
					//common mapping 2
					_context.QtyIndex = 1;
					_context.DescriptionIndex = 0;
					_context.DateBoughtIndex = 2;
					_context.DateSoldIndex = 3;
					_context.ProceedsIndex = 4;
					_context.CostIndex = 5;
					_context.TransactionTypeIndex = -1;
					_context.IsGainsKeeper = false;
					break;

				case 2:
					//common mapping 3 - GainsKeeper
					_context.QtyIndex = 2;
					_context.DescriptionIndex = 0;
					_context.DateBoughtIndex = 3;
					_context.DateSoldIndex = 6;
					_context.ProceedsIndex = 8;
					_context.CostIndex = 5;
					_context.TransactionTypeIndex = 1;
					_context.IsGainsKeeper = true;
					break;

				case 3:	//custom
					_context.QtyIndex = 1;
					_context.DescriptionIndex = 0;
					_context.DateBoughtIndex = 2;
					_context.DateSoldIndex = 4;
					_context.ProceedsIndex = 5;
					_context.CostIndex = 3;
					_context.TransactionTypeIndex = -1;
					enableTextViews = true;
					break;
			}

			UpdateDisplay(enableTextViews);
			SetWizardButtons(Wizard.UI.WizardButtons.Back | Wizard.UI.WizardButtons.Next);
		}

		/// <summary>
		/// Enables the editable controls only for Custom, then mirrors the context into the boxes.
		/// For example, a CostIndex of 6 shows as "6", and -1 shows as an empty box.
		/// </summary>
		private void UpdateDisplay(bool enableTextViews)
		{
			descriptionTextBox.Enabled = enableTextViews;
			dateBoughtTextBox.Enabled = enableTextViews;
			dateSoldTextBox.Enabled = enableTextViews;
			quantityTextBox.Enabled = enableTextViews;
			costTextBox.Enabled = enableTextViews;
			proceedsTextBox.Enabled = enableTextViews;
			gainskeeperCheckBox.Enabled = enableTextViews;

			// Setting Checked here raises CheckedChanged when the value changes. That handler
			// enables the transaction box without checking enableTextViews, so the next line must run
			// after it to keep the box disabled for presets.
			gainskeeperCheckBox.Checked = _context.IsGainsKeeper;
			transactionTextBox.Enabled = gainskeeperCheckBox.Checked && enableTextViews;

			quantityTextBox.Text = (_context.QtyIndex == -1) ? "" : _context.QtyIndex.ToString();
			descriptionTextBox.Text = (_context.DescriptionIndex == -1) ? "" : _context.DescriptionIndex.ToString();
			dateBoughtTextBox.Text = (_context.DateBoughtIndex == -1) ? "" : _context.DateBoughtIndex.ToString();
			dateSoldTextBox.Text = (_context.DateSoldIndex == -1) ? "" : _context.DateSoldIndex.ToString();
			proceedsTextBox.Text = (_context.ProceedsIndex == -1) ? "" : _context.ProceedsIndex.ToString();
			costTextBox.Text = (_context.CostIndex == -1) ? "" : _context.CostIndex.ToString();
			transactionTextBox.Text = (_context.TransactionTypeIndex == -1) ? "" : _context.TransactionTypeIndex.ToString();
		}

		/// <summary>
		/// Runs on user clicks and also when UpdateDisplay sets Checked. It copies the box state
		/// into IsGainsKeeper and swaps the date labels between Bought/Sold and Open/Close wording.
		/// </summary>
		private void gainskeeperCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			transactionTextBox.Enabled = gainskeeperCheckBox.Checked;
			transactionTextBox.Text = (_context.TransactionTypeIndex == -1) ? "" : _context.TransactionTypeIndex.ToString();
			_context.IsGainsKeeper = gainskeeperCheckBox.Checked;

			if (gainskeeperCheckBox.Checked)
			{
				dateBoughtLabel.Text = "Date Open Column:";
				dateSoldLabel.Text = "Date Closed Column:";
			}
			else
			{
				dateBoughtLabel.Text = "Date Bought Column:";
				dateSoldLabel.Text = "Date Sold Column:";
			}
		}


		/// <summary>
		/// Shared Validating handler for all seven text boxes. Empty text stores -1, and digits
		/// store their value: "3" stores 3. Text that UInt32.Parse rejects, such as "-2" or "abc",
		/// cancels validation, clears the box and stores -1.
		/// </summary>
		private void textBox_TextValidation(object sender, CancelEventArgs e)
		{
			TextBox tb = (TextBox)sender;
			int index = -1;

			try
			{
				if (tb.Text.Length != 0)
				{
					index = (int)UInt32.Parse(tb.Text);
				}
			}
			catch (Exception)
			{
				// Cancelling the Validating event keeps focus in the box until it holds acceptable
				// text.
				e.Cancel = true;
				tb.Text = "";
			}
			finally
			{
				// Sits in finally so the matching context index is updated on both success and
				// failure, leaving it consistent with what the box now shows.
				if (tb == descriptionTextBox)
					_context.DescriptionIndex = index;
				else if (tb == dateBoughtTextBox)
					_context.DateBoughtIndex = index;
				else if (tb == dateSoldTextBox)
					_context.DateSoldIndex = index;
				else if (tb == quantityTextBox)
					_context.QtyIndex = index;
				else if (tb == costTextBox)
					_context.CostIndex = index;
				else if (tb == proceedsTextBox)
					_context.ProceedsIndex = index;
				else if (tb == transactionTextBox)
					_context.TransactionTypeIndex = index;
			}
		}

		#endregion GUI Handlers

		#region Component Designer generated code

		/// <summary>
		/// Disposes the designer's component container only on an explicit dispose, then lets the
		/// base page release its own resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.descriptionTextBox = new System.Windows.Forms.TextBox();
			this.dateBoughtLabel = new System.Windows.Forms.Label();
			this.dateBoughtTextBox = new System.Windows.Forms.TextBox();
			this.dateSoldTextBox = new System.Windows.Forms.TextBox();
			this.dateSoldLabel = new System.Windows.Forms.Label();
			this.quantityTextBox = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.costTextBox = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.proceedsTextBox = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.transactionTextBox = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.gainskeeperCheckBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// Banner
			// 
			this.Banner.Subtitle = "Pick a broker below or enter the columns manually";
			this.Banner.Title = "From which broker does this file come from?";
			// 
			// comboBox1
			// 
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.Location = new System.Drawing.Point(138, 71);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(270, 21);
			this.comboBox1.TabIndex = 1;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(24, 74);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Input File Type:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(24, 108);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(132, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Stock Description Column:";
			// 
			// descriptionTextBox
			// 
			this.descriptionTextBox.Enabled = false;
			this.descriptionTextBox.Location = new System.Drawing.Point(171, 105);
			this.descriptionTextBox.Name = "descriptionTextBox";
			this.descriptionTextBox.Size = new System.Drawing.Size(28, 20);
			this.descriptionTextBox.TabIndex = 4;
			this.descriptionTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_TextValidation);
			// 
			// dateBoughtLabel
			// 
			this.dateBoughtLabel.AutoSize = true;
			this.dateBoughtLabel.Location = new System.Drawing.Point(24, 141);
			this.dateBoughtLabel.Name = "dateBoughtLabel";
			this.dateBoughtLabel.Size = new System.Drawing.Size(108, 13);
			this.dateBoughtLabel.TabIndex = 5;
			this.dateBoughtLabel.Text = "Date Bought Column:";
			// 
			// dateBoughtTextBox
			// 
			this.dateBoughtTextBox.Enabled = false;
			this.dateBoughtTextBox.Location = new System.Drawing.Point(171, 138);
			this.dateBoughtTextBox.Name = "dateBoughtTextBox";
			this.dateBoughtTextBox.Size = new System.Drawing.Size(28, 20);
			this.dateBoughtTextBox.TabIndex = 6;
			this.dateBoughtTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_TextValidation);
			// 
			// dateSoldTextBox
			// 
			this.dateSoldTextBox.Enabled = false;
			this.dateSoldTextBox.Location = new System.Drawing.Point(171, 171);
			this.dateSoldTextBox.Name = "dateSoldTextBox";
			this.dateSoldTextBox.Size = new System.Drawing.Size(28, 20);
			this.dateSoldTextBox.TabIndex = 8;
			this.dateSoldTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_TextValidation);
			// 
			// dateSoldLabel
			// 
			this.dateSoldLabel.AutoSize = true;
			this.dateSoldLabel.Location = new System.Drawing.Point(24, 174);
			this.dateSoldLabel.Name = "dateSoldLabel";
			this.dateSoldLabel.Size = new System.Drawing.Size(95, 13);
			this.dateSoldLabel.TabIndex = 7;
			this.dateSoldLabel.Text = "Date Sold Column:";
			// 
			// quantityTextBox
			// 
			this.quantityTextBox.Enabled = false;
			this.quantityTextBox.Location = new System.Drawing.Point(380, 105);
			this.quantityTextBox.Name = "quantityTextBox";
			this.quantityTextBox.Size = new System.Drawing.Size(28, 20);
			this.quantityTextBox.TabIndex = 10;
			this.quantityTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_TextValidation);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(229, 108);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(118, 13);
			this.label5.TabIndex = 9;
			this.label5.Text = "Stock Quantity Column:";
			// 
			// costTextBox
			// 
			this.costTextBox.Enabled = false;
			this.costTextBox.Location = new System.Drawing.Point(380, 138);
			this.costTextBox.Name = "costTextBox";
			this.costTextBox.Size = new System.Drawing.Size(28, 20);
			this.costTextBox.TabIndex = 12;
			this.costTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_TextValidation);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(229, 141);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(69, 13);
			this.label6.TabIndex = 11;
			this.label6.Text = "Cost Column:";
			// 
			// proceedsTextBox
			// 
			this.proceedsTextBox.Enabled = false;
			this.proceedsTextBox.Location = new System.Drawing.Point(380, 171);
			this.proceedsTextBox.Name = "proceedsTextBox";
			this.proceedsTextBox.Size = new System.Drawing.Size(28, 20);
			this.proceedsTextBox.TabIndex = 14;
			this.proceedsTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_TextValidation);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(229, 174);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(93, 13);
			this.label7.TabIndex = 13;
			this.label7.Text = "Proceeds Column:";
			// 
			// transactionTextBox
			// 
			this.transactionTextBox.Enabled = false;
			this.transactionTextBox.Location = new System.Drawing.Point(380, 205);
			this.transactionTextBox.Name = "transactionTextBox";
			this.transactionTextBox.Size = new System.Drawing.Size(28, 20);
			this.transactionTextBox.TabIndex = 18;
			this.transactionTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_TextValidation);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(229, 208);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(143, 13);
			this.label9.TabIndex = 17;
			this.label9.Text = "Transaction Description Col.:";
			// 
			// gainskeeperCheckBox
			// 
			this.gainskeeperCheckBox.AutoSize = true;
			this.gainskeeperCheckBox.Enabled = false;
			this.gainskeeperCheckBox.Location = new System.Drawing.Point(27, 243);
			this.gainskeeperCheckBox.Name = "gainskeeperCheckBox";
			this.gainskeeperCheckBox.Size = new System.Drawing.Size(331, 17);
			this.gainskeeperCheckBox.TabIndex = 19;
			this.gainskeeperCheckBox.Text = "Input file reports Open/Close dates instead of Bought/Sold dates";
			this.gainskeeperCheckBox.UseVisualStyleBackColor = true;
			this.gainskeeperCheckBox.CheckedChanged += new System.EventHandler(this.gainskeeperCheckBox_CheckedChanged);
			// 
			// ColumnMappingPage
			// 
			this.Controls.Add(this.gainskeeperCheckBox);
			this.Controls.Add(this.transactionTextBox);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.proceedsTextBox);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.costTextBox);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.quantityTextBox);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.dateSoldTextBox);
			this.Controls.Add(this.dateSoldLabel);
			this.Controls.Add(this.dateBoughtTextBox);
			this.Controls.Add(this.dateBoughtLabel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.descriptionTextBox);
			this.Controls.Add(this.comboBox1);
			this.Name = "ColumnMappingPage";
			this.Size = new System.Drawing.Size(432, 276);
			this.SetActive += new System.ComponentModel.CancelEventHandler(this.ColumnMappingPage_SetActive);
			this.Controls.SetChildIndex(this.comboBox1, 0);
			this.Controls.SetChildIndex(this.descriptionTextBox, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.dateBoughtLabel, 0);
			this.Controls.SetChildIndex(this.dateBoughtTextBox, 0);
			this.Controls.SetChildIndex(this.dateSoldLabel, 0);
			this.Controls.SetChildIndex(this.dateSoldTextBox, 0);
			this.Controls.SetChildIndex(this.label5, 0);
			this.Controls.SetChildIndex(this.quantityTextBox, 0);
			this.Controls.SetChildIndex(this.label6, 0);
			this.Controls.SetChildIndex(this.costTextBox, 0);
			this.Controls.SetChildIndex(this.label7, 0);
			this.Controls.SetChildIndex(this.proceedsTextBox, 0);
			this.Controls.SetChildIndex(this.Banner, 0);
			this.Controls.SetChildIndex(this.label9, 0);
			this.Controls.SetChildIndex(this.transactionTextBox, 0);
			this.Controls.SetChildIndex(this.gainskeeperCheckBox, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

        }
		#endregion
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox descriptionTextBox;
		private System.Windows.Forms.Label dateBoughtLabel;
		private System.Windows.Forms.TextBox dateBoughtTextBox;
		private System.Windows.Forms.TextBox dateSoldTextBox;
		private System.Windows.Forms.Label dateSoldLabel;
		private System.Windows.Forms.TextBox quantityTextBox;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox costTextBox;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox proceedsTextBox;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox transactionTextBox;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.CheckBox gainskeeperCheckBox;
	}
}
