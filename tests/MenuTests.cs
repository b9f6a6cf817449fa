/*
 * Starts the game on the menu before each test, since xUnit makes a new instance per test, then
 * checks the preset listing and paging, preset loading, values typed into the terminal and the
 * slider readout.
 */
using System.Globalization;
using System.Linq;
using Host;
using Xunit;
using static Play;

public class MenuTests
{
    public MenuTests() => Game.Start();

    [Fact]
    public void MenuListsTheDefaultsAndPagesWithWrapAround()
    {
        Assert.Equal("Current Preset: Default", Text("PresetLabel"));
        string[] lines = Text("PresetContents").Split('\n');
        Assert.Equal("page 0/2", lines[0]);
        Assert.Equal(new[] { "groundMode - 0", "scoreMode - 0", "numOrbs - 1", "worldSize - 20", "tileSize - 3" }, lines.Skip(2).Take(5));
        Assert.Equal("finalScore - 0", lines[16]);
        Assert.Equal("", lines[17]);

        Run("key LeftArrow", "frames 2");
        // Left from page 0 wraps to the last page, 2.
        Assert.StartsWith("page 2/2\n\ngrowBombDelay1 - 4", Text("PresetContents"));
        Run("key RightArrow", "frames 2");
        Assert.StartsWith("page 0/2", Text("PresetContents"));
        Run("key RightArrow", "frames 2");
        Assert.StartsWith("page 1/2\n\nbasicWallsTimer - 7", Text("PresetContents"));
    }

    [Fact]
    public void LoadingAPresetKeepsTheDefaultsItDoesNotChange()
    {
        Run("type load preset1");
        Assert.Equal("Current Preset: 1", Text("PresetLabel"));
        Assert.Equal(50f, Setting("worldSize"));
        Assert.Equal(3, Setting("numOrbs"));
        Assert.Equal(true, Setting("enableFallingTiles"));
        Assert.Equal(2f, Setting("crusherDelay1"));
        // preset1 changes some values but leaves 43 settings in all, so those it does not set keep
        // their defaults.
        Assert.Equal(43, SettingsScript.Instance.Vars.Count);
        Assert.Contains("worldSize - 50", Text("PresetContents"));

        Run("type load preset9");
        // Here preset9 loads nothing, and preset1 stays.
        Assert.Equal("Current Preset: 1", Text("PresetLabel"));
        Assert.Equal(50f, Setting("worldSize"));

        // The files write dot decimals, whatever the player's locale.
        var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        // Swapping the separators makes a parse that followed the current culture misread 4.5.
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo.CurrentCulture = comma;
        try
        {
            Run("type load preset1");
            Assert.Equal(4.5f, Setting("basicWallsTimer"));
            Assert.Equal(0.05f, Setting("crusherSpeedScale"));
        }
        finally
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }
    }

    [Fact]
    public void TerminalStoresAValueInTheSettingsOwnType()
    {
        Run("type worldSize 33.5", "type numOrbs 4", "type enableCrusher true");
        Assert.Equal(33.5f, Setting("worldSize"));
        Assert.Equal(4, Setting("numOrbs"));
        Assert.Equal(true, Setting("enableCrusher"));
        Assert.Contains("worldSize - 33.5", Text("PresetContents"));

        Run("type numOrbs 2.5", "type enableCrusher maybe", "type speed 3", "type worldSize 1 2");
        // Each of these is rejected: a fraction for a whole number, a word for a flag, an unknown
        // name and an extra value.
        Assert.Equal(4, Setting("numOrbs"));
        Assert.Equal(true, Setting("enableCrusher"));
        Assert.False(SettingsScript.Instance.Vars.ContainsKey("speed"));
        Assert.Equal(33.5f, Setting("worldSize"));
        // The terminal is left holding a single zero-width space.
        Assert.Equal("\u200B", Text("TerminalText"));
    }

    [Fact]
    public void SlidingShowsTheNewValue()
    {
        // The slider starts on worldSize at its default of 20.
        Assert.Equal("worldSize", Text("SliderTitle"));
        Assert.Equal("20", Text("SliderValue"));
        Run("slide Slider 35");
        Assert.Equal("35", Text("SliderValue"));
    }
}
