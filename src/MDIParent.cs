using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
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

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
                OpenFile(openFileDialog1.FileName);
        }

    }
}
