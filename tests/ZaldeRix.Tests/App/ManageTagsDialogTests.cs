/*
 * Tests the tag manager dialog against a fresh temp database for each test: adding through a name
 * prompt, renaming in the grid, deleting after a confirmation, and refusing a rename to a name
 * already taken. The database is made the default, so the dialog, built with no arguments, works
 * on it. The tests check both the TagRepository and the rows shown. Dispose closes the dialog
 * before the database.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using Xunit;
using ZaldeRix.App.Forms.Settings;
using ZaldeRix.Data.Repositories;

namespace ZaldeRix.Tests.App
{
    public class ManageTagsDialogTests : IDisposable
    {
        private readonly TempDatabase db = new TempDatabase().AsDefault();
        private readonly TagRepository tags;
        /// <summary>
        /// Null until Open runs, which Dispose allows for.
        /// </summary>
        private ManageTagsDialog dialog;

        public ManageTagsDialogTests()
        {
            tags = new TagRepository(db.Factory);
        }

        public void Dispose()
        {
            dialog?.Dispose();
            db.Dispose();
        }

        private void Open()
        {
            dialog = new ManageTagsDialog();
            dialog.Show();
            Ui.Pump();
        }

        /// <summary>
        /// The GridControl is expected to host exactly one DataGridView, and the rows are read
        /// through it.
        /// </summary>
        private DataGridView Table => Ui.Find<GridControl>(dialog, "gridTags").Controls.OfType<DataGridView>().Single();

        /// <summary>
        /// The formatted first cell of each row, in display order.
        /// </summary>
        private string[] Shown => Table.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].FormattedValue).ToArray();

        /// <summary>Types a new name into the row's Name cell, as the grid is edited in place.</summary>
        private void Rename(int row, string name)
        {
            DataGridView table = Table;
            table.CurrentCell = table.Rows[row].Cells[0];
            // The edit must start before the editing control exists; EndEdit then commits the text
            // as typing would.
            Assert.True(table.BeginEdit(true));
            table.EditingControl.Text = name;
            table.EndEdit();
            Ui.Pump();
        }

        [Fact]
        public void TagsAreAddedRenamedInPlaceAndDeleted()
        {
            Open();
            Action<Form> urgent = form =>
            {
                form.Controls.OfType<TextBox>().Single().Text = "urgent";
                form.DialogResult = DialogResult.OK;
            };
            // Both name prompts answer "urgent", and the second add is expected to leave a single
            // tag rather than a duplicate.
            using (new ModalAnswers(urgent, urgent))
            {
                Ui.Click(dialog, "btnAddTag");
                Ui.Click(dialog, "btnAddTag");
            }
            Assert.Equal("urgent", Assert.Single(tags.GetAll()).Name);
            Assert.Equal(new[] { "urgent" }, Shown);

            Rename(0, "later");
            Assert.Equal("later", Assert.Single(tags.GetAll()).Name);

            // The first confirmation says No and the tag stays; the second says Yes and deletes
            // it.
            using (var answers = new ModalAnswers(ModalAnswers.Reply(DialogResult.No), ModalAnswers.Reply(DialogResult.Yes)))
            {
                Ui.Click(dialog, "btnDeleteTag");
                Assert.Single(tags.GetAll());
                Ui.Click(dialog, "btnDeleteTag");
                Assert.Equal(new[] { "Delete Tag", "Delete Tag" }, answers.Captions);
            }
            Assert.Empty(tags.GetAll());
            Assert.Empty(Shown);
        }

        [Fact]
        public void RenamingToTheNameOfAnotherTagIsRefused()
        {
            // Seeded before Open, so the grid loads both at start, alpha in row 0 and beta in row
            // 1.
            tags.GetOrCreate("alpha");
            tags.GetOrCreate("beta");
            Open();

            using (var answers = new ModalAnswers(ModalAnswers.Reply(DialogResult.OK)))
            {
                // Renaming beta to alpha brings up "Rename Failed", answered OK, and both the
                // database and the grid keep the old names.
                Rename(1, "alpha");
                Assert.Equal(new[] { "Rename Failed" }, answers.Captions);
            }
            Assert.Equal(new[] { "alpha", "beta" }, tags.GetAll().Select(t => t.Name));
            Assert.Equal(new[] { "alpha", "beta" }, Shown);
        }
    }
}
