/*
 * Checks the cheats console: its panel slide, the input layouts and cursor it switches, how typed
 * lines become commands, and the UI visibility toggle it blocks. SceneTest opens the console
 * before each test, so a test's first toggle closes it.
 */
using ElleLia.Core.Input.Logic;
using ElleLia.Example;
using ElleLia.VF.DateTime.Logic;
using ElleLia.VF.Movement.Logic;
using UnityEngine;
using Xunit;

namespace ElleLia.Tests
{
    public class ConsoleTests : SceneTest
    {
        [Fact]
        public void ToggleConsole_SlidesOverHalfASecond_SwitchingLayoutsAndCursor()
        {
            IInputSceneManager v_input = Get<IInputSceneManager>();
            RectTransform v_panel = Game.CheatsConsole.PanelReferences.PanelTransform;
            Assert.True(Game.CheatsConsole.IsActive);
            Assert.Equal(InputLayout.CHEATS, v_input.GetEnabledLayout());
            Assert.True(Cursor.visible);
            Assert.Equal(0, v_panel.anchoredPosition.y);

            // The console is open, so this toggle starts the slide out. The second toggle and the
            // entered "hit" come mid-slide. The end state (closed, Hp still 100) shows that
            // neither took effect.
            Game.ToggleConsole.Perform();
            Game.ToggleConsole.Perform();
            Game.CommandField.text = "hit";
            Game.ConsoleEnter.Perform();
            // A quarter second is half of the 0.5 s slide, and it moves the panel half of its -120
            // travel, to -60.
            Engine.RunFrame(0.25f);
            Assert.Equal(-60, v_panel.anchoredPosition.y);
            GameScene.RunUntilSlideEnds();

            Assert.False(Game.CheatsConsole.IsActive);
            Assert.Equal(-120, v_panel.anchoredPosition.y);
            Assert.Equal(InputLayout.GAMEPLAY | InputLayout.CHEATS, v_input.GetEnabledLayout());
            Assert.False(Cursor.visible);
            Assert.Equal(100, Hp.Value);

            Player<MovementPlayerManager>().Velocity = new Vector3(1, 0, 0);
            Game.Perform(Game.ToggleConsole);
            Assert.Equal(Vector3.zero, Player<MovementPlayerManager>().Velocity);
            Assert.True(Cursor.visible);
        }

        [Fact]
        public void Enter_ReadsHexIds_DefaultsMissingArguments_AndClearsTheField()
        {
            // 60003, 0x60003 and &H60003 are all read as hex 0x60003 = 393219. The amounts 3, a
            // missing one taken as 1, and 2 add up to 6.
            Game.Enter("add_item 60003 3");
            Game.Enter("add_item 0x60003");
            Game.Enter("add_item &H60003 2");
            Assert.Equal(6, Amount(393219));
            Assert.Equal("", Game.CommandField.text);

            // A line whose first word is no command changes nothing, so the amount stays 6.
            Game.Enter("60003 3");
            Game.Enter("set_time 300 0");
            Game.Enter("set_time  9");
            Assert.Equal(6, Amount(393219));
            Assert.Equal(8, Get<DateTimeSceneManager>().Day.Time.Hour);
            Assert.Equal("", Game.CommandField.text);
        }

        [Fact]
        public void ToggleUiVisibility_WorksOnlyWhileTheConsoleIsClosed()
        {
            // The console is still open from the constructor, so this toggle is ignored and alpha
            // stays 1.
            Game.Perform(Game.ToggleUiVisibility);
            Assert.Equal(1, Game.UiCanvas.alpha);

            Game.Perform(Game.ToggleConsole);
            Game.Perform(Game.ToggleUiVisibility);
            Assert.Equal(0, Game.UiCanvas.alpha);
            Game.Perform(Game.ToggleUiVisibility);
            Assert.Equal(1, Game.UiCanvas.alpha);
        }
    }
}
