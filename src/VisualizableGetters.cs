/*
 * Static getters read one statistic from a game object for the float and string entries. When the
 * object is not of the needed type or lacks the needed AI, they return NaN or an empty string, and
 * those entries then hide it, unless the Always setting applies to a float. Player-relative values
 * use the first entry of the game's player list, through GetPlayer or ThreatOfCreature. ProtoEat
 * and Emotion read the per-creature records held in Labelling.mapping.
 */
using System;
using RWCustom;
using UnityEngine;

namespace zallerio.SuperVis {
	public class VisualizableGetters {
		// Physical
		
		public static float Mass(UpdatableAndDeletable obj) {
			if (obj is PhysicalObject physobj) {
				return physobj.TotalMass;
			}
			return float.NaN;
		}

		public static float Velocity(UpdatableAndDeletable obj) {
			if (obj is PhysicalObject physobj) {
				return physobj.firstChunk.vel.magnitude;
			}
			return float.NaN;
		}

		public static float ActualVelocity(UpdatableAndDeletable obj) {
			if (obj is PhysicalObject physobj) {
				// The result is half the distance between pos and lastLastPos, so a distance of
				// 10, as from (0,0) to (6,8), yields 5. A missing first chunk makes the
				// subtraction null and falls through to NaN.
				return (physobj.firstChunk?.pos - physobj.firstChunk?.lastLastPos)?.magnitude / 2 ?? float.NaN;
			}
			return float.NaN;
		}
		
		
		// Creature
		
		
		public static float Blind(UpdatableAndDeletable obj) {
			if (obj is Creature creature) {
				return creature.blind;
			}
			return float.NaN;
		}

		public static float Deaf(UpdatableAndDeletable obj) {
			if (obj is Creature creature) {
				return creature.Deaf;
			}
			return float.NaN;
		}

		public static float Stun(UpdatableAndDeletable obj) {
			if (obj is Creature creature) {
				return creature.stun;
			}
			return float.NaN;
		}
		
		public static float Aerobic(UpdatableAndDeletable obj) {
			if (obj is Player player) {
				return player.aerobicLevel;
			}
			return float.NaN;
		}

		public static float Drown(UpdatableAndDeletable obj) {
			if (obj is Player player) {
				return player.drown;
			}
			return float.NaN;
		}


		public static float Health(UpdatableAndDeletable obj) {
			if (obj is Creature creature && creature.State is HealthState healthState) {
				return healthState.health;
			}
			return float.NaN;
		}

		public static float Breath(UpdatableAndDeletable obj) {
			if (obj is Player player) {
				// Players report airInLungs, and any other air-breathing creature reports its
				// lungs value.
				return player.airInLungs;
			}
			else if (obj is AirBreatherCreature airBreather) {
				return airBreather.lungs;
			}
			return float.NaN;
		}
		
		public static float Threat(UpdatableAndDeletable obj) {
			if (obj is Creature creature) {
				return ThreatOfCreature(creature);
			}
			return float.NaN;
		}
		
		public static string Animation(UpdatableAndDeletable obj) {
			if (obj is Player player) {
				return $"{player.animation.value} {player.animationFrame}";
			}
			return "";
		}
		public static string BodyMode(UpdatableAndDeletable obj) {
			if (obj is Player player) {
				return player.bodyMode.value;
			}
			return "";
		}
		
		public static float Poison(UpdatableAndDeletable obj) {
			if (obj is InsectoidCreature insectoid) {
				return insectoid.poison;
			}
			return float.NaN;
		}
		
		public static float Wiggle(UpdatableAndDeletable obj) {
			if (obj is Player player) {
				return player.wiggle;
			}
			return float.NaN;
		}
		
		public static float eWiggle(UpdatableAndDeletable obj) {
			if (obj is Player player) {
				return player.Wiggle;
			}
			return float.NaN;
		}
		
		public static float GrabbedBy(UpdatableAndDeletable obj) {
			if (obj is PhysicalObject physicalObject) {
				return physicalObject.grabbedBy.Count;
			}
			return float.NaN;
		}
		
		public static float StuckObjects(UpdatableAndDeletable obj) {
			if (obj is PhysicalObject physicalObject) {
				return physicalObject.abstractPhysicalObject.stuckObjects.Count;
			}
			return float.NaN;
		}
		
		public static float CicadaStamina(UpdatableAndDeletable obj) {
			if (obj is Cicada cicada) {
				return cicada.stamina;
			}
			return float.NaN;
		}
		
		public static string Position(UpdatableAndDeletable obj) {
			if (obj is Creature creature) {
				// Gives the main body chunk position rounded to whole numbers, then the x and y of
				// the creature's coord, separated by a slash.
				return $"{creature.mainBodyChunk.pos.x:F0}, {creature.mainBodyChunk.pos.y:F0}  /  {creature.coord.x:F0}, {creature.coord.y:F0}";
			}
			return "";
		}

		public static string Behavior(UpdatableAndDeletable obj) {
			if (obj is Lizard lizard) {
				// The as-casts give null when the real AI is not of the expected type, which then
				// reaches the empty fallback.
				return (lizard.abstractCreature.abstractAI.RealAI as LizardAI)?.behavior?.value ?? string.Empty;
			}
			else if (obj is Scavenger scav) {
				return (scav.abstractCreature.abstractAI.RealAI as ScavengerAI)?.behavior?.value ?? string.Empty;
			}
			return string.Empty;
		}

		public static float ProtoEat(UpdatableAndDeletable obj) {
			// Only creatures with an entry in Labelling.mapping yield a value; all others give
			// NaN.
			if (obj is Creature creature && Labelling.mapping.TryGetValue(creature, out var labelRef)) {
				return labelRef.protoEat;
			}
			return float.NaN;
		}

		public static string Emotion(UpdatableAndDeletable obj) {
			if (obj is Creature creature && Labelling.mapping.TryGetValue(creature, out var labelRef)) {
				return labelRef.EmotionString;
			}
			return "";
		}
		
		public static float ThreatOfCreature(Creature creature) {
			// With no player list, or an empty one, the threat is zero.
			if (!(creature.room?.game?.Players?.Count > 0)) {
				return 0f;
			}
			// Only Players[0] is considered; while its creature is not realized, as when it is not in
			// a room, a live creature's threat is zero.
			var player = creature.room.game.Players[0].realizedCreature as Player; 

			// Creatures whose template poses no danger to the player stop at zero before any
			// distance or AI work.
			float threat = creature.Template.dangerousToPlayer;
			if (threat == 0f) {
				return 0f;
			}

			if (creature.dead) {
				// A dead creature keeps a third of its base danger, whether or not a player is
				// realized, so 0.9 becomes 0.3.
				return threat / 3f;
			}
			if (player == null) {
				return 0f;
			}

			bool seeingPlayer = false;
			float chance = 0f;

			// Seeing and chance stay false and zero when the creature has no real AI or tracker,
			// or when no tracker entry represents the player.
			if (creature.abstractCreature.abstractAI != null && creature.abstractCreature.abstractAI.RealAI != null && creature.abstractCreature.abstractAI.RealAI.tracker != null) {
				for (int i = 0; i < creature.abstractCreature.abstractAI.RealAI.tracker.CreaturesCount; i++) {
					if (creature.abstractCreature.abstractAI.RealAI.tracker.GetRep(i).representedCreature ==
					    player.abstractCreature) {
						seeingPlayer = creature.abstractCreature.abstractAI.RealAI.tracker.GetRep(i).VisualContact;
						chance = creature.abstractCreature.abstractAI.RealAI.tracker.GetRep(i).EstimatedChanceOfFinding;
						break;
					}
				}
			}

			// Distance scaling gives a factor of 1 at 300 units. At 2400 units the factor is 0.2
			// if the creature has visual contact and 0 otherwise.
			threat *= Custom.LerpMap(Vector2.Distance(creature.DangerPos, player.mainBodyChunk.pos), 300f, 2400f, 1f, seeingPlayer ? 0.2f : 0f);
			// This is a closeness boost of up to double. The first factor rises from 0 at 300
			// units to 1 at 20 units, and the second rises from 0 at speed 2 to 1 at speed 7, so a
			// creature 20 units away moving at 7 doubles the threat.
			threat *= 1f + Mathf.InverseLerp(300f, 20f, Vector2.Distance(creature.DangerPos, player.mainBodyChunk.pos)) *
			    Mathf.InverseLerp(2f, 7f, creature.firstChunk.vel.magnitude);
			// The estimated chance of finding the player, curved by the 0.75 power, scales the
			// threat between a third at chance 0 and the full value at chance 1.
			threat *= Mathf.Lerp(0.33333334f, 1f, Mathf.Pow(chance, 0.75f));
			
			if (creature.abstractCreature.abstractAI != null && creature.abstractCreature.abstractAI.RealAI != null) {
				// The AI's current aggression toward the player is the last multiplier. For
				// example, a base of 0.6 at 300 units, standing still, with chance 1 and
				// aggression 1, stays 0.6.
				threat *= creature.abstractCreature.abstractAI.RealAI.CurrentPlayerAggression(player.abstractCreature);
			}
			return threat;
		}
		
		public static float KillTagCounter(UpdatableAndDeletable obj) {
			if (obj is Creature creature) {
				return creature.killTagCounter;
			}
			return float.NaN;
		}

		public static float UtilityFriend(UpdatableAndDeletable obj) {
			if (obj is Creature creature) {
				// NaN when the creature has no real AI or this tracker is absent.
				return creature.abstractCreature.abstractAI?.RealAI?.friendTracker?.Utility() ?? float.NaN;
			}
			return float.NaN;
		}
		public static float UtilityPrey(UpdatableAndDeletable obj) {
			if (obj is Creature creature) {
				return creature.abstractCreature.abstractAI?.RealAI?.preyTracker?.Utility() ?? float.NaN;
			}
			return float.NaN;
		}
		public static float UtilityThreat(UpdatableAndDeletable obj) {
			if (obj is Creature creature) {
				return creature.abstractCreature.abstractAI?.RealAI?.threatTracker?.Utility() ?? float.NaN;
			}
			return float.NaN;
		}
		
		public static float UtilityInjury(UpdatableAndDeletable obj) {
			// Lizards first search their utility comparer for the lizard injury tracker module and
			// use its utility. If none is found, they fall through to the generic injury tracker
			// below.
			if (obj is Lizard lizard && lizard.abstractCreature.abstractAI?.RealAI != null) {
				foreach (var utilComparerTracker in lizard.abstractCreature.abstractAI?.RealAI?.utilityComparer.uTrackers) {
					if (utilComparerTracker.module is LizardAI.LizardInjuryTracker) {
						return utilComparerTracker.module.Utility();
					}
				}
			}
			if (obj is Creature creature) {
				return creature.abstractCreature.abstractAI?.RealAI?.injuryTracker?.Utility() ?? float.NaN;
			}
			return float.NaN;
		}
		
		public static float UtilityNoise(UpdatableAndDeletable obj) {
			if (obj is Creature creature) {
				return creature.abstractCreature.abstractAI?.RealAI?.noiseTracker?.Utility() ?? float.NaN;
			}
			return float.NaN;
		}

		public static float SocialMemoryLike(UpdatableAndDeletable obj) {
			// Reads the creature's social-memory liking for the first player's ID. A non-creature,
			// a missing player or missing social memory gives NaN.
			Player player;
			try {
				player = GetPlayer(obj);
				if (player == null) {
					return float.NaN;
				}
				if (!(obj is Creature creature)) {
					return float.NaN;
				}

				return creature.State.socialMemory?.GetLike(player.abstractCreature.ID) ?? float.NaN;
			}
			catch (Exception e) {
				Debug.Log(e);
				throw e;
			}
		}
		
		public static float LikeOfPlayer(UpdatableAndDeletable obj) {
			Player player;
			try {
				player = GetPlayer(obj);
				if (player == null) {
					return float.NaN;
				}
				if (!(obj is Creature creature)) {
					return float.NaN;
				}

				var artificialIntelligence = creature.abstractCreature?.abstractAI?.RealAI;
				if (artificialIntelligence is LizardAI lizardAI) {
					// Lizards are asked about the tracker representation they hold for the player.
					return lizardAI.LikeOfPlayer(lizardAI.tracker.RepresentationForCreature(player.abstractCreature, false));
				}
				if (artificialIntelligence is ScavengerAI scavengerAI) {
					var playerRep = scavengerAI.tracker.RepresentationForCreature(player.abstractCreature, false);
					// Scavengers need the relationship whose tracker entry is the player's
					// representation. With no match the result is NaN, as it is for every other AI
					// type.
					foreach (var relationship in scavengerAI.relationshipTracker.relationships) {
						if (playerRep == relationship.trackerRep) {
							return scavengerAI.LikeOfPlayer(relationship);
						}
					}
					return float.NaN;
				}
				
				return float.NaN;
			}
			catch (Exception e) {
				Debug.Log(e);
				throw e;
			}
		}

		/// <summary>
		/// Returns the first player's realized creature, or null when there are no players or that
		/// creature is not realized as a Player.
		/// </summary>
		private static Player GetPlayer(UpdatableAndDeletable obj) {
			return obj.room?.game?.Players?.Count > 0 ? obj.room.game.Players[0].realizedCreature as Player : null;
		}
	}
}
