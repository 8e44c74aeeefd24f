/*
 * A numeric entry whose getter turns an object into a float. It shows only when the value lies
 * strictly inside the interesting range, unless the Always setting overrides that.
 */
using System;
using System.Collections.Generic;

namespace zallerio.SuperVis {
	public class VisualizableFloat : Visualizable {
		public string formatCode;
		public Func<UpdatableAndDeletable, float> GetValue;
		public float minimumInteresting, maximumInteresting;

		public VisualizableFloat(string name, string description, string formatCode, Func<UpdatableAndDeletable, float> getter, float minInt, float maxInt, Dictionary<string, Configurable<bool>> configs) : base(name, name, description, configs) {
			GetValue = getter;
			this.formatCode = formatCode;
			minimumInteresting = minInt;
			maximumInteresting = maxInt;
		}

		public override bool ShouldShow(UpdatableAndDeletable uad) {
			if (!base.ShouldShow(uad)) {
				return false;
			}
			
			if (ShowAlways) {
				return true;
			}
			var value = GetValue(uad);
			// With a range of 0 to 1, the values 0 and 1 are hidden and 0.5 is shown. The NaN that
			// getters return for unsuited objects is hidden too.
			if (float.IsNaN(value) || value <= minimumInteresting || value >= maximumInteresting) {
				return false;
			}

			return true;
		}
		
		public override string Label(UpdatableAndDeletable uad) {
			return string.Format($"{name}: {formatCode}", GetValue(uad));
		}
	}
}
