/*
 * Opens the classic window, pauses the shared sharing queue, adds one MMS job and one e-mail job
 * for the same photo, then waits until the Sharing Queue grid shows two rows and compares them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValsaVik.SocialNetworking.SharingQueue;
using Xunit;

namespace ValsaVik.Tests
{
    /// <summary>
    /// The Sharing Queue tab lists jobs of every kind, added while the window runs, by the four
    /// members all jobs share.
    /// </summary>
    [Collection("ConfigManager")]
    public class SharingQueueTabTests : IDisposable
    {
        /// <summary>
        /// A unique photo path in the temp folder, written before each test and deleted after it;
        /// only its file name shows in the grid.
        /// </summary>
        readonly string photo = Path.Combine(Path.GetTempPath(), "vv_tab_" + Guid.NewGuid().ToString("N") + ".jpg");

        public SharingQueueTabTests()
        {
            File.WriteAllText(photo, "photo");
        }

        public void Dispose()
        {
            File.Delete(photo);
        }

        [Fact]
        public void QueueTabShowsMixedJobsByTheirCommonMembers()
        {
            using (var classic = new ClassicWindow())
            {
                var grid = (DataGridView)classic.Window.Controls.Find("dataGridViewSharingQueue", true).Single();
                // Paused so neither job starts, and both still read Pending when the rows are
                // compared.
                SharingQueue.Instance.Pause();
                SharingQueue.Instance.AddMMSJob(new[] { photo }, new[] { "+15550100" }, "");
                SharingQueue.Instance.AddEmailJob(new[] { photo }, new List<EmailInfo> { new EmailInfo { Email = "guest@example.com" } }, "", "", false);
                classic.Wait(() => grid.Rows.Count == 2);

                // Each row becomes its formatted cell values joined by '|'; the trailing bar means
                // the last of the four cells formats as empty.
                var rows = grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue))).ToList();
                string name = Path.GetFileName(photo);
                Assert.Equal(new[] { "MMS|Pending|" + name + "|", "Email|Pending|" + name + "|" }, rows);
            }
        }
    }
}
