// Does the host's part: starts the mod as the loader does, ticks the toggles whose config keys are
// given, draws one camera frame over a room with a player, a stunned lizard and a spear, and prints
// each object's label.
using System;
using System.Linq;
using Menu.Remix.MixedUI;
using UnityEngine;
using zallerio.SuperVis;

new Plugin().OnEnable();
new RainWorld().OnModsInit();
var options = MachineConnector.GetRegisteredOI(Plugin.ID);
options.Initialize();
foreach (var checkBox in options.Tabs[0].items.OfType<OpCheckBox>()) {
	checkBox.cfgEntry.Value = args.Contains(checkBox.cfgEntry.key);
}

var room = new Room { game = new RainWorldGame() };
var player = new Player { room = room };
player.abstractCreature.realizedCreature = player;
room.game.Players.Add(player.abstractCreature);
var lizard = new Lizard { room = room, stun = 40 };
lizard.abstractCreature.abstractAI = new AbstractCreatureAI { RealAI = new LizardAI() };
var spear = new Spear { room = room };
player.firstChunk.mass = 0.7f;
player.firstChunk.pos = new Vector2(200f, 100f);
lizard.firstChunk.mass = 1.2f;
lizard.firstChunk.pos = new Vector2(500f, 100f);
spear.firstChunk.mass = 0.1f;
spear.firstChunk.pos = new Vector2(300f, 150f);
room.updateList.AddRange(new UpdatableAndDeletable[] { player, lizard, spear });

new RoomCamera { room = room, pos = new Vector2(100f, 50f) }.DrawUpdate(0f, 1f);
foreach (var obj in room.updateList) {
	var label = Labelling.mapping[obj].label;
	Console.WriteLine($"{obj.GetType().Name} at {label.x}, {label.y}");
	if (label.text != "") {
		Console.WriteLine(label.text);
	}
}
