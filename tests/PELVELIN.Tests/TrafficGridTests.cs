/*
 * Calls the grids' CellValidating handlers directly with hand-built event arguments and checks
 * that bad values are refused. A refusal sets Cancel and shows one message box, whose text
 * Ui.Modal collects. A value in range passes silently.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace PELVELIN.Tests
{
    public class TrafficGridTests
    {
        /// <summary>
        /// The event arguments are built through reflection with non-public flags; the arguments
        /// are column index, row index and the edited text.
        /// </summary>
        static DataGridViewCellValidatingEventArgs Editing(int column, int row, string text)
        {
            return (DataGridViewCellValidatingEventArgs)Activator.CreateInstance(typeof(DataGridViewCellValidatingEventArgs),
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public,
                null, new object[] { column, row, text }, null);
        }

        [Fact]
        public void OutOfRangeFlowAndMixAreRefusedWithAMessage()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                // 10000 in the flow column is above the allowed 1 to 9999.
                var flow = Editing(1, 1, "10000");
                var messages = Ui.Modal(() => Ui.Call(frm, "dgvTrafficLeft_CellValidating", null, flow));
                Assert.True(flow.Cancel);
                Assert.Contains("1 to 9999", Assert.Single(messages));

                // Column 4 is a mix column, so 101 exceeds 100 percent.
                var mix = Editing(4, 0, "101");
                messages = Ui.Modal(() => Ui.Call(frm, "dgvTrafficRight_CellValidating", null, mix));
                Assert.True(mix.Cancel);
                Assert.Contains("% of every vehicle type", Assert.Single(messages));

                var good = Editing(1, 0, "1200");
                Assert.Empty(Ui.Modal(() => Ui.Call(frm, "dgvTrafficLeft_CellValidating", null, good)));
                Assert.False(good.Cancel);
            });
        }
    }
}
