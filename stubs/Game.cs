// Stand-in of the game's own classes: the members the mod calls, as plain fields, and its hook events.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RainWorld {
	/// <summary>
	/// Only the hooks run here; the game's own mod initialisation is absent.
	/// </summary>
	public void OnModsInit() => On.RainWorld.Run(this);
}

public class RainWorldGame {
	public List<AbstractCreature> Players = new List<AbstractCreature>();
}

public class Room {
	public RainWorldGame game;
	public List<UpdatableAndDeletable> updateList = new List<UpdatableAndDeletable>();
}

public class RoomCamera {
	public Room room;
	public Vector2 pos;
	Dictionary<string, FContainer> layers = new Dictionary<string, FContainer>();

	public FContainer ReturnFContainer(string layerName) {
		if (!layers.TryGetValue(layerName, out var container)) {
			layers[layerName] = container = new FContainer();
		}
		return container;
	}

	/// <summary>
	/// Drawing here consists solely of running the DrawUpdate hooks, so the labels are the only
	/// visible effect.
	/// </summary>
	public void DrawUpdate(float timeStacker, float timeSpeed) => On.RoomCamera.Run(this, timeStacker, timeSpeed);
}

public class ExtEnum {
	public string value;
	public ExtEnum(string value) { this.value = value; }
}

public class EntityID { }

public struct WorldCoordinate {
	public int x, y;
}

public class UpdatableAndDeletable {
	public Room room;
	public bool slatedForDeletetion;
}

public class BodyChunk {
	public Vector2 pos, lastLastPos, vel;
	public float mass;
}

public class AbstractPhysicalObject {
	public List<AbstractPhysicalObject> stuckObjects = new List<AbstractPhysicalObject>();
}

public class PhysicalObject : UpdatableAndDeletable {
	public BodyChunk[] bodyChunks = { new BodyChunk() };
	public BodyChunk firstChunk => bodyChunks[0];
	public float TotalMass => bodyChunks.Sum(chunk => chunk.mass);
	public List<Creature> grabbedBy = new List<Creature>();
	public AbstractPhysicalObject abstractPhysicalObject = new AbstractPhysicalObject();
}

public class Spear : PhysicalObject {
	public object stuckInObject, stuckInWall, stuckInAppendage;
}

public class CreatureTemplate {
	public bool smallCreature;
	public float dangerousToPlayer;
}

public class SocialMemory {
	public Dictionary<EntityID, float> likes = new Dictionary<EntityID, float>();
	public float GetLike(EntityID id) => likes.TryGetValue(id, out var like) ? like : 0f;
}

public class CreatureState {
	public bool dead;
	public SocialMemory socialMemory;
}

public class HealthState : CreatureState {
	public float health = 1f;
}

public class Creature : PhysicalObject {
	public CreatureState State = new CreatureState();
	public CreatureTemplate Template = new CreatureTemplate();
	public AbstractCreature abstractCreature = new AbstractCreature();
	public bool dead;
	public int blind, Deaf, stun, killTagCounter;
	public WorldCoordinate coord;
	public BodyChunk mainBodyChunk => firstChunk;
	public Vector2 DangerPos => mainBodyChunk.pos;
}

public class Player : Creature {
	public ArtificialIntelligence AI;
	public float aerobicLevel, drown, airInLungs = 1f, wiggle, Wiggle;
	public ExtEnum animation = new ExtEnum("None"), bodyMode = new ExtEnum("Default");
	public int animationFrame;
}

public class AirBreatherCreature : Creature {
	public float lungs = 1f;
}

public class InsectoidCreature : Creature {
	public float poison;
}

public class Cicada : InsectoidCreature {
	public float stamina = 1f;
}

public class Lizard : AirBreatherCreature { }

public class Scavenger : AirBreatherCreature { }

public class AbstractCreature {
	public AbstractCreatureAI abstractAI;
	public Creature realizedCreature;
	public EntityID ID = new EntityID();
}

public class AbstractCreatureAI {
	public ArtificialIntelligence RealAI;
}

public class AIModule {
	public float utility;
	public float Utility() => utility;
}

public class Tracker {
	public List<CreatureRepresentation> creatures = new List<CreatureRepresentation>();
	public int CreaturesCount => creatures.Count;
	public CreatureRepresentation GetRep(int index) => creatures[index];
	public CreatureRepresentation RepresentationForCreature(AbstractCreature creature, bool addIfMissing) => creatures.Find(rep => rep.representedCreature == creature);

	public class CreatureRepresentation {
		public AbstractCreature representedCreature;
		public bool VisualContact;
		public float EstimatedChanceOfFinding;
	}
}

public class UtilityComparer {
	public List<UtilityTracker> uTrackers = new List<UtilityTracker>();

	public class UtilityTracker {
		public AIModule module;
	}
}

public class ArtificialIntelligence {
	public Tracker tracker = new Tracker();
	public UtilityComparer utilityComparer = new UtilityComparer();
	public AIModule friendTracker, preyTracker, threatTracker, injuryTracker, noiseTracker;
	public float playerAggression = 1f;
	public float CurrentPlayerAggression(AbstractCreature player) => playerAggression;
}

public class LizardAI : ArtificialIntelligence {
	public ExtEnum behavior;
	public float likeOfPlayer;
	public float LikeOfPlayer(Tracker.CreatureRepresentation player) => likeOfPlayer;

	public class LizardInjuryTracker : AIModule { }
}

public class RelationshipTracker {
	public List<DynamicRelationship> relationships = new List<DynamicRelationship>();

	public class DynamicRelationship {
		public Tracker.CreatureRepresentation trackerRep;
	}
}

public class ScavengerAI : ArtificialIntelligence {
	public ExtEnum behavior;
	public RelationshipTracker relationshipTracker = new RelationshipTracker();
	public float likeOfPlayer;
	public float LikeOfPlayer(RelationshipTracker.DynamicRelationship relationship) => likeOfPlayer;
}

namespace On {
	public static class RainWorld {
		public delegate void orig_OnModsInit(global::RainWorld self);
		public delegate void hook_OnModsInit(orig_OnModsInit orig, global::RainWorld self);
		public static event hook_OnModsInit OnModsInit;
		/// <summary>
		/// The orig passed to the hooks is an empty lambda in this stub, whereas in the game the
		/// hooked method itself would run when a hook calls orig.
		/// </summary>
		internal static void Run(global::RainWorld self) => OnModsInit?.Invoke(rainWorld => { }, self);
	}

	public static class RoomCamera {
		public delegate void orig_DrawUpdate(global::RoomCamera self, float timeStacker, float timeSpeed);
		public delegate void hook_DrawUpdate(orig_DrawUpdate orig, global::RoomCamera self, float timeStacker, float timeSpeed);
		public static event hook_DrawUpdate DrawUpdate;
		/// <summary>
		/// As with OnModsInit, orig does nothing here, so a hook's call to orig draws nothing,
		/// unlike the game, where orig performs the camera's real frame draw.
		/// </summary>
		internal static void Run(global::RoomCamera self, float timeStacker, float timeSpeed) => DrawUpdate?.Invoke((camera, stacker, speed) => { }, self, timeStacker, timeSpeed);
	}
}
