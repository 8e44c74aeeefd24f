/*
 * Tests start the plugin the way the loader would, once in the static constructor, then check
 * labelling over camera frames, the menu layout, the show filters, float and string show rules,
 * the threat getter and the fallbacks when a creature has no real AI. Options' statics and
 * Labelling.mapping are shared by every test, so tests that tick a shared toggle set it back to
 * false afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using Menu.Remix.MixedUI;
using UnityEngine;
using Xunit;
using zallerio.SuperVis;

public class SuperVisTests {
	/// <summary>
	/// Registered once for the whole class; MenuHoldsACheckBoxForEveryToggleWithinTheTab calls
	/// Initialize on it.
	/// </summary>
	static readonly OptionInterface options;

	static SuperVisTests() {
		new Plugin().OnEnable();
		new RainWorld().OnModsInit();
		options = MachineConnector.GetRegisteredOI(Plugin.ID);
	}

	[Fact]
	public void TickedToggleDrawsItsLineOverTheObjectUntilItLeaves() {
		var room = new Room();
		var spear = new Spear { room = room };
		spear.firstChunk.mass = 0.5f;
		spear.firstChunk.pos = new Vector2(100f, 200f);
		room.updateList.Add(spear);
		var camera = new RoomCamera { room = room, pos = new Vector2(40f, 50f) };
		// The Object toggle applies because a Spear is a physical object and not a creature.
		var toggle = Options.visualizables.Single(v => v.name == "Mass").configs["Object"];
		toggle.Value = true;
		camera.DrawUpdate(0f, 1f);
		// Unticked right after the frame so later tests see the default; the label text already
		// drawn stays.
		toggle.Value = false;
		var label = Labelling.mapping[spear].label;
		Assert.Equal("Mass: 0.50", label.text);
		// The label's x is the chunk x minus the camera x: 100 - 40 = 60.
		Assert.Equal(60f, label.x);
		// The label's y is 200 - 50 + 20 = 170, the chunk lifted 20 units above its position.
		Assert.InRange(label.y, 151f, 200f);
		Assert.Equal(new FNode[] { label }, camera.ReturnFContainer("HUD").children);

		// Clearing the room both leaves the spear out of the first loop of Labelling.Update and
		// makes its room differ from the camera's, so the second loop removes its label from the
		// HUD and the mapping.
		spear.room = null;
		room.updateList.Clear();
		camera.DrawUpdate(0f, 1f);
		Assert.False(Labelling.mapping.ContainsKey(spear));
		Assert.Empty(camera.ReturnFContainer("HUD").children);
	}

	[Fact]
	public void MenuHoldsACheckBoxForEveryToggleWithinTheTab() {
		options.Initialize();
		var items = options.Tabs.Single().items;
		// With the 31 visualizables this comes to 157 toggles; the asserts below require one check
		// box per toggle, no extras, and a distinct config key for each.
		var toggles = Options.visualizables.SelectMany(v => v.configs.Values).Append(Options.suppressGrabbedObjects).Append(Options.suppressStuckSpears).ToList();
		var boxed = items.OfType<OpCheckBox>().Select(box => box.cfgEntry).ToList();
		Assert.Equal(31, Options.visualizables.Count);
		Assert.Equal(toggles.Count, boxed.Count);
		Assert.True(toggles.ToHashSet().SetEquals(boxed));
		Assert.Equal(toggles.Count, toggles.Select(t => t.key).Distinct().Count());
		// Every element must fit in a 560 by 580 area, which the row and column steps in
		// Initialize keep.
		Assert.All(items, item => Assert.True(item.pos.x >= 0f && item.pos.x < 560f && item.pos.y >= 0f && item.pos.y < 580f));
	}

	/// <summary>
	/// Bare entries that are not bound through a holder; each starts with Value false.
	/// </summary>
	static Dictionary<string, Configurable<bool>> Toggles(params string[] keys) => keys.ToDictionary(key => key, key => new Configurable<bool> { key = key });

	[Fact]
	public void ShouldShowFilters() {
		var toggles = Toggles("Dead", "Player", "Small", "Creature", "Object");
		var visualizable = new Visualizable("V", "V", "", toggles);
		var lizard = new Lizard();
		// Per these asserts, ShouldShow judges death by State.dead: the dead field alone leaves
		// the lizard shown under Creature, and only State.dead hides it until Dead is ticked.
		Assert.False(visualizable.ShouldShow(lizard));
		toggles["Creature"].Value = true;
		Assert.True(visualizable.ShouldShow(lizard));
		lizard.dead = true;
		Assert.True(visualizable.ShouldShow(lizard));
		lizard.State.dead = true;
		Assert.False(visualizable.ShouldShow(lizard));
		toggles["Dead"].Value = true;
		Assert.True(visualizable.ShouldShow(lizard));

		var player = new Player();
		// A player with no AI is hidden while Player is off; once it has an AI it shows under the
		// ticked Creature toggle.
		Assert.False(visualizable.ShouldShow(player));
		player.AI = new ArtificialIntelligence();
		Assert.True(visualizable.ShouldShow(player));
		var fly = new Creature();
		fly.Template.smallCreature = true;
		// A small creature stays hidden with Creature ticked until Small is ticked too.
		Assert.False(visualizable.ShouldShow(fly));
		toggles["Small"].Value = true;
		Assert.True(visualizable.ShouldShow(fly));

		var spear = new Spear();
		Assert.False(visualizable.ShouldShow(spear));
		toggles["Object"].Value = true;
		spear.grabbedBy.Add(player);
		Assert.True(visualizable.ShouldShow(spear));
		// The suppress toggles are shared statics, so each is reset to false once its case is
		// checked.
		Options.suppressGrabbedObjects.Value = true;
		Assert.False(visualizable.ShouldShow(spear));
		Options.suppressGrabbedObjects.Value = false;
		spear.stuckInWall = new object();
		Assert.True(visualizable.ShouldShow(spear));
		Options.suppressStuckSpears.Value = true;
		Assert.False(visualizable.ShouldShow(spear));
		Options.suppressStuckSpears.Value = false;
	}

	[Fact]
	public void FloatShowsInsideItsExclusiveRangeOrAlwaysAndStringUnlessEmpty() {
		var value = 0f;
		var toggles = Toggles("Object", "Always");
		toggles["Object"].Value = true;
		var visualizable = new VisualizableFloat("F", "", "{0:F2}", obj => value, 0f, 1f, toggles);
		var spear = new Spear();
		// The range 0 to 1 is exclusive: 0 and 1 are hidden, 0.5 shows, NaN is hidden, and ticking
		// Always shows it regardless.
		Assert.False(visualizable.ShouldShow(spear));
		value = 1f;
		Assert.False(visualizable.ShouldShow(spear));
		value = 0.5f;
		Assert.True(visualizable.ShouldShow(spear));
		Assert.Equal("F: 0.50", visualizable.Label(spear));
		value = float.NaN;
		Assert.False(visualizable.ShouldShow(spear));
		toggles["Always"].Value = true;
		Assert.True(visualizable.ShouldShow(spear));
		// An empty string stays hidden even with Always and Object ticked, while any text shows.
		Assert.False(new VisualizableString("S", "", obj => "", toggles).ShouldShow(spear));
		Assert.True(new VisualizableString("S", "", obj => "x", toggles).ShouldShow(spear));
	}

	[Fact]
	public void ThreatOfCreatureWeighsDeathDistanceSightChanceAndAggression() {
		var room = new Room { game = new RainWorldGame() };
		var player = new Player { room = room };
		var ai = new ArtificialIntelligence();
		var lizard = new Lizard { room = room };
		lizard.abstractCreature.abstractAI = new AbstractCreatureAI { RealAI = ai };
		lizard.Template.dangerousToPlayer = 0.9f;
		lizard.firstChunk.pos = new Vector2(300f, 0f);
		// With no players in the game the threat is 0, and it stays 0 while the player is not
		// realized.
		Assert.Equal(0f, VisualizableGetters.ThreatOfCreature(lizard));
		room.game.Players.Add(player.abstractCreature);
		Assert.Equal(0f, VisualizableGetters.ThreatOfCreature(lizard));
		player.abstractCreature.realizedCreature = player;
		Assert.Equal(0.3f, VisualizableGetters.ThreatOfCreature(lizard), 4);
		lizard.firstChunk.pos = new Vector2(2400f, 0f);
		Assert.Equal(0f, VisualizableGetters.ThreatOfCreature(lizard), 4);
		// A tracker entry with visual contact and a full chance of finding the player changes the
		// far lizard's threat from 0 to 0.18.
		ai.tracker.creatures.Add(new Tracker.CreatureRepresentation { representedCreature = player.abstractCreature, VisualContact = true, EstimatedChanceOfFinding = 1f });
		Assert.Equal(0.18f, VisualizableGetters.ThreatOfCreature(lizard), 4);
		lizard.firstChunk.pos = new Vector2(20f, 0f);
		lizard.firstChunk.vel = new Vector2(7f, 0f);
		ai.playerAggression = 0.5f;
		// Closer, moving toward the player and at half aggression, the lizard's threat is 0.9;
		// marking it dead then gives 0.3.
		Assert.Equal(0.9f, VisualizableGetters.ThreatOfCreature(lizard), 4);
		lizard.dead = true;
		Assert.Equal(0.3f, VisualizableGetters.ThreatOfCreature(lizard), 4);
	}

	[Fact]
	public void BehaviorAndUtilityInjuryFallBackWithoutARealAI() {
		var lizard = new Lizard();
		var scavenger = new Scavenger();
		// An abstract AI with no RealAI makes Behavior give "" for both kinds and UtilityInjury
		// give NaN.
		lizard.abstractCreature.abstractAI = new AbstractCreatureAI();
		scavenger.abstractCreature.abstractAI = new AbstractCreatureAI();
		Assert.Equal("", VisualizableGetters.Behavior(lizard));
		Assert.Equal("", VisualizableGetters.Behavior(scavenger));
		Assert.Equal(float.NaN, VisualizableGetters.UtilityInjury(lizard));
		var ai = new LizardAI();
		// The injury utility is taken from the tracker whose module is a LizardInjuryTracker, here
		// 0.7.
		ai.utilityComparer.uTrackers.Add(new UtilityComparer.UtilityTracker { module = new LizardAI.LizardInjuryTracker { utility = 0.7f } });
		lizard.abstractCreature.abstractAI.RealAI = ai;
		Assert.Equal(0.7f, VisualizableGetters.UtilityInjury(lizard));
	}
}
