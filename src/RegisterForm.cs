/*
 * Collects five three-digit register values and stores them in the application settings. Once a
 * box holds all three digits, focus moves to the next box, and filling the fifth box saves all
 * five values while the form stays open. Save writes the values and closes the form; Cancel closes
 * it without writing.
 */
using System;
using System.Windows.Forms;

namespace DataAcquisition
{
  public class RegisterForm : Form
  {
    private System.ComponentModel.IContainer components;
    private MaskedTextBox registerBox1;
    private MaskedTextBox registerBox2;
    private MaskedTextBox registerBox3;
    private MaskedTextBox registerBox4;
    private MaskedTextBox registerBox5;
    private Label titleLabel;
    private Button cancelButton;
    private Button saveButton;
    private Label separatorLabel1;
    private Label separatorLabel2;
    private Label separatorLabel3;
    private Label separatorLabel4;
    private Label fillAllLabel;
    private Button gotoButton;
    private Label fillAllAndCloseLabel;
    private int registerCount = 5;

    public RegisterForm()
    {
      this.InitializeComponent();
      this.registerBox1.Focus();
    }

    private void saveButton_Click(object sender, EventArgs e)
    {
      this.SaveRegisters();
      this.Close();
    }

    private void cancelButton_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    /// <summary>
    /// Copies each box's current text, even from a partly filled box, then calls Save() so the
    /// values persist.
    /// </summary>
    private void SaveRegisters()
    {
      graphtest.Properties.Settings.Default.register1 = this.registerBox1.Text;
      graphtest.Properties.Settings.Default.register2 = this.registerBox2.Text;
      graphtest.Properties.Settings.Default.register3 = this.registerBox3.Text;
      graphtest.Properties.Settings.Default.register4 = this.registerBox4.Text;
      graphtest.Properties.Settings.Default.register5 = this.registerBox5.Text;
      graphtest.Properties.Settings.Default.Save();
    }

    private void registerBox1_TextChanged(object sender, EventArgs e)
    {
      // MaskFull becomes true only when all three digits are entered, so "123" moves focus on but
      // "12" does not.
      if (!this.registerBox1.MaskFull)
        return;
      this.registerBox2.Focus();
    }

    private void registerBox2_TextChanged(object sender, EventArgs e)
    {
      if (!this.registerBox2.MaskFull)
        return;
      this.registerBox3.Focus();
    }

    private void registerBox3_TextChanged(object sender, EventArgs e)
    {
      if (!this.registerBox3.MaskFull)
        return;
      this.registerBox4.Focus();
    }

    private void registerBox4_TextChanged(object sender, EventArgs e)
    {
      if (!this.registerBox4.MaskFull)
        return;
      this.registerBox5.Focus();
    }

    private void registerBox5_TextChanged(object sender, EventArgs e)
    {
      if (!this.registerBox5.MaskFull)
        return;
      // The last box has no next box, so a full entry here saves all five values at once.
      this.SaveRegisters();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Sets up each box with mask "000" and a blank prompt, placed 78 pixels apart in one row, and
    /// connects each box's TextChanged event to its handler.
    /// </summary>
    private void InitializeComponent()
    {
      this.registerBox1 = new MaskedTextBox();
      this.registerBox2 = new MaskedTextBox();
      this.registerBox3 = new MaskedTextBox();
      this.registerBox4 = new MaskedTextBox();
      this.registerBox5 = new MaskedTextBox();
      this.titleLabel = new Label();
      this.cancelButton = new Button();
      this.saveButton = new Button();
      this.separatorLabel1 = new Label();
      this.separatorLabel2 = new Label();
      this.separatorLabel3 = new Label();
      this.separatorLabel4 = new Label();
      this.fillAllLabel = new Label();
      this.gotoButton = new Button();
      this.fillAllAndCloseLabel = new Label();
      this.SuspendLayout();
      this.registerBox1.AsciiOnly = true;
      this.registerBox1.HideSelection = false;
      this.registerBox1.Location = new System.Drawing.Point(18, 28);
      this.registerBox1.Mask = "000";
      this.registerBox1.Name = "masker1";
      this.registerBox1.PromptChar = ' ';
      this.registerBox1.Size = new System.Drawing.Size(62, 20);
      this.registerBox1.TabIndex = 0;
      this.registerBox1.TextChanged += new System.EventHandler(this.registerBox1_TextChanged);
      this.registerBox2.Location = new System.Drawing.Point(96, 28);
      this.registerBox2.Mask = "000";
      this.registerBox2.Name = "masker2";
      this.registerBox2.PromptChar = ' ';
      this.registerBox2.Size = new System.Drawing.Size(62, 20);
      this.registerBox2.TabIndex = 1;
      this.registerBox2.TextChanged += new System.EventHandler(this.registerBox2_TextChanged);
      this.registerBox3.Location = new System.Drawing.Point(174, 28);
      this.registerBox3.Mask = "000";
      this.registerBox3.Name = "masker3";
      this.registerBox3.PromptChar = ' ';
      this.registerBox3.Size = new System.Drawing.Size(62, 20);
      this.registerBox3.TabIndex = 2;
      this.registerBox3.TextChanged += new System.EventHandler(this.registerBox3_TextChanged);
      this.registerBox4.Location = new System.Drawing.Point(252, 28);
      this.registerBox4.Mask = "000";
      this.registerBox4.Name = "masker4";
      this.registerBox4.PromptChar = ' ';
      this.registerBox4.Size = new System.Drawing.Size(62, 20);
      this.registerBox4.TabIndex = 3;
      this.registerBox4.TextChanged += new System.EventHandler(this.registerBox4_TextChanged);
      this.registerBox5.Location = new System.Drawing.Point(330, 28);
      this.registerBox5.Mask = "000";
      this.registerBox5.Name = "masker5";
      this.registerBox5.PromptChar = ' ';
      this.registerBox5.Size = new System.Drawing.Size(62, 20);
      this.registerBox5.TabIndex = 4;
      this.registerBox5.TextChanged += new System.EventHandler(this.registerBox5_TextChanged);
      this.titleLabel.AutoSize = true;
      this.titleLabel.Location = new System.Drawing.Point(18, 9);
      this.titleLabel.Name = "label1";
      this.titleLabel.Size = new System.Drawing.Size(178, 13);
      this.titleLabel.TabIndex = 5;
      this.titleLabel.Text = "Set registers for filter-wheel ";
      this.cancelButton.Location = new System.Drawing.Point(286, 69);
      this.cancelButton.Name = "cancel";
      this.cancelButton.Size = new System.Drawing.Size(75, 23);
      this.cancelButton.TabIndex = 6;
      this.cancelButton.Text = "Cancel";
      this.cancelButton.UseVisualStyleBackColor = true;
      this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
      this.saveButton.Location = new System.Drawing.Point(165, 69);
      this.saveButton.Name = "button1";
      this.saveButton.Size = new System.Drawing.Size(75, 23);
      this.saveButton.TabIndex = 7;
      this.saveButton.Text = "Save";
      this.saveButton.UseVisualStyleBackColor = true;
      this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
      this.separatorLabel1.AutoSize = true;
      this.separatorLabel1.Location = new System.Drawing.Point(86, 31);
      this.separatorLabel1.Name = "label2";
      this.separatorLabel1.Size = new System.Drawing.Size(13, 13);
      this.separatorLabel1.TabIndex = 9;
      this.separatorLabel1.Text = "1";
      this.separatorLabel2.AutoSize = true;
      this.separatorLabel2.Location = new System.Drawing.Point(162, 31);
      this.separatorLabel2.Name = "label3";
      this.separatorLabel2.Size = new System.Drawing.Size(13, 13);
      this.separatorLabel2.TabIndex = 10;
      this.separatorLabel2.Text = "1";
      this.separatorLabel3.AutoSize = true;
      this.separatorLabel3.Location = new System.Drawing.Point(238, 31);
      this.separatorLabel3.Name = "label4";
      this.separatorLabel3.Size = new System.Drawing.Size(13, 13);
      this.separatorLabel3.TabIndex = 11;
      this.separatorLabel3.Text = "1";
      this.separatorLabel4.AutoSize = true;
      this.separatorLabel4.Location = new System.Drawing.Point(314, 31);
      this.separatorLabel4.Name = "label5";
      this.separatorLabel4.Size = new System.Drawing.Size(13, 13);
      this.separatorLabel4.TabIndex = 12;
      this.separatorLabel4.Text = "1";
      this.fillAllLabel.AutoSize = true;
      this.fillAllLabel.ForeColor = System.Drawing.Color.Red;
      this.fillAllLabel.Location = new System.Drawing.Point(115, 53);
      this.fillAllLabel.Name = "extra1";
      this.fillAllLabel.Size = new System.Drawing.Size(156, 13);
      this.fillAllLabel.TabIndex = 13;
      this.fillAllLabel.Text = "Fill all values (goto to close release)";
      this.fillAllLabel.Visible = false;
      this.gotoButton.Location = new System.Drawing.Point(44, 69);
      this.gotoButton.Name = "gotoToolStripMenuItem";
      this.gotoButton.Size = new System.Drawing.Size(75, 23);
      this.gotoButton.TabIndex = 14;
      this.gotoButton.Text = "Goto";
      this.gotoButton.UseVisualStyleBackColor = true;
      this.fillAllAndCloseLabel.AutoSize = true;
      this.fillAllAndCloseLabel.ForeColor = System.Drawing.Color.Red;
      this.fillAllAndCloseLabel.Location = new System.Drawing.Point(115, 53);
      this.fillAllAndCloseLabel.Name = "extra2";
      this.fillAllAndCloseLabel.Size = new System.Drawing.Size(184, 13);
      this.fillAllAndCloseLabel.TabIndex = 15;
      this.fillAllAndCloseLabel.Text = "Fill all values (goto and close release)";
      this.fillAllAndCloseLabel.Visible = false;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(409, 95);
      this.Controls.Add(this.fillAllAndCloseLabel);
      this.Controls.Add(this.gotoButton);
      this.Controls.Add(this.fillAllLabel);
      this.Controls.Add(this.separatorLabel4);
      this.Controls.Add(this.separatorLabel3);
      this.Controls.Add(this.separatorLabel2);
      this.Controls.Add(this.separatorLabel1);
      this.Controls.Add(this.saveButton);
      this.Controls.Add(this.cancelButton);
      this.Controls.Add(this.titleLabel);
      this.Controls.Add(this.registerBox5);
      this.Controls.Add(this.registerBox4);
      this.Controls.Add(this.registerBox3);
      this.Controls.Add(this.registerBox2);
      this.Controls.Add(this.registerBox1);
      this.Name = "Test";
      this.Text = "Test";
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
