/*
 * A text entry labelled as its name, then its value. It shows only when the shared filter passes
 * and the getter returns a non-empty string, and there is no Always override.
 */
using System;
using System.Collections.Generic;

namespace zallerio.SuperVis {
	public class VisualizableString : Visualizable {
		public Func<UpdatableAndDeletable, string> GetValue;

		public VisualizableString(string name, string description, Func<UpdatableAndDeletable, string> getValue, Dictionary<string, Configurable<bool>> configs) : base(name, name, description, configs) {
			GetValue = getValue;
		}

		public override string Label(UpdatableAndDeletable uad) => $"{name}: {GetValue(uad)}";
		public override bool ShouldShow(UpdatableAndDeletable uad) => base.ShouldShow(uad) && GetValue(uad) != string.Empty;
	}
}
