using System.Collections.Generic;
using RWCustom;

namespace zallerio.SuperVis {
	/// <summary>
	/// A labelled room object's label, and the values of it that the getters read.
	/// </summary>
	public class LabelRef {
		public FLabel label;
		public float protoEat = float.NaN;
		public string EmotionString = "";
	}

	public static class Labelling {
		public static Dictionary<UpdatableAndDeletable, LabelRef> mapping = new Dictionary<UpdatableAndDeletable, LabelRef>();

		/// <summary>
		/// Run each camera frame: labels every object in the camera's room with the lines of the
		/// visualizables that show for it, and drops the labels of objects that are gone.
		/// </summary>
		public static void Update(RoomCamera camera) {
			foreach (var obj in camera.room.updateList) {
				if (obj.slatedForDeletetion) {
					continue;
				}
				if (!mapping.TryGetValue(obj, out var labelRef)) {
					mapping[obj] = labelRef = new LabelRef { label = new FLabel(Custom.GetFont(), "") };
					camera.ReturnFContainer("HUD").AddChild(labelRef.label);
				}
				var lines = new List<string>();
				foreach (var visualizable in Options.visualizables) {
					if ((!visualizable.physicalObjectsOnly || obj is PhysicalObject) && visualizable.ShouldShow(obj)) {
						lines.Add(visualizable.Label(obj));
					}
				}
				labelRef.label.text = string.Join("\n", lines);
				if (obj is PhysicalObject physobj) {
					var pos = physobj.firstChunk.pos - camera.pos;
					labelRef.label.x = pos.x;
					labelRef.label.y = pos.y + 20f;
				}
			}
			foreach (var obj in new List<UpdatableAndDeletable>(mapping.Keys)) {
				if (obj.room != camera.room || obj.slatedForDeletetion) {
					mapping[obj].label.RemoveFromContainer();
					mapping.Remove(obj);
				}
			}
		}
	}
}
