/*
 * Opens the window on the shared recordings and checks that it lists every experiment folder. It
 * also checks that setting the selected experiment alone, with no handler called by reflection,
 * fills the phase list and sets the system format.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ToolConnect.Tests
{
    [Collection("recordings")]
    public class StartTests
    {
        private readonly Recordings recordings;

        public StartTests(Recordings recordings)
        {
            this.recordings = recordings;
        }

        [Fact]
        public void TheWindowListsTheExperimentsAndSelectingOneListsItsPhaseAndFormat()
        {
            RawData window = Window.Open(recordings.Dir);
            CheckedListBox experiments = Window.Get<CheckedListBox>(window, "selectExperimentList");
            // The items are sorted before comparing, so the listing order is not checked.
            Assert.Equal(new[] { "APS_exp", "MCS_exp", "MCS_grid_exp" }, experiments.Items.Cast<string>().OrderBy(x => x));

            experiments.SelectedItem = "MCS_exp";
            CheckedListBox phases = Window.Get<CheckedListBox>(window, "selectPhaseList");
            Assert.Equal("/MCS_exp/recording_1/phase_1", Assert.Single(phases.Items.Cast<string>()));
            Assert.Equal("MCS60", Window.Get<string>(window, "system_format"));

            experiments.SelectedItem = "APS_exp";
            // Assert.Single shows that the phase list is replaced, not added to, when the
            // selection changes.
            Assert.Equal("/APS_exp/recording_1/phase_1", Assert.Single(phases.Items.Cast<string>()));
            Assert.Equal("APS", Window.Get<string>(window, "system_format"));
        }
    }
}
