using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.parser;

namespace pdfebookcutter
{
    public partial class MDIParent : Form
    {
        public EditionOptions EditOptions = new EditionOptions();
        Task Queue = Task.CompletedTask;

        public MDIParent()
        {
            InitializeComponent();
            // Mono sizes a tool strip's text box to its text, which leaves an empty one unseen.
            keepRatioToolStripTextBox.TextBox.MinimumSize = new System.Drawing.Size(60, 0);
        }

        /// <summary>
        /// Queues work that runs off the UI thread, one item at a time in the order queued; done
        /// runs on the UI thread after its own work.
        /// </summary>
        public void ScheduleAction(Action work, Action done)
        {
            Queue = Queue.ContinueWith(t => work(), TaskScheduler.Default);
            Queue.ContinueWith(t => done(), CancellationToken.None,
                TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Shows every page of the file in a new child window.
        /// </summary>
        public PdfShowPage OpenFile(string FileName)
        {
            var reader = new PdfReader(FileName);
            var view = new PdfShowPage();
            view.Reader = reader;
            view.Parser = new PdfReaderContentParser(reader);
            view.PageNums = new HashSet<int>(Enumerable.Range(1, reader.NumberOfPages));
            view.EditOptions = EditOptions;
            var child = new Form();
            child.MdiParent = this;
            child.AutoScroll = true;
            child.Text = Path.GetFileName(FileName);
            child.Controls.Add(view);
            child.Show();
            view.SchedulePageSizeActions(this);
            ScheduleAction(() => { }, view.AdjustPageSize);
            view.ScheduleActions(this);
            return view;
        }

        /// <summary>
        /// Writes the active view's pages in ascending order, each once per crop area in the
        /// areas' order, cropped to that area. Writes nothing with no view or no area.
        /// </summary>
        public void SaveFile(string FileName)
        {
            var view = ActiveMdiChild == null ? null : ActiveMdiChild.Controls.OfType<PdfShowPage>().FirstOrDefault();
            if (view == null || !view.CropAreas.Any())
                return;
            var document = new Document();
            var copy = new PdfCopy(document, new FileStream(FileName, FileMode.Create));
            document.Open();
            foreach (var p in view.PageNums.OrderBy(p => p))
            {
                foreach (var area in view.CropAreas)
                {
                    view.Reader.GetPageN(p).Put(PdfName.Cropbox, area.PdfValueArray);
                    copy.AddPage(copy.GetImportedPage(view.Reader, p));
                }
            }
            document.Close();
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
                OpenFile(openFileDialog1.FileName);
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
                SaveFile(saveFileDialog1.FileName);
        }

        private void autoSpringToolStripButton_CheckedChanged(object sender, EventArgs e)
        {
            EditOptions.AutoSpring = autoSpringToolStripButton.Checked;
        }

        /// <summary>
        /// Empty, or not a number, keeps no ratio.
        /// </summary>
        private void keepRatioToolStripTextBox_TextChanged(object sender, EventArgs e)
        {
            float ratio;
            EditOptions.KeepRatio = float.TryParse(keepRatioToolStripTextBox.Text, out ratio) ? ratio : (float?)null;
        }
    }
}
