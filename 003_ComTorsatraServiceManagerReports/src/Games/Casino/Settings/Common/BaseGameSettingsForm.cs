/*
 * Tabbed wizard window with game math, autocontrol and jackpot settings pages, a label for a total
 * or a warning, and a save button. Pages are added on Load through the virtual AddPages, so a
 * subclass can add more pages and choose when to show them. The page, saving, editing and close
 * members wrap their work in Invoke so other threads can drive them once the form's handle exists.
 * The label setters touch the control directly and must be called on the UI thread.
 */
using System;
using System.Windows.Forms;
using Com.Torsatra.ServiceManager.BizLogic;
using DevExpress.XtraEditors;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common
{
    internal class BaseGameSettingsForm : UIComponents.UserGUI.TabbedWizardForm
    {
        private readonly JackpotsSettingsControl jackpotsSettingsControl;
        private readonly GameMathSettingsControl gameMathSettingsControl;
        private readonly AutocontrolControl autocontrolControl;

        /// <summary>
        /// The three page controls are created here but become pages only when Load runs AddPages;
        /// saving starts disabled and the label starts empty and hidden.
        /// </summary>
        protected BaseGameSettingsForm() {
            InitializeComponent();
            gameMathSettingsControl = new GameMathSettingsControl();
            jackpotsSettingsControl = new JackpotsSettingsControl();
            autocontrolControl = new AutocontrolControl();

            TotalText = string.Empty;
            saveButton.Enabled = false;
            ShowWarning = false;
        }

        /// <summary>
        /// Adds the three pages, then hides all of them through the Enabled setters; an override
        /// decides which pages to show later.
        /// </summary>
        protected virtual void AddPages() {
            AddPage(gameMathSettingsControl, "Game Math");
            AddPage(autocontrolControl, "AutoControl");
            AddPage(jackpotsSettingsControl, "Jackpots Settings");

            GameMathSettingsEnabled = false;
            AutocontrolControlSettingsEnabled = false;
            JackpotsSettingsEnabled = false;
        }

        public JackpotsSettingsControl JackpotsSettingsControl
        {
            get { return jackpotsSettingsControl; }
        }

        public GameMathSettingsControl GameMathSettingsControl
        {
            get { return gameMathSettingsControl; }
        }

        public AutocontrolControl AutocontrolControl
        {
            get { return autocontrolControl; }
        }

        /// <summary>
        /// Write-only; passes the value to VisiblePage for the jackpots page on the UI thread.
        /// </summary>
        public bool JackpotsSettingsEnabled
        {
            set {
                Invoke(new MethodInvoker(delegate { VisiblePage(jackpotsSettingsControl, value); }));
            }
        }

        public bool GameMathSettingsEnabled
        {
            set {
                Invoke(new MethodInvoker(delegate { VisiblePage(gameMathSettingsControl, value); }));
            }
        }

        public bool AutocontrolControlSettingsEnabled
        {
            set {
                Invoke(new MethodInvoker(delegate { VisiblePage(autocontrolControl, value); }));
            }
        }

        /// <summary>
        /// Wired to Load in InitializeComponent, so the pages are added once, after the handle that
        /// Invoke needs has been created.
        /// </summary>
        private void BaseGameSettingsForm_Load(object sender, EventArgs e) {
            AddPages();
        }

        /// <summary>
        /// Created in InitializeComponent and shared by TotalText and TotalWarningText, which
        /// differ only in text color.
        /// </summary>
        protected DevExpress.XtraEditors.LabelControl warningLabel;

        /// <summary>
        /// Shows the text in red; without Invoke, this must be called on the UI thread.
        /// </summary>
        public string TotalWarningText
        {
            set { 
            warningLabel.ForeColor = System.Drawing.Color.Red;
            warningLabel.Text = value; 
        }
        }
        /// <summary>
        /// Same label as TotalWarningText, but shown in black for an ordinary total.
        /// </summary>
        public string TotalText
        {
            set {
            warningLabel.ForeColor = System.Drawing.Color.Black;
            warningLabel.Text = value; 
        }
        }

        public bool ShowWarning
        {
            set { warningLabel.Visible = value; }
        }

        public bool EnableSaving
        {
            set { Invoke(new MethodInvoker(delegate { saveButton.Enabled = value; })); }
        }

        public bool EditingEnabled
        {
            // One chained assignment gives all three page controls the same Enabled value inside a
            // single Invoke.
            set { Invoke(new MethodInvoker(delegate { JackpotsSettingsControl.Enabled = GameMathSettingsControl.Enabled = AutocontrolControl.Enabled = value; })); }
        }

        /// <summary>
        /// Switches read-only mode on each page through DevExpressControlHelper, all inside one
        /// Invoke.
        /// </summary>
        public bool ReadonlyControls
        {
            set {
                Invoke(new MethodInvoker(delegate {
                                             UIComponents.BaseUIC.DevExpressControlHelper.SetReadonly(value, jackpotsSettingsControl);
                                             UIComponents.BaseUIC.DevExpressControlHelper.SetReadonly(value, gameMathSettingsControl);
                                             UIComponents.BaseUIC.DevExpressControlHelper.SetReadonly(value, autocontrolControl);
                                         }));
            }
        }

        /// <summary>
        /// Chained assignment runs right to left, so the jackpots page setter runs first; each
        /// setter does its own Invoke.
        /// </summary>
        public bool PagesEnabled
        {
            set { GameMathSettingsEnabled = AutocontrolControlSettingsEnabled = JackpotsSettingsEnabled = value; }
        }

        /// <summary>
        /// Hides the non-virtual Form.Close with a version that closes through Invoke; calls made
        /// through a Form reference still reach the base method directly.
        /// </summary>
        public void Close() {
            Invoke(new MethodInvoker(delegate { base.Close(); }));
        }

        /// <summary>
        /// Designer container; Dispose releases it only when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.warningLabel = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.SuspendLayout();
            // 
            // prevButton
            // 
            this.prevButton.Location = new System.Drawing.Point(677, 378);
            this.prevButton.TabIndex = 3;
            // 
            // nextButton
            // 
            this.nextButton.Location = new System.Drawing.Point(758, 378);
            this.nextButton.TabIndex = 4;
            // 
            // saveButton
            // 
            this.saveButton.Location = new System.Drawing.Point(855, 378);
            this.saveButton.TabIndex = 5;
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(936, 378);
            this.cancelButton.TabIndex = 6;
            // 
            // tabControl
            // 
            this.tabControl.Location = new System.Drawing.Point(12, 38);
            this.tabControl.Size = new System.Drawing.Size(999, 329);
            // 
            // warningLabel
            // 
            this.warningLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.warningLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.warningLabel.Location = new System.Drawing.Point(12, 378);
            this.warningLabel.Name = "warningLabel";
            this.warningLabel.Size = new System.Drawing.Size(337, 13);
            this.warningLabel.TabIndex = 2;
            this.warningLabel.Text = "warningLabel";
            // 
            // BaseGameSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1019, 413);
            this.Controls.Add(this.warningLabel);
            this.MinimumSize = new System.Drawing.Size(850, 400);
            this.Name = "BaseGameSettingsForm";
            this.Load += new System.EventHandler(this.BaseGameSettingsForm_Load);
            this.Controls.SetChildIndex(this.saveButton, 0);
            this.Controls.SetChildIndex(this.warningLabel, 0);
            this.Controls.SetChildIndex(this.nextButton, 0);
            this.Controls.SetChildIndex(this.prevButton, 0);
            this.Controls.SetChildIndex(this.cancelButton, 0);
            this.Controls.SetChildIndex(this.tabControl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
