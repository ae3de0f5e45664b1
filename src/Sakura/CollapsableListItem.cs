/*
 * Serializable record pairing an item name with a flag for whether it is shown expanded.
 */
using System;

namespace Sakura {
	[Serializable]
	public class CollapsableListItem : CustomBaseClass {
				public string itemName;
				public bool itemIsUncollapsed;
	}

}
