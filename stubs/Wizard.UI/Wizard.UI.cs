// Stands in for the Wizard.UI wizard library, which no package registry serves. It holds only
// what the importer calls: a page base class with its banner, and a form that hosts one page
// above a Back and a Next button.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Wizard.UI
{
	[Flags]
	public enum WizardButtons
	{
		Back = 1,
		Next = 2
	}

	/// <summary>
	/// The strip along the top of a page that shows its title and subtitle.
	/// </summary>
	public class WizardBanner : Panel
	{
		private readonly Label _titleLabel = new Label();
		private readonly Label _subtitleLabel = new Label();

		public WizardBanner()
		{
			Dock = DockStyle.Top;
			Height = 64;
			BackColor = SystemColors.Window;
			_titleLabel.Font = new Font(Font, FontStyle.Bold);
			_titleLabel.SetBounds(12, 10, 400, 20);
			_subtitleLabel.SetBounds(24, 34, 390, 20);
			Controls.Add(_titleLabel);
			Controls.Add(_subtitleLabel);
		}

		public string Title
		{
			get { return _titleLabel.Text; }
			set { _titleLabel.Text = value; }
		}

		public string Subtitle
		{
			get { return _subtitleLabel.Text; }
			set { _subtitleLabel.Text = value; }
		}
	}

	/// <summary>
	/// A wizard page: a banner above the page's own controls.
	/// </summary>
	public class InternalWizardPage : UserControl
	{
		public InternalWizardPage()
		{
			Controls.Add(Banner);
		}

		protected WizardBanner Banner { get; } = new WizardBanner();

		/// <summary>
		/// Raised by the wizard each time it shows the page.
		/// </summary>
		public event CancelEventHandler SetActive;

		internal void RaiseSetActive()
		{
			SetActive?.Invoke(this, new CancelEventArgs());
		}

		protected void SetWizardButtons(WizardButtons buttons)
		{
			((WizardSheet)ParentForm).SetWizardButtons(buttons);
		}
	}

	/// <summary>
	/// The wizard window: its page above a row with the Back and Next buttons.
	/// </summary>
	public class WizardSheet : Form
	{
		private readonly InternalWizardPage _page;
		private readonly Button _backButton = new Button();
		private readonly Button _nextButton = new Button();

		public WizardSheet(InternalWizardPage page)
		{
			_page = page;
			_backButton.Name = "backButton";
			_backButton.Text = "< Back";
			_backButton.SetBounds(page.Width - 170, page.Height + 8, 75, 23);
			_nextButton.Name = "nextButton";
			_nextButton.Text = "Next >";
			_nextButton.SetBounds(page.Width - 87, page.Height + 8, 75, 23);
			ClientSize = new Size(page.Width, page.Height + 40);
			Controls.Add(page);
			Controls.Add(_backButton);
			Controls.Add(_nextButton);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			_page.RaiseSetActive();
		}

		internal void SetWizardButtons(WizardButtons buttons)
		{
			_backButton.Enabled = (buttons & WizardButtons.Back) != 0;
			_nextButton.Enabled = (buttons & WizardButtons.Next) != 0;
		}
	}
}
