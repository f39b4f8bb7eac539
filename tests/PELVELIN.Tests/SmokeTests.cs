/*
 * Opens the main window and checks it starts with exactly one analysis child titled PELVELIN.
 */
using Xunit;

namespace PELVELIN.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartOpensANewAnalysisTitledPelvelin()
        {
            Ui.WithAnalysis((main, frm) =>
            {
                Assert.Single(main.MdiChildren);
                Assert.Equal("PELVELIN", frm.Text);
            });
        }
    }
}
