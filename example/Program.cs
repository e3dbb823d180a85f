// The start: builds the game's scene, opens the cheats console and runs each line of standard input
// as a command typed into it, printing what the player would see.
using ElleLia.Core.UI.Logic;
using ElleLia.Example;
using ElleLia.VF.Items.Inventory.Logic;
using System;

GameScene v_game = GameScene.Build();
v_game.Player.GetElement<InventoryObjectManager>().OnItemAdded += (p_item, p_amount) => Console.WriteLine($"  +{p_amount} {p_item.Scheme.name}");
v_game.Perform(v_game.ToggleConsole);
Console.WriteLine(v_game.Describe());
for (string v_line = Console.ReadLine(); v_line != null; v_line = Console.ReadLine())
{
    Console.WriteLine($"> {v_line}");
    v_game.Enter(v_line);
    Console.WriteLine(v_game.Describe());
}
v_game.Scene.GetElement<UiSceneManager>().Dispose();
