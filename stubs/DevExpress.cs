// Stand-in for the DevExpress WinForms suite, which cannot be had here. Each type hands on to the
// plain Windows Forms control that does the same job; only the members the program uses are here.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>
    /// Both flags are only stored. AppearanceObject applies the font and colour at once, whatever
    /// the flags hold, whereas in DevExpress clearing them returns the control to its default look.
    /// </summary>
    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseBackColor { get; set; }
    }

    /// <summary>Font and back colour, applied straight to the control that owns them.</summary>
    public class AppearanceObject
    {
        private readonly Control owner;

        public AppearanceObject(Control owner)
        {
            this.owner = owner;
        }

        public AppearanceOptions Options { get; } = new AppearanceOptions();

        public Font Font
        {
            get => owner.Font;
            set => owner.Font = value;
        }

        public Color BackColor
        {
            get => owner.BackColor;
            set => owner.BackColor = value;
        }
    }
}

namespace DevExpress.XtraEditors
{
    using DevExpress.Utils;

    public class FormIconOptions
    {
        public Image LargeImage { get; set; }
    }

    public class XtraForm : Form
    {
        public XtraForm()
        {
            Appearance = new AppearanceObject(this);
        }

        public AppearanceObject Appearance { get; }
        public FormIconOptions IconOptions { get; } = new FormIconOptions();
    }

    public class TextEditProperties : ISupportInitialize
    {
        public TextEditProperties(Control owner)
        {
            Appearance = new AppearanceObject(owner);
        }

        public AppearanceObject Appearance { get; }
        public bool BeepOnError { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            Properties = new TextEditProperties(this);
        }

        public TextEditProperties Properties { get; }
        public event EventHandler EditValueChanged;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            EditValueChanged?.Invoke(this, e);
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Vertical;
        }
    }

    public class ButtonImageOptions
    {
        private readonly Button owner;

        public ButtonImageOptions(Button owner)
        {
            this.owner = owner;
        }

        public Image Image
        {
            get => owner.Image;
            set
            {
                owner.Image = value;
                owner.ImageAlign = ContentAlignment.MiddleLeft;
            }
        }
    }

    public class SimpleButton : Button
    {
        public SimpleButton()
        {
            Appearance = new AppearanceObject(this);
            ImageOptions = new ButtonImageOptions(this);
        }

        public new AppearanceObject Appearance { get; }
        public ButtonImageOptions ImageOptions { get; }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class XtraScrollableControl : Panel
    {
        public XtraScrollableControl()
        {
            AutoScroll = true;
        }
    }

    public class SplitContainerControl : SplitContainer
    {
    }

    /// <summary>A modal form that hosts the control above a row of the asked-for buttons.</summary>
    public static class XtraDialog
    {
        public static DialogResult Show(Control control, string caption, MessageBoxButtons buttons)
        {
            using (Form form = new Form())
            {
                FlowLayoutPanel buttonRow = new FlowLayoutPanel();
                buttonRow.Dock = DockStyle.Bottom;
                buttonRow.FlowDirection = FlowDirection.RightToLeft;
                buttonRow.Height = 36;
                // Any value other than OKCancel gets a single OK button here, unlike DevExpress,
                // which shows the buttons that were asked for, such as Yes and No.
                DialogResult[] results = buttons == MessageBoxButtons.OKCancel
                    ? new[] { DialogResult.Cancel, DialogResult.OK }
                    : new[] { DialogResult.OK };
                foreach (DialogResult result in results)
                {
                    Button button = new Button();
                    button.Text = result.ToString();
                    button.DialogResult = result;
                    buttonRow.Controls.Add(button);
                }
                control.Dock = DockStyle.Fill;
                form.Text = caption;
                form.ClientSize = new Size(Math.Max(control.Width, 320), control.Height + buttonRow.Height);
                form.Controls.Add(control);
                form.Controls.Add(buttonRow);
                form.StartPosition = FormStartPosition.CenterParent;
                return form.ShowDialog();
            }
        }
    }
}

namespace DevExpress.XtraBars
{
    public class ItemClickEventArgs : EventArgs
    {
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>A menu item that raises ItemClick when clicked.</summary>
    public class BarButtonItem : ToolStripMenuItem
    {
        public event ItemClickEventHandler ItemClick;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ItemClick?.Invoke(this, new ItemClickEventArgs());
        }
    }

    public class FormAssistant : Component
    {
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    using DevExpress.XtraEditors;

    public class RibbonForm : XtraForm
    {
    }

    public class RibbonControl : MenuStrip
    {
    }

    public class RibbonPage : ToolStripMenuItem
    {
    }

    public class RibbonPageGroup : ToolStripMenuItem
    {
    }

    public class RibbonStatusBar : StatusStrip
    {
    }
}

namespace DevExpress.XtraBars.Docking
{
    public class DockManager : Component
    {
    }

    /// <summary>A captioned panel; Show makes it visible and brings it to the front.</summary>
    public class DockPanel : GroupBox
    {
        public new void Show()
        {
            Visible = true;
            BringToFront();
        }
    }

    public class ControlContainer : Panel
    {
    }

    public class AutoHideContainer : Panel
    {
    }
}

namespace DevExpress.XtraTab
{
    public class TabPageCancelEventArgs : CancelEventArgs
    {
        public TabPageCancelEventArgs(bool cancel) : base(cancel)
        {
        }
    }

    public delegate void TabPageCancelEventHandler(object sender, TabPageCancelEventArgs e);

    public class XtraTabPage : TabPage
    {
        public bool PageEnabled
        {
            get => Enabled;
            set => Enabled = value;
        }
    }

    public class XtraTabControl : TabControl
    {
        public new event TabPageCancelEventHandler Selecting;

        public XtraTabPage SelectedTabPage
        {
            get => (XtraTabPage)SelectedTab;
            set => SelectedTab = value;
        }

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            // A page whose PageEnabled is false cannot be activated.
            if (e.TabPage is XtraTabPage page && !page.PageEnabled)
            {
                e.Cancel = true;
                return;
            }
            base.OnSelecting(e);
            TabPageCancelEventArgs args = new TabPageCancelEventArgs(e.Cancel);
            Selecting?.Invoke(this, args);
            e.Cancel = args.Cancel;
        }
    }
}

namespace DevExpress.XtraRichEdit
{
    using DevExpress.XtraRichEdit.API.Native;

    public enum DocumentFormat { PlainText }
    public enum RichEditRulerVisibility { Hidden }
    public enum RichEditScrollbarVisibility { Hidden }

    public class DocumentSaveOptions { public DocumentFormat CurrentFormat { get; set; } }
    public class RulerOptions { public RichEditRulerVisibility Visibility { get; set; } }
    public class ScrollbarOptions { public RichEditScrollbarVisibility Visibility { get; set; } }
    public class SimpleViewOptions { public bool MatchHorizontalTableIndentsToTextEdge { get; set; } }
    public class LayoutOptions { public SimpleViewOptions SimpleView { get; } = new SimpleViewOptions(); }

    /// <summary>
    /// These options are only stored and nothing reads them. Hiding the rulers or scrollbars
    /// changes nothing on screen, unlike DevExpress.
    /// </summary>
    public class RichEditControlOptions
    {
        public DocumentSaveOptions DocumentSaveOptions { get; } = new DocumentSaveOptions();
        public RulerOptions HorizontalRuler { get; } = new RulerOptions();
        public RulerOptions VerticalRuler { get; } = new RulerOptions();
        public ScrollbarOptions HorizontalScrollbar { get; } = new ScrollbarOptions();
        public ScrollbarOptions VerticalScrollbar { get; } = new ScrollbarOptions();
        public LayoutOptions Layout { get; } = new LayoutOptions();
    }

    /// <summary>A plain text editor whose Document appends to and saves its text.</summary>
    public class RichEditControl : TextBox
    {
        public RichEditControl()
        {
            Multiline = true;
            Document = new Document(this);
        }

        public RichEditControlOptions Options { get; } = new RichEditControlOptions();
        public Document Document { get; }
    }
}

namespace DevExpress.XtraRichEdit.API.Native
{
    public class Document
    {
        private readonly Control owner;

        public Document(Control owner)
        {
            this.owner = owner;
        }

        public void AppendText(string text)
        {
            owner.Text += text;
        }

        /// <summary>
        /// The format argument is ignored and the text is written as it stands, unlike DevExpress,
        /// which writes the document in the given format.
        /// </summary>
        public void SaveDocument(string fileName, DocumentFormat format)
        {
            File.WriteAllText(fileName, owner.Text);
        }
    }
}

namespace DevExpress.XtraSplashScreen
{
    public class SplashScreen : Form
    {
    }

    /// <summary>Keeps the splash settings; no splash form is shown.</summary>
    public class SplashScreenManager
    {
        public SplashScreenManager(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut)
        {
        }

        public int ClosingDelay { get; set; }
    }
}

namespace DevExpress.XtraWaitForm
{
    public class WaitForm : Form
    {
    }
}
