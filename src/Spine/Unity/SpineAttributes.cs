/*
 * Property attributes for Spine fields; the abstract base carries two string settings, both empty
 * by default.
 */
using UnityEngine;

namespace Spine.Unity {
	#region Attributes
	public abstract class SpineAttributeBase : PropertyAttribute {
		public string dataField = string.Empty, startsWith = string.Empty;
	}

	public class SpineAtlasRegion : PropertyAttribute {}
	#endregion
}
