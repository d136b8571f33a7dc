/*
 * Tests the licence activation form and MainForm's startup licence check on the shared UI thread.
 * Each modal dialog is answered from a Dialogs queue, and each test then checks the dialogs seen,
 * the form state, the licence object or a written file. Activation builds a non-modal activation
 * form already holding this machine's code. A test fills its text boxes, clicks one button and
 * reads the result. Answers are queued before the click because the modal call does not return
 * until its dialog closes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LogicNP.CryptoLicensing;
using Xunit;

namespace DataAcquisition.Tests
{
    public class LicenseTests
    {
        /// <summary>Raises Shown as the program does; the activation form gets <paramref name="activation"/>,
        /// the invalid-licence notice OK and the exit confirmation No (keeps the test host alive).</summary>
        private static Dialogs Shown(MainForm form, Action<Form> activation)
        {
            // The three answers are used in opening order: the activation form gets the caller's
            // answer, the licence notice gets OK and the exit confirmation gets No.
            Dialogs d = new Dialogs(activation, Dialogs.Press(DialogResult.OK), Dialogs.Press(DialogResult.No));
            form.Call("OnShown", EventArgs.Empty);
            // Disposed here rather than in a using block so the recorder can be returned. Its
            // timer stops, any failed answer is rethrown now, and Seen and Pending can still be
            // read.
            d.Dispose();
            return d;
        }

        private static LicenseActivationForm Activation(CryptoLicense license)
        {
            LicenseActivationForm form = new LicenseActivationForm(license);
            // The export tests expect this machine code as the first part of the request file,
            // unchanged after a refused request.
            form.DocumentEditor.Text = license.GetLocalMachineCodeAsString();
            // Show rather than ShowDialog, so the call returns and the test can keep working on
            // the open form on the same thread.
            form.Show();
            return form;
        }

        [Fact]
        public void ShownOpensActivationThenInvalidNoticeThenExitConfirmation()
        {
            Ui.Run(() =>
            {
                MainForm form = App.Start(DialogResult.No);
                // The caption is captured before Shown so the test can later check that the
                // version number was put in front of it.
                string title = form.Text, code = null;
                bool serial = true, import = true;
                Dialogs d = Shown(form, f =>
                {
                    // The fields are read inside the answer, while the modal activation form is
                    // still open.
                    LicenseActivationForm a = (LicenseActivationForm)f;
                    code = a.DocumentEditor.Text;
                    serial = a.SerialNumberTextBox.Shown();
                    import = a.LoadLicenseButton.Enabled;
                    f.DialogResult = DialogResult.OK;
                });

                Assert.Equal(new CryptoLicense().GetLocalMachineCodeAsString(), code);
                Assert.NotEmpty(code);
                Assert.False(serial);
                Assert.False(import);
                // Seen is in opening order: activation form, licence notice, exit confirmation.
                // The third is recorded with no caption and no message text.
                Assert.Equal(3, d.Seen.Count);
                Assert.Equal("License Code Edit|LicenseActivationForm", d.Seen[0]);
                Assert.StartsWith("CryptoLicensing Registration|Pause: The Licensee is Invalid.", d.Seen[1]);
                Assert.Equal("|", d.Seen[2]);
                Assert.Equal(0, d.Pending);
                // After Shown the caption is the assembly version, one space, then the caption
                // from before.
                Assert.Equal(typeof(MainForm).Assembly.GetName().Version + " " + title, form.Text);
                form.Dispose();
            });
        }

        [Fact]
        public void RequestWritesMachineCodeNameCodeAndEmailAndCloses()
        {
            Ui.Run(() =>
            {
                // No lines are given, so only the folder is created. The save dialog then names a
                // file that does not exist yet.
                string path = App.TempFile("request.txt");
                CryptoLicense license = new CryptoLicense();
                LicenseActivationForm form = Activation(license);
                form.NameTextBox.Text = "Ann";
                form.CompanyTextBox.Text = "AC1";
                form.EmailTextBox.Text = "ann@example.org";
                // The first answer types the path into the save dialog and accepts it; the second
                // presses OK on the message that follows.
                using (Dialogs d = new Dialogs(Dialogs.File(path), Dialogs.Press(DialogResult.OK)))
                {
                    form.ExportButton.PerformClick();
                    Assert.Equal(2, d.Seen.Count);
                    Assert.Equal(0, d.Pending);
                }
                // The four values are joined with no separator, machine code first. For example,
                // machine code M gives M followed by the name, the company code and the email.
                Assert.Equal(license.GetLocalMachineCodeAsString() + "Ann" + "AC1" + "ann@example.org", File.ReadAllText(path));
                Assert.True(form.IsDisposed);
                File.Delete(path);
            });
        }

        [Theory]
        [InlineData("", "", "")]
        [InlineData("Ann", "", "ann@example.org")]
        [InlineData("", "AC1", "ann@example.org")]
        [InlineData("Ann", "AC1", "")]
        [InlineData("Ann", "AC1", "ann@")]
        [InlineData("", "", "ann example.org")]
        public void RequestWithEmptyFieldOrMalformedEmailShowsOneMessageAndStays(string name, string code, string email)
        {
            Ui.Run(() =>
            {
                LicenseActivationForm form = Activation(new CryptoLicense());
                string machine = form.DocumentEditor.Text;
                form.NameTextBox.Text = name;
                form.CompanyTextBox.Text = code;
                form.EmailTextBox.Text = email;
                // Only one answer is queued. A second message would be cancelled but still
                // recorded, so the Seen check below would fail.
                using (Dialogs d = new Dialogs(Dialogs.Press(DialogResult.OK)))
                {
                    form.ExportButton.PerformClick();
                    Assert.Equal(new[] { "|" }, d.Seen);
                }
                // A refused request keeps the form open and leaves the machine code in place.
                Assert.False(form.IsDisposed);
                Assert.Equal(machine, form.DocumentEditor.Text);
                form.Dispose();
            });
        }

        [Theory]
        [InlineData("ab", "Yellow")]
        [InlineData("abc", "White")]
        public void FieldsTurnYellowUnderThreeCharactersAndWhiteFromThree(string text, string colour)
        {
            Ui.Run(() =>
            {
                LicenseActivationForm form = Activation(new CryptoLicense());
                // Each of the three boxes has the same length limit: 2 characters turns a box
                // yellow and 3 turns it white.
                foreach (TextBox box in new TextBox[] { form.NameTextBox, form.CompanyTextBox, form.EmailTextBox })
                {
                    box.Text = text;
                    Assert.Equal(Color.FromName(colour), box.BackColor);
                }
                form.Dispose();
            });
        }

        [Theory]
        [InlineData("abc", "Yellow")]
        [InlineData("ann@example.org", "White")]
        public void LeavingEmailMarksMalformedAddressYellow(string email, string colour)
        {
            Ui.Run(() =>
            {
                LicenseActivationForm form = Activation(new CryptoLicense());
                form.EmailTextBox.Text = email;
                // Moving focus from the email box to the name box makes the email box's leave
                // check run. DoEvents lets the queued focus messages run before the colour is
                // read.
                form.EmailTextBox.Focus();
                form.NameTextBox.Focus();
                Application.DoEvents();
                Assert.Equal(Color.FromName(colour), form.EmailTextBox.BackColor);
                form.Dispose();
            });
        }

        [Fact]
        public void ImportReadsCodeLinesAndPutsBackRefusedCode()
        {
            Ui.Run(() =>
            {
                string path = App.TempFile("code.lic", "FIRST", "LAST");
                CryptoLicense license = new CryptoLicense { LicenseCode = "OLD" };
                LicenseActivationForm form = Activation(license);
                string box = null;
                // This answer runs while the message after the import is open, so it sees the memo
                // as the import left it.
                using (Dialogs d = new Dialogs(Dialogs.File(path), f =>
                {
                    box = form.LicenseCodeMemo.Text;
                    f.DialogResult = DialogResult.OK;
                }))
                {
                    form.LoadLicenseButton.PerformClick();
                    Assert.Equal(2, d.Seen.Count);
                }
                // The memo held the file's last line, not its first.
                Assert.Equal("LAST", box);
                // The refused code is not kept: the licence keeps its earlier code, and the memo
                // is emptied once the message closes.
                Assert.Equal("OLD", license.LicenseCode);
                Assert.Equal("", form.LicenseCodeMemo.Text);
                form.Dispose();
                File.Delete(path);
            });
        }

        [Fact]
        public void ImportOfUnreadableFileGivesItsMessage()
        {
            Ui.Run(() =>
            {
                string path = App.TempFile("code.lic", "CODE");
                CryptoLicense license = new CryptoLicense { LicenseCode = "OLD" };
                LicenseActivationForm form = Activation(license);
                // The file vanishes between the dialog and the read.
                using (Dialogs d = new Dialogs(f => { Dialogs.File(path)(f); File.Delete(path); }, Dialogs.Press(DialogResult.OK)))
                {
                    // The answer picks the file and then deletes it, so the read fails and its
                    // error message is the second dialog.
                    form.LoadLicenseButton.PerformClick();
                    Assert.Equal(2, d.Seen.Count);
                    Assert.Equal(0, d.Pending);
                }
                Assert.Equal("OLD", license.LicenseCode);
                Assert.False(form.IsDisposed);
                form.Dispose();
            });
        }

        [Fact]
        public void RibbonLicenceInfoShowsInvalidStatusDefaultsExpiryAndEnablesLoading()
        {
            Ui.Run(() =>
            {
                MainForm form = App.Start(DialogResult.No);
                // The startup licence sequence runs first with activation cancelled, so the ribbon
                // button works with the same invalid licence.
                Shown(form, Dialogs.Press(DialogResult.Cancel));
                LicenseActivationForm info = null;
                Color status = Color.Empty;
                string name = null, code = null, expiry = null;
                bool load = false;
                using (Dialogs d = new Dialogs(f =>
                {
                    info = (LicenseActivationForm)f;
                    status = info.StatusLabel.ForeColor;
                    name = info.NameTextBox.Text;
                    code = info.CompanyTextBox.Text;
                    expiry = info.SerialNumberTextBox.Text;
                    load = info.LoadLicenseButton.Enabled;
                    f.DialogResult = DialogResult.OK;
                }))
                    form.Hit("helpBarButton");

                Assert.NotNull(info);
                Assert.Equal(Color.Red, status);
                Assert.Equal("", name);
                Assert.Equal("", code);
                // The expiry box shows DateTime.MinValue as a short date in the current culture.
                Assert.Equal(DateTime.MinValue.ToShortDateString(), expiry);
                Assert.True(load);
                form.Dispose();
            });
        }
    }
}
