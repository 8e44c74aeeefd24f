using BepInEx;

namespace zallerio.SuperVis {
	[BepInPlugin(ID, "SuperVis", "1.0.0")]
	public class Plugin : BaseUnityPlugin {
		public const string ID = "zallerio.supervis";

		/// <summary>
		/// Called by the mod loader: registers the options once the game's mods init, and draws
		/// the labels after each camera frame.
		/// </summary>
		public void OnEnable() {
			On.RainWorld.OnModsInit += (orig, self) => {
				orig(self);
				MachineConnector.SetRegisteredOI(ID, new Options());
			};
			On.RoomCamera.DrawUpdate += (orig, self, timeStacker, timeSpeed) => {
				orig(self, timeStacker, timeSpeed);
				Labelling.Update(self);
			};
		}
	}
}
