/*
 * Describes one toggleable overlay entry: ShouldShow filters game objects through per-entry
 * boolean settings and two global options, and Label gives its text, which stays empty until a
 * subclass overrides it. Settings are read by key from configs, and a missing key reads as false.
 */
using System.Collections.Generic;

namespace zallerio.SuperVis {
	public class Visualizable {
		public string name, displayName, description;
		public Dictionary<string, Configurable<bool>> configs;
		public bool physicalObjectsOnly = true;

		public Visualizable(string name, string displayName, string description, Dictionary<string, Configurable<bool>> configs) {
			this.name = name;
			this.displayName = displayName;
			this.description = description;
			this.configs = configs;
		}
		
		public virtual bool ShouldShow(UpdatableAndDeletable obj) {
			// Shared filters
			if (obj is Creature c) {
				// A creature counts as dead here only when both its state and the creature itself
				// are flagged dead.
				if (!ShowIfDead && (c.State.dead && c.dead)) {
					return false;
				}
				// Player
				if (obj is Player player && player.AI == null) {
					return ShowPlayers;
				}
				if (c.Template.smallCreature && !ShowSwarmers) {
					return false;
				}
				if (!c.Template.smallCreature && !ShowCreatures) {
					return false;
				}
			}
			else {
				if (!ShowObjects) {
					return false;
				}
				if (obj is PhysicalObject physobj) {
					if (Options.suppressGrabbedObjects.Value && physobj.grabbedBy.Count > 0) {
						return false;
					}
				}
				if (Options.suppressStuckSpears.Value && obj is Spear spear) {
					if (spear.stuckInObject != null || spear.stuckInWall != null || spear.stuckInAppendage != null) {
						return false;
					}
				}
			}
			
			return true;
		}

		/// <summary>
		/// Null means the key is absent, which lets the Show properties below fall back to false.
		/// </summary>
		public bool? GetSetting(string key) {
			if (configs.TryGetValue(key, out var config)) {
				return config.Value;
			}

			return null;
		}
		
		public bool ShowIfDead => GetSetting("Dead") ?? false;
		public bool ShowPlayers => GetSetting("Player") ?? false;
		public bool ShowObjects => GetSetting("Object") ?? false;
		public bool ShowSwarmers => GetSetting("Small") ?? false;
		public bool ShowCreatures => GetSetting("Creature") ?? false;
		public bool ShowAlways => GetSetting("Always") ?? false;

		public virtual string Label(UpdatableAndDeletable obj) {
			return "";
		}
	}
}
